using System;

namespace Util.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Null and DBNull give 0.
        /// </summary>
        public static int toInt(this object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        public static short toShort(this object value)
        {
            return value == null || value is DBNull ? (short)0 : Convert.ToInt16(value);
        }
    }
}
