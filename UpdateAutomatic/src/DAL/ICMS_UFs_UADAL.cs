/*
 * Inserts, updates and looks up rows of the ICMS_UFs table, each pairing an Origem and a Destino
 * with decimal Aliquota and FundoCombatePobreza values. Insert and update share one parameter set
 * built from an ICMS_UFs object. Lookup maps the first row for an Origem and Destino pair back
 * into an object by column position. Every call opens and closes its own connection and rethrows
 * errors unchanged.
 */
using Entity;
using Util;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class ICMS_UFs_UADAL
    {
        private static SqlParameter[] getParameters(ICMS_UFs o)
        {
            SqlParameter[] prm = new SqlParameter[] {
                                    new SqlParameter("@Ide", o.Ide),  
                                    new SqlParameter("@Origem", o.Origem),  
                                    new SqlParameter("@Destino", o.Destino),  
                                    new SqlParameter("@Aliquota", o.Aliquota),  
                                    new SqlParameter("@FundoCombatePobreza", o.FundoCombatePobreza),  
                                    new SqlParameter("@Data_Alteracao", o.Data_Alteracao)    
                        };
            return prm;
        }

        public static void set(ICMS_UFs o)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand(@"INSERT INTO ICMS_UFs (Ide, Origem, Destino, Aliquota, FundoCombatePobreza, Data_Alteracao) VALUES (@Ide, @Origem, @Destino, @Aliquota, @FundoCombatePobreza, @Data_Alteracao)", cn);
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

        public static void up(ICMS_UFs o)
        {
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    // Origem and Destino can be changed here as well, because the row is
                    // identified by Ide alone. An Ide with no row changes nothing and raises no
                    // error.
                    SqlCommand cm = new SqlCommand(@"UPDATE ICMS_UFs SET 
                        Origem = @Origem, Destino = @Destino, Aliquota = @Aliquota, FundoCombatePobreza = @FundoCombatePobreza,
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
        /// Reads by position 0 to 5, so it relies on SELECT * returning Ide, Origem, Destino,
        /// Aliquota, FundoCombatePobreza and Data_Alteracao in that order. A NULL in any of them
        /// makes the typed getter throw, and both rates must be decimal columns.
        /// </summary>
        private static ICMS_UFs fill(SqlDataReader dr)
        {
            ICMS_UFs aux = new ICMS_UFs();
            aux.Ide = dr.GetGuid(0);
            aux.Origem = dr.GetString(1);
            aux.Destino = dr.GetString(2);
            aux.Aliquota = dr.GetDecimal(3);
            aux.FundoCombatePobreza = dr.GetDecimal(4);
            aux.Data_Alteracao = dr.GetDateTime(5);

            return aux;
        }

        public static ICMS_UFs get(string origem, string destino)
        {
            // Starts as a new object, so a pair with no row returns an empty ICMS_UFs rather than
            // null.
            ICMS_UFs aux = new ICMS_UFs();
            SqlDataReader dr = null;
            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cm = new SqlCommand("SELECT * FROM ICMS_UFs WHERE (Origem = @Origem) AND (Destino = @Destino)", cn);
                    cm.Parameters.AddWithValue("@Origem", origem);
                    cm.Parameters.AddWithValue("@Destino", destino);
                    cn.Open();
                    // CloseConnection lets the dr.Close call in finally release the connection as
                    // well.
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    // Only the first row for the pair is mapped; the break stops there if several
                    // rows match.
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
