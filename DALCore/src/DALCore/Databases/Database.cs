using DALCore.Interfaces;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DALCore.Databases
{
    /// <summary>
    /// Base for SQL Server access. Every command is built as CommandType.Text, and derived types
    /// supply the execution overloads that take a SqlCommand.
    /// </summary>
    public abstract class Database : IDbSqlCore
	{
		[ThreadStatic]
		public static SqlConnection conn;

        public override SqlConnection createConnection()
        {
            // Each call builds a new, unopened connection from the central connection string.
            // Callers own it and must dispose it.
            SqlConnection conn = new SqlConnection(Entity.Connection.getCon());

            return conn;
        }
        public override SqlCommand createCommand()
        {
            return new SqlCommand();
        }
		public override SqlConnection createOpenConnection()
		{
            SqlConnection conn = createConnection();
			// Open throws if the server cannot be reached, so the caller gets no half-initialised
			// connection.
			conn.Open();
			return conn;
		}
		public override SqlCommand createCommand(string SQL)
		{
			SqlCommand cmd = createCommand();
			cmd.CommandText = SQL;
			cmd.CommandType = CommandType.Text;
			cmd.Parameters.AddRange(SqlRecords.SqlFilter.valuesFor(SQL));
			return cmd;
		}
		public override SqlCommand createCommand(string SQL, SqlParameter[] param = null)
		{
			SqlCommand cmd = createCommand();
			cmd.CommandText = SQL;
			cmd.CommandType = CommandType.Text;
			// A null array leaves the command without parameters. An empty array adds nothing.
			if (param != null)
				cmd.Parameters.AddRange(param);
			// The values that SqlFilter holds for IN lists and word searches named in the text.
			cmd.Parameters.AddRange(SqlRecords.SqlFilter.valuesFor(SQL, param));
			return cmd;
		}
		protected void setTimeout(SqlCommand cmd)
		{
			// Reuses the connection's timeout in seconds as the command timeout, so 15 gives 15.
			// The command's Connection must already be set.
			cmd.CommandTimeout = cmd.Connection.ConnectionTimeout;
		}
		public override void executeNonQuery(string SQL, SqlParameter[] param)
		{
			using (SqlCommand cmd = createCommand(SQL, param))
			{
				// The parameters are released from the command, so the caller can put them in the next one.
				try
				{
					executeNonQuery(cmd);
				}
				finally
				{
					cmd.Parameters.Clear();
				}
			}
		}
		public override void executeNonQuery(string SQL)
		{
			using (SqlCommand cmd = createCommand(SQL))
			{
				executeNonQuery(cmd);
			}
		}
		public override object executeScalar(string SQL, SqlParameter[] param)
		{
			using (SqlCommand cmd = createCommand(SQL, param))
			{
				// The parameters are released from the command, so the caller can put them in the next one.
				try
				{
					return executeScalar(cmd);
				}
				finally
				{
					cmd.Parameters.Clear();
				}
			}
		}
		public override object executeScalar(string SQL)
		{
			using (SqlCommand cmd = createCommand(SQL))
			{
				return executeScalar(cmd);
			}
		}
		/// <summary>
		/// The command is disposed when this method returns, while the reader it produced goes back
		/// to the caller.
		/// </summary>
		public override SqlDataReader executeQuery(string SQL, SqlParameter[] param = null)
		{
			using (SqlCommand cmd = createCommand(SQL, param))
			{
				// The parameters are released from the command, so the caller can put them in the next one.
				try
				{
					return executeQuery(cmd);
				}
				finally
				{
					cmd.Parameters.Clear();
				}
			}
		}
	}
}
