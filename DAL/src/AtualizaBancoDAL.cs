/*
 * Runs raw SQL text on a connection from ConnectionDAL.getCon(). Each call opens its own
 * connection, uses it once and disposes it. No parameters are passed, so the command text must be
 * complete.
 */
using System;
using System.Data.SqlClient;

namespace DAL
{
    public class AtualizaBancoDAL
    {
        public static void runCommandDB(String comando)
        {
            using (SqlConnection myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand(comando, myConnection);
                    myConnection.Open();
                    myCommand.ExecuteNonQuery();
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or an empty string when no row comes
        /// back. A NULL value also yields an empty string, because DBNull converts to one.
        /// </summary>
        public static String reunReturnString(String comando)
        {
            String ret = String.Empty;
            using (SqlConnection myConnection = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand(comando, myConnection);
                    myConnection.Open();
                    Object valor = myCommand.ExecuteScalar();
                    if(valor != null)
                        ret = valor.ToString();
                }
                catch { throw; }
                finally
                {
                    myConnection.Close();
                }
            }
            return ret;
        }
    }
}
