/*
 * Reads subclasses from the SQL Server database reached through ConnectionShopDAL into Subclasse
 * entities. count and listAll both exclude Codigo 0 and 9999, so the count matches the rows
 * listAll can page through. listAll returns up to 1000 rows per call ordered by Codigo, skipping
 * initialrow rows, and copies the name as stored.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    public class SubClasseShopDAL
    {
        public static int count()
        {
            int ret = 0;

            using (SqlConnection con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    string strSql = @"SELECT COUNT(*) FROM Subclasses WHERE (Codigo <> 9999)
                        AND (Codigo <> 0)";

                    SqlCommand sqlCmd = new SqlCommand(strSql, con);
                    con.Open();
                    object retorno = sqlCmd.ExecuteScalar();
                    if (retorno != null)
                        ret = int.Parse(retorno.ToString());
                    else
                        ret = 0;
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

            return ret;
        }

        public static List<Entity.Subclasse> listAll(int initialrow)
        {
            List<Entity.Subclasse> ret = new List<Entity.Subclasse>();

            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    // SQL Server accepts OFFSET FETCH only after ORDER BY. With initialrow 1000
                    // the query returns rows 1001 to 2000 of the filtered set.
                    string strSql = @"SELECT * FROM Subclasses
                        WHERE (Codigo <> 9999) AND (Codigo <> 0)
                        ORDER BY Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";

                    SqlCommand sqlCmd = new SqlCommand(strSql, con);

                    // The skip count is bound as a parameter rather than formatted into the SQL
                    // text.
                    sqlCmd.Parameters.AddWithValue("@InitialRow", initialrow);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Subclasse temp = new Entity.Subclasse();
                        // A NULL Codigo would reach int.Parse as an empty string and throw, and
                        // the bare rethrow passes that to the caller after the connection closes.
                        temp.Codigo = int.Parse(dr["Codigo"].ToString());
                        temp.Nome = dr["Nome"].ToString();

                        ret.Add(temp);
                    }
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
            
            return ret;
        }
    }
}
