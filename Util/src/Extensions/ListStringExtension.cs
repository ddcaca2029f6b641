/*
 * Adds text to a list only when it is not empty.
 */
using System.Collections.Generic;

namespace Util.Extensions
{
    public static class ListStringExtension
    {
        public static void addIfNotEmpty(this List<string> lo, string value)
        {
            if (value.isNotEmpty())
                lo.Add(value);
        }
    }
}
