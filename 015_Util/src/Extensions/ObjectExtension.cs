using System;
using System.Collections.Generic;
using System.Linq;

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

        public static string getObjectTypeName(this object value)
        {
            return value.GetType().Name;
        }

        /// <summary>
        /// Null and DBNull give Guid.Empty; other values are read from their text.
        /// </summary>
        public static Guid toGuid(this object value)
        {
            return value == null || value is DBNull ? Guid.Empty : value is Guid guid ? guid : Guid.Parse(value.ToString());
        }

        /// <summary>
        /// Copy that shares no object with the source (see CustomClasses.Converter.Clone).
        /// </summary>
        public static T deepClone<T>(this T value) => CustomClasses.Converter.deepClone(value);

        public static bool isNull(this object value) => value == null;

        public static bool In<T>(this T value, IEnumerable<T> values) => values.Contains(value);
    }
}
