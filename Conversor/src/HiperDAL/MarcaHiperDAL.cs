/*
 * Reads product brands from the marca_produto table of the Hiper database. count() gives how many
 * brands exist, and listAll() returns them as Entity.Marca objects in pages of up to 1000. Both
 * queries exclude id_marca_produto 0, so the count agrees with the total of all pages.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Extensions;

namespace Conversor.HiperDAL
{
    public class MarcaHiperDAL
    {
        public static int count()
        {
            var count = 0;

            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT COUNT(*) FROM marca_produto
                        WHERE (id_marca_produto <> 0)", con);
                    
                    con.Open();

                    var contador = cmd.ExecuteScalar();

                    if (contador != null)
                        count = int.Parse(contador.ToString());
                    else
                        count = 0;
                }
                catch
                {
                    // The exception passes up unchanged, and the finally block still closes the
                    // connection.
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }

            return count;
        }

        public static List<Entity.Marca> listAll(int initialrow)
        {
            List<Entity.Marca> result = new List<Entity.Marca>();

            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM marca_produto
                        WHERE (id_marca_produto <> 0)
                        ORDER BY id_marca_produto
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY", con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    
                    con.Open();

                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Marca obj = new Entity.Marca();

                        // Codigo is the id parsed as an int, and Nome is cut to 30 characters by
                        // formatMaxLenght.
                        obj.Codigo = int.Parse(dr["id_marca_produto"].ToString());
                        obj.Nome = (dr["Nome"].ToString()).formatMaxLenght(30);

                        result.Add(obj);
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

            return result;
        }
    }
}
