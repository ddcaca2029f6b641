/*
 * Runs raw SQL text on SQL Server, opening its own connection from Connection.getCon() for each
 * call and closing it before returning. Exceptions are rethrown unchanged, so callers see
 * SqlException directly.
 */
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class AtualizaBancoDAL
    {
        public static void runCommandDB(string comando)
        {
            using (var con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    SqlCommand com = new SqlCommand(comando, con);
                    // Uses the connection string's Connect Timeout in seconds as the command
                    // timeout too, so long statements such as index rebuilds are limited by the
                    // same value; 0 would mean no limit.
                    com.CommandTimeout = Connection.getConnectionBuilder().ConnectTimeout;

                    con.Open();

                    com.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }
        }

        public static string reunReturnString(string comando)
        {
            string retorno = string.Empty;
            using (var con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    SqlCommand com = new SqlCommand(comando, con);
                    com.CommandTimeout = Connection.getConnectionBuilder().ConnectTimeout;

                    con.Open();
                    object r = com.ExecuteScalar();

                    // ExecuteScalar gives null when there is no row, which leaves the empty
                    // string. A DBNull value also turns into an empty string through ToString.
                    if (r != null)
                        retorno = r.ToString();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }
            return retorno;
        }
    }
}
