/*
 * Reads the shared connection string and checks whether the database answers. The check switches
 * the shared connection to its bridge setting and then runs SELECT 1 on a new SqlConnection.
 */
using System;
using System.Data.SqlClient;

namespace DAL
{
    public class ConnectionDAL
    {
        public static string getCon()
        {
            return Entity.Connection.getCon();
        }

        public static bool testConnection()
        {
            try
            {
                // Runs before the string is read, so the test opens whatever connection string
                // changeToBridge leaves in place.
                Entity.Connection.Instance.changeToBridge();

                using (var conn = new SqlConnection(Entity.Connection.getCon()))
                {
                    try
                    {
                        using (SqlCommand cmd = new SqlCommand("SELECT 1", conn))
                        {
                            conn.Open();
                            cmd.ExecuteScalar();
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            catch
            {
                // Failures outside the inner block also return false, for example from
                // changeToBridge or the SqlConnection constructor.
                return false;
            }
        }
    }
}
