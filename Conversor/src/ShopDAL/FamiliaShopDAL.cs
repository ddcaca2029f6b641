/*
 * Reads the Familias table except codes 0 and 9999. count returns how many rows remain, and
 * listAll returns those rows sorted by Codigo, at most 1000 per call, as Familia objects with
 * Codigo and Nome. Both methods get their connection string from ConnectionShopDAL.getCon and open
 * and close their own connection, so they are independent of each other and of call order.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    public class FamiliaShopDAL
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
                    // The exclusions mirror listAll's, keeping this total in step with the rows
                    // paging returns. Codes 0, 3, 4, 8 and 9999 count 3.
                    cmd.CommandText = @"SELECT COUNT(*) FROM Familias WHERE (Codigo <> 9999)
                        AND (Codigo <> 0)";
                    cmd.Connection = con;
                    con.Open();
                    var ret = cmd.ExecuteScalar();
                    // COUNT(*) returns one scalar. The null check merely provides a fallback of 0.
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
        public static List<Entity.Familia> listAll(int initialrow)
        {
            List<Entity.Familia> retorno = new List<Entity.Familia>();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // OFFSET/FETCH depends on this ORDER BY, and sorting by Codigo keeps the page
                    // boundaries fixed. For 2000 rows, initialrow 0 and 1000 each return 1000, and
                    // 2000 returns none.
                    cmd.CommandText = @"SELECT * FROM Familias
                        WHERE (Codigo <> 9999) AND (Codigo <> 0)
                        ORDER BY Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    cmd.Connection = con;
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        Entity.Familia obj = new Entity.Familia();
                        // If Codigo is NULL, its empty text makes int.Parse throw FormatException,
                        // which is rethrown to the caller.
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
