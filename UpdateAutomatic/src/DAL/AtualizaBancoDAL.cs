/*
 * Runs caller-supplied SQL text against the database from Entity.Connection.getCon(), either for
 * its effect or to read back one scalar as a string. Each call opens and closes its own
 * connection, and errors go back to the caller unchanged.
 */
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class AtualizaBancoDAL
    {
        public static void runCommandDB(string comando) 
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {

                    SqlCommand cm = new SqlCommand(comando, cn);
                    // The command timeout comes from the connection builder's ConnectTimeout, so a
                    // long script gets the same number of seconds as the login wait.
                    cm.CommandTimeout = Entity.Connection.getConnectionBuilder().ConnectTimeout;
                    cn.Open();
                    cm.ExecuteNonQuery();                    
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
        }

        public static string reunReturnString(string comando)
        {
            string aux = string.Empty;
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(comando, cn);
                    cm.CommandTimeout = Entity.Connection.getConnectionBuilder().ConnectTimeout;
                    cn.Open();
                    // ExecuteScalar returns the first column of the first row. With no rows obj is
                    // null and the method returns the empty string, and a NULL value becomes
                    // DBNull, whose ToString is also empty.
                    object obj = cm.ExecuteScalar();
                    if (obj != null) aux = obj.ToString();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    cn.Close();

                }
            }
            return aux;
        }
    }
}
