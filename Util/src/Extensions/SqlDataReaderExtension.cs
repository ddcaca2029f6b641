using System;
using System.Data.SqlClient;

namespace Util.Extensions
{
    /// <summary>
    /// Reads a column of the current row by ordinal. A NULL column gives the type's empty value
    /// (String.Empty, 0, false, Guid.Empty, DateTime.MinValue, null for bytes), and a column of
    /// another type is converted, so a smallint read with toInt or a money read with toDecimal works.
    /// </summary>
    public static class SqlDataReaderExtension
    {
        private static object value(SqlDataReader dr, int ordinal)
        {
            object v = dr.GetValue(ordinal);
            return v == null || v is DBNull ? null : v;
        }

        public static string toString(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v == null ? String.Empty : v.ToString();
        }

        public static int toInt(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v == null ? 0 : Convert.ToInt32(v);
        }

        public static short toShort(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v == null ? (short)0 : Convert.ToInt16(v);
        }

        public static long toLong(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v == null ? 0L : Convert.ToInt64(v);
        }

        public static decimal toDecimal(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v == null ? 0m : Convert.ToDecimal(v);
        }

        public static bool toBool(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v != null && Convert.ToBoolean(v);
        }

        public static Guid toGuid(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            if (v == null)
                return Guid.Empty;
            return v is Guid ? (Guid)v : Guid.Parse(v.ToString());
        }

        public static DateTime toDateTime(this SqlDataReader dr, int ordinal)
        {
            object v = value(dr, ordinal);
            return v == null ? DateTime.MinValue : Convert.ToDateTime(v);
        }

        public static byte[] toByteArray(this SqlDataReader dr, int ordinal)
        {
            return value(dr, ordinal) as byte[];
        }

        /// <summary>
        /// True when the result has a column of that name (case ignored), so a reader over an older
        /// schema can skip the columns it lacks.
        /// </summary>
        public static bool hasColumn(this SqlDataReader dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
                if (String.Equals(dr.GetName(i), columnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }
}
