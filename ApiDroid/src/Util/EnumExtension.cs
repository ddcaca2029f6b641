/*
 * Gets an enum member's number by looking up its named field through reflection; for example,
 * MENU_CONFIG.MANUTENCAO gives 1.
 */
using System;

namespace ApiDroid.Util
{
    public static class EnumExtension
    {
        public static int toInt(this Enum val)
        {
            // A combined or undefined value has no field with that name, so GetField returns null
            // and the call throws; an underlying type other than int fails the unboxing cast.
            return (int)val.GetType().GetField(val.ToString()).GetRawConstantValue();
        }
    }
}
