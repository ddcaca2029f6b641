/*
 * Lists every row of the Filial table ordered by Nome, mapping Codigo, Nome and Sequencia into
 * Filial objects over one short-lived connection.
 */
using Entity;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class Filial_UADAL
    {
        /// <summary>
        /// Positions 0 to 2 match the SELECT column order. Codigo and Sequencia must be int
        /// columns, and a NULL in any column makes the typed getter throw.
        /// </summary>
        private static Filial fill(SqlDataReader dr)
        {
            Filial aux = new Filial();
            aux.Codigo = dr.GetInt32(0);
            aux.Nome = dr.GetString(1);
            aux.Sequencia = dr.GetInt32(2);

            return aux;
        }

        public static List<Filial> listAll()
        {
            List<Filial> list = new List<Filial>();
            SqlDataReader dr = null;
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand("SELECT Codigo, Nome, Sequencia FROM Filial ORDER BY Nome", cn);
                    cn.Open();
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    // An empty table yields an empty list rather than null.
                    while (dr.Read())
                    {
                        list.Add(fill(dr));
                    }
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
            return list;
        }
    }
}
