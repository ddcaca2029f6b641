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

        /// <summary>
        /// Null and DBNull give 0.
        /// </summary>
        public static long toLong(this object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToInt64(value);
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

        public static bool isObjNull(this object value) => value.isNull();

        /// <summary>
        /// Null and DBNull give false; a bool is itself, other values are converted ("True", 1).
        /// </summary>
        public static bool toBoolObject(this object value)
        {
            return value == null || value is DBNull ? false : value is bool b ? b : Convert.ToBoolean(value);
        }

        /// <summary>
        /// Through its text, as double's toDecimal(separator, newSeparator): the separator written
        /// by the machine's culture is replaced by newSeparator before the text is read back. Null
        /// and DBNull give 0.
        /// </summary>
        public static decimal toDecimal(this object value, string separator, string newSeparator)
        {
            if (value == null || value is DBNull)
                return 0;
            string text = Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture).Replace(separator, newSeparator);
            return decimal.Parse(text, System.Globalization.NumberStyles.Float, newSeparator == "." ? System.Globalization.CultureInfo.InvariantCulture : System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A number held in an object (a grid cell, a column value); null and DBNull give 0.
        /// </summary>
        public static decimal toDecimal(this object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToDecimal(value);
        }

        public static bool In<T>(this T value, IEnumerable<T> values) => values.Contains(value);
    }
}
