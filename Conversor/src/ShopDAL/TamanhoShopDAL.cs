/*
 * Reads sizes from the SQL Server Tamanhos table through ConnectionShopDAL into Tamanho entities
 * with a code and a name. count and listAll both leave out Codigo 0 and 9999, so the count equals
 * the number of rows the pages can return. Each listAll call opens a connection, reads one page of
 * at most 1000 rows in Codigo order and closes it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    public class TamanhoShopDAL
    {
        public static int count()
        {
            int ret = 0;

            using (SqlConnection con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    string strSql = @"SELECT COUNT(*) FROM Tamanhos WHERE (Codigo <> 9999)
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

        public static List<Entity.Tamanho> listAll(int initialrow)
        {
            List<Entity.Tamanho> ret = new List<Entity.Tamanho>();

            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    // initialrow rows are skipped after filtering and ordering, so 2000 returns
                    // rows 2001 to 3000, and a skip past the end returns an empty list.
                    string strSql = @"SELECT * FROM Tamanhos
                        WHERE (Codigo <> 9999) AND (Codigo <> 0)
                        ORDER BY Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";

                    SqlCommand sqlCmd = new SqlCommand(strSql, con);

                    // AddWithValue infers the parameter type from the int argument.
                    sqlCmd.Parameters.AddWithValue("@InitialRow", initialrow);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Tamanho temp = new Entity.Tamanho();
                        temp.Codigo = int.Parse(dr["Codigo"].ToString());
                        // Nome is copied with no length limit, unlike the names read by the
                        // Firebird readers.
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
