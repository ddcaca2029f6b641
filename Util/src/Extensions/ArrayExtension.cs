/*
 * Finds a name's position in a string array, ignoring case and accents.
 */
using System;

namespace Util.Extensions
{
    public static class ArrayExtension
    {
        public static int getIndex(this string[] arrayList, string campoNome)
        {
            // Returns the first match's index, or -1 when no element matches.
            return Array.FindIndex(arrayList, i => i.equalsIgnoreCaseAccents(campoNome));
        }

    }
}
