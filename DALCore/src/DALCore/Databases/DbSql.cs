/*
 * Runs SQL Server commands either inside the ambient transaction exposed by DbHelper or on a
 * per-call connection. Each execute method binds the command to the transaction's connection when
 * one is active; otherwise it replaces conn, opens it, applies setTimeout and runs the command.
 */
using Entity;
using System.Data.SqlClient;

namespace DALCore.Databases
{
	/// <summary>
	/// Đối tượng Sqlserver
	/// </summary>
	public class DbSql : Database
	{
		public DbSql()
		{
			conn = new SqlConnection(Connection.getCon());
		}
		//code query
		public override void executeNonQuery(SqlCommand cmd)
		{
			try
			{

				if (DbHelper.get.isActive)
				{
					cmd.Connection = DbHelper.get.Connection;
					cmd.Transaction = DbHelper.get.Transaction;
				}
				else
				{
					conn = createConnection();
					cmd.Connection = conn;
					conn.Open();
				}
				setTimeout(cmd);
				cmd.ExecuteNonQuery();


			}
			catch
			{

				throw;
			}
			finally
			{
				// Only the per-call connection is closed, so the transaction's connection stays
				// open for later commands.
				if (DbHelper.get.isNotActive)
					conn.Close();
			}
		}

		//code query
		public override SqlDataReader executeQuery(SqlCommand cmd)
		{
			try
			{
				if (DbHelper.get.isActive)
				{
					cmd.Connection = DbHelper.get.Connection;
					cmd.Transaction = DbHelper.get.Transaction;
				}
				else {
					conn = createConnection();
					cmd.Connection = conn;
					conn.Open();
				}
				setTimeout(cmd);
				// Outside a transaction the reader owns the connection: CloseConnection closes it
				// when the caller closes the reader, so there is no finally block.
				if (DbHelper.get.isActive)
					return cmd.ExecuteReader();
				else
					return cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch
			{
				// On failure no reader reaches the caller, so the per-call connection is closed
				// here.
				if (DbHelper.get.isNotActive)
					conn.Close();
				throw;
			}
		}
		public override object executeScalar(SqlCommand cmd)
		{
			try
			{

				if (DbHelper.get.isActive)
				{
					cmd.Connection = DbHelper.get.Connection;
					cmd.Transaction = DbHelper.get.Transaction;
				}
				else
				{
					conn = createConnection();
					cmd.Connection = conn;
					conn.Open();
				}
				setTimeout(cmd);
				return cmd.ExecuteScalar();

			}
			catch
			{
				throw;
			}
			finally
			{
				if (DbHelper.get.isNotActive)
					conn.Close();
			}
		}

	}
}
