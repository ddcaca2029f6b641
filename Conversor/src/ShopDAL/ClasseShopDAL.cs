/*
 * Reads the Classes table, leaving out codes 0 and 9999. count gives the number of remaining rows,
 * and listAll returns them ordered by Codigo in pages of up to 1000 Classe objects that hold only
 * Codigo and Nome. Each method builds its connection string through ConnectionShopDAL.getCon and
 * opens its own connection, so the two share no state and can be called in any order.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    public class ClasseShopDAL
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
                    // This uses the same exclusions as listAll, so the total equals the number of
                    // rows paging can reach. A table holding codes 0, 1, 2 and 9999 counts 2.
                    cmd.CommandText = @"SELECT COUNT(*) FROM Classes WHERE (Codigo <> 9999)
                        AND (Codigo <> 0)";
                    cmd.Connection = con;
                    con.Open();
                    var ret = cmd.ExecuteScalar();
                    // COUNT(*) yields a single value. The null test only guards the conversion and
                    // falls back to 0.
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
        public static List<Classe> listAll(int initialrow)
        {
            List<Classe> retorno = new List<Classe>();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // OFFSET/FETCH requires the ORDER BY, and ordering by Codigo keeps the pages
                    // stable. With count() = 2500, initialrow 0, 1000 and 2000 return 1000, 1000
                    // and 500 rows, and 2500 returns an empty list.
                    cmd.CommandText = @"SELECT * FROM Classes
                        WHERE (Codigo <> 9999) AND (Codigo <> 0)
                        ORDER BY Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    cmd.Connection = con;
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        Classe obj = new Classe();
                        // A NULL Codigo turns into an empty string here, so int.Parse throws
                        // FormatException and the method leaves through the rethrow below.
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
