/*
 * Guid helpers for an emptiness test, inequality, generating a Guid when empty, and a
 * decimal-number text form.
 */
using System;
using System.Numerics;

namespace Util.Extensions
{
    public static class GuidExtension
    {
        public static string toString(this Guid value)
        {
            // ToByteArray's 16 bytes are read as a little-endian two's-complement integer, so the
            // text can begin with a minus sign when the last byte's top bit is set.
            BigInteger cliente_ped_idD10 = new BigInteger(value.ToByteArray());
            return cliente_ped_idD10.ToString();
        }

        public static bool isEmpty(this Guid ide)
        {
            return ide.Equals(Guid.Empty);
        }

        public static bool isNotEmpty(this Guid ide)
        {
            return !ide.isEmpty();
        }
        public static bool isNotEquals(this Guid ide, Guid compareGuid)
        {
            return !ide.Equals(compareGuid);
        }

        public static Guid genGuidIfEmpty(this Guid ide)
        {
            return ide.isEmpty() ? Guid.NewGuid() : ide;
        }
    }
}
