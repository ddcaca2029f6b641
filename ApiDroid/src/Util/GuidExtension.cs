/*
 * Treats every Guid except Guid.Empty as valid; isNotValid is the exact negation of isValid.
 */
using System;

namespace ApiDroid.Util
{
    public static class GuidExtension
    {
        public static bool isValid(this Guid ide)
        {
            return !ide.Equals(Guid.Empty);
        }

        public static bool isNotValid(this Guid ide)
        {
            return !isValid(ide);
        }
    }
}
