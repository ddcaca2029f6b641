using System.Collections.Generic;
using Util.Enumerators;

namespace Util.Extensions
{
    public static class IntExtension
    {
        public static bool isZero(this int value)
        {
            return value == 0;
        }

        public static string emptyIfZero(this int value)
        {
            return value.isZero() ? string.Empty : value.ToString();
        }

        public static bool isImpar(this int value)
        {
            return value % 2 != 0;
        }

        public static bool isNotApagado(this int status)
        {
            return status != (int)Registro.Status.Apagado;
        }

        public static bool isApagado(this int status)
        {
            return status == (int)Registro.Status.Apagado;
        }

        public static bool isNotZero(this int value) => value != 0;

        public static bool isGreaterThanZero(this int value) => value > 0;

        public static bool isLessThanEqualToZero(this int value) => value <= 0;

        public static bool isGreaterThanEqualToZero(this int value) => value >= 0;

        public static bool isLessThanZero(this int value) => value < 0;

        public static bool IsNotEqual(this int value, int other) => value != other;

        public static decimal toDecimal(this int value) => value;

        /// <summary>
        /// The enum member of that value, also when the enum does not name it.
        /// </summary>
        public static T toEnum<T>(this int value) where T : struct => (T)System.Enum.ToObject(typeof(T), value);

        /// <summary>
        /// True when every bit of flag is set in value (flags stored as an int sum).
        /// </summary>
        public static bool containsBitwise(this int value, int flag) => (value & flag) == flag;

        /// <summary>
        /// The single-bit flags set in value, lowest first: 5 gives 1 and 4.
        /// </summary>
        public static List<int> decomposeBitwise(this int value)
        {
            var flags = new List<int>();
            for (int bit = 1; bit > 0 && bit <= value; bit <<= 1)
                if ((value & bit) != 0) flags.Add(bit);
            return flags;
        }
    }
}
