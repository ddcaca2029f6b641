/*
 * Inserts, updates and looks up rows of the CEST table, opening and closing one connection per
 * call. Insert and update share one parameter set built from a CEST object. Lookup maps the first
 * row that matches a code back into a CEST by column position.
 */
using Entity;
using Util;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class CEST_UADAL
    {
        private static SqlParameter[] getParameters(CEST o)
        {
            SqlParameter[] prm = new SqlParameter[] {
                                    new SqlParameter("@Ide", o.Ide),  
                                    new SqlParameter("@Codigo", o.Codigo),  
                                    new SqlParameter("@NCM", o.NCM),  
                                    new SqlParameter("@Nome", o.Nome),  
                                    new SqlParameter("@Inativo", o.Inativo),  
                                    new SqlParameter("@Data_Alteracao", o.Data_Alteracao)    
                        };
            return prm;
        }

        public static void set(CEST o)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"INSERT INTO CEST (Ide, Codigo, NCM, Nome, Inativo, Data_Alteracao) VALUES (@Ide, @Codigo, @NCM, @Nome, @Inativo, @Data_Alteracao)", cn);
                    cm.Parameters.AddRange(getParameters(o));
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

        public static void up(CEST o)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"UPDATE CEST SET Codigo = @Codigo, 
                        NCM = @NCM, Nome = @Nome, Inativo = @Inativo,
                        Data_Alteracao = @Data_Alteracao 
                        WHERE (Ide = @Ide)", cn);
                    cm.Parameters.AddRange(getParameters(o));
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

        /// <summary>
        /// Reads by position 0 to 5, so it relies on SELECT * returning Ide, Codigo, NCM, Nome,
        /// Inativo and Data_Alteracao in that order. A NULL in any of these columns makes the typed
        /// getter throw.
        /// </summary>
        private static CEST fill(SqlDataReader dr)
        {
            CEST aux = new CEST();
            aux.Ide = dr.GetGuid(0);
            aux.Codigo = dr.GetString(1);
            aux.NCM = dr.GetString(2);
            aux.Nome = dr.GetString(3);
            aux.Inativo = dr.GetBoolean(4);
            aux.Data_Alteracao = dr.GetDateTime(5);

            return aux;
        }

        public static CEST get(string codigo)
        {
            // Starts as a new CEST, so a code with no matching row returns an empty object rather
            // than null.
            CEST aux = new CEST();
            SqlDataReader dr = null;
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand("SELECT * FROM CEST WHERE Codigo = @Codigo", cn);
                    cm.Parameters.AddWithValue("@Codigo", codigo);
                    cn.Open();
                    // CloseConnection makes the dr.Close call in finally also close the
                    // connection.
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    // Only the first row is mapped. The break stops there even when several rows
                    // share the same code.
                    while (dr.Read())
                    {
                        aux = fill(dr);
                        break;
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (dr != null) dr.Close();
                    cn.Close();

                }
            }
            return aux;
        }
    }
}
