/*
 * Declares the contract for SQL Server access: a connection string for implementers, abstract
 * factories for SqlConnection and SqlCommand, and abstract methods that run non-query, reader and
 * scalar calls, either from a prepared command or from command text with optional parameters.
 */
using System.Data.SqlClient;

namespace DALCore.Interfaces
{
    public abstract class IDbSqlCore
    {
        public string connectionString;

        public abstract SqlConnection createConnection();

        public abstract SqlCommand createCommand();

        public abstract SqlConnection createOpenConnection();

        public abstract SqlCommand createCommand(string commandText);

        /// <summary>
        /// A call that passes text only binds to createCommand(string) above, because C# prefers
        /// the overload that needs no default argument.
        /// </summary>
        public abstract SqlCommand createCommand(string commandText, SqlParameter[] param = null);

        public abstract void executeNonQuery(SqlCommand cmd);

        public abstract void executeNonQuery(string commandText, SqlParameter[] param);

        public abstract void executeNonQuery(string commandText);

        public abstract SqlDataReader executeQuery(SqlCommand cmd);

        public abstract SqlDataReader executeQuery(string commandText, SqlParameter[] param = null);

        public abstract object executeScalar(SqlCommand cmd);

        public abstract object executeScalar(string commandText, SqlParameter[] param);

        public abstract object executeScalar(string commandText);
    }
}
