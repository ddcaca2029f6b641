using Entity;
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// The schema helpers that only the update steps call; the rest of the class is in
    /// UtilitarioBD/src/BLL/AtualizaBancoBLL.cs.
    /// </summary>
    public partial class AtualizaBancoBLL
    {
        /// <summary>
        /// Creates idx_{tableName}__{columnName} on the column unless an index of that name exists.
        /// </summary>
        public static void createIndexNonclustered(string tableName, string columnName)
        {
            string sql = @"IF NOT EXISTS(SELECT * FROM sys.indexes
                                         WHERE name = 'idx_{tableName}__{columnName}' AND object_id = OBJECT_ID('{tableName}'))
                        BEGIN
                            CREATE NONCLUSTERED INDEX idx_{tableName}__{columnName} ON {tableName} ({columnName})
                        END";

            runCommandDB(sql.Replace("{tableName}", tableName).Replace("{columnName}", columnName));
        }

        /// <summary>
        /// True when the column has a default constraint.
        /// </summary>
        public static bool hasConstraintValue(string tableName, string columnName)
        {
            return hasConstraintValue(tableName, columnName, null);
        }

        /// <summary>
        /// True when the column's default constraint gives that value; the definition is read
        /// without its parentheses and quotes, so ((1)) matches "1". A null value matches any default.
        /// </summary>
        public static bool hasConstraintValue(string tableName, string columnName, string value)
        {
            string sql = @"SELECT COUNT(*) FROM sys.default_constraints
                           WHERE parent_object_id = OBJECT_ID(@tableName)
                           AND COL_NAME(parent_object_id, parent_column_id) = @columnName
                           AND (@value IS NULL OR REPLACE(REPLACE(REPLACE(definition, '(', ''), ')', ''), '''', '') = @value)";

            return count(sql, new SqlParameter("@tableName", tableName), new SqlParameter("@columnName", columnName),
                         new SqlParameter("@value", (object)value ?? System.DBNull.Value)) > 0;
        }

        /// <summary>
        /// True when the user table already has its clustered index (a table holds one at most).
        /// </summary>
        public static bool hasClusteredKey(string tableName)
        {
            string sql = @"SELECT COUNT(*) FROM sys.indexes
                           WHERE OBJECTPROPERTY(object_id, 'IsUserTable') = 1
                           AND type_desc = 'CLUSTERED'
                           AND OBJECT_NAME(object_id) = @tableName";

            return count(sql, new SqlParameter("@tableName", tableName)) > 0;
        }

        public static void dropTable(string tableName)
        {
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '{tableName}')
                        BEGIN
                            DROP TABLE {tableName}
                        END";

            runCommandDB(sql.Replace("{tableName}", tableName));
        }

        private static int count(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                SqlCommand com = new SqlCommand(sql, con);
                com.Parameters.AddRange(parameters);
                con.Open();
                return System.Convert.ToInt32(com.ExecuteScalar());
            }
        }
    }
}
