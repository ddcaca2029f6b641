/*
 * Reads the Cores table without codes 0 and 9999. count reports how many such rows exist, and
 * listAll returns them ordered by Codigo in pages of at most 1000 Cor objects carrying Codigo and
 * Nome. Each call opens a separate connection from ConnectionShopDAL.getCon, so no state passes
 * between the methods and no call order is needed.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    public class CorShopDAL
    {
        /// <summary>
        /// COntar o total de registros da tabela O total retorna é menor que o count(*) existente porque ele retira o 
        /// registro 9999 e o 0 que são uitilizados pelos sistemas.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static int count()
        {
            int retorno = 0;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // The filter matches listAll's, so this total is exactly what paging can
                    // reach. Codes 0, 5, 7 and 9999 give 2.
                    cmd.CommandText = @"SELECT COUNT(*) FROM Cores WHERE (Codigo <> 9999)
                        AND (Codigo <> 0)";
                    cmd.Connection = con;
                    con.Open();
                    var ret = cmd.ExecuteScalar();
                    // COUNT(*) always produces one value. The null branch only sets a fallback of
                    // 0.
                    if (ret != null)
                        retorno = int.Parse(ret.ToString());
                    else
                        retorno = 0;

                }
                catch (Exception)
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

        /// <summary>
        /// Listar todos os registros da tabela. Registro 9999 e 0 não são exibidos.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static List<Entity.Cor> listAll(int initialrow)
        {
            List<Entity.Cor> retorno = new List<Entity.Cor>();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // The ORDER BY on Codigo is required by OFFSET/FETCH and keeps pages
                    // consistent between calls. For 1200 rows, initialrow 0 returns 1000 and
                    // initialrow 1000 returns 200.
                    cmd.CommandText = @"SELECT * FROM Cores
                        WHERE (Codigo <> 9999) AND (Codigo <> 0)
                        ORDER BY Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    cmd.Connection = con;
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        Entity.Cor obj = new Entity.Cor();
                        // A NULL in Codigo reaches int.Parse as an empty string and throws
                        // FormatException, which propagates through the rethrow.
                        obj.Codigo = int.Parse(reader["Codigo"].ToString());
                        obj.Nome = reader["Nome"].ToString();

                        retorno.Add(obj);
                    }
                }
                catch (Exception)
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
