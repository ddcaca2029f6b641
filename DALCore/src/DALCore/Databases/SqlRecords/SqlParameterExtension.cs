using System;
using System.Data.SqlClient;

namespace DALCore.Databases.SqlRecords
{
    public static class SqlParameterExtension
    {
        /// <summary>
        /// The value as a parameter of the given name, e.g. o.Ide.sql(db.p(f =&gt; f.Ide)); its type is
        /// taken from the value, and null is sent as NULL.
        /// </summary>
        public static SqlParameter sql(this object value, String name)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }
    }
}
