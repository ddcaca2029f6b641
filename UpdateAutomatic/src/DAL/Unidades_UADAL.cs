/*
 * Inserts, updates and looks up sale units in the Unidades table. set and up bind the same
 * parameter set from getParameters, and get maps the first row matched by unit code through fill.
 * These statements run without a column-existence check, so a missing Unidades column makes the
 * server return an error, which reaches the caller as an exception.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace DAL
{
    public class Unidades_UADAL
    {
        private static SqlParameter[] getParameters(Entity.Unidades o)
        {            
            SqlParameter[] parm = {                                         
                                 new SqlParameter("@Ide", o.Ide),
                                 new SqlParameter("@Unidade", o.Unidade),
                                 new SqlParameter("@Descricao", o.Descricao),
                                 new SqlParameter("@QtdeFracionada", o.QtdeFracionada),
                                 new SqlParameter("@Data_Alteracao", o.Data_Alteracao)
                                 };
            return parm;
        }

        public static void set(Entity.Unidades o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"INSERT INTO Unidades (Ide, Unidade, Descricao, QtdeFracionada, Data_Alteracao) VALUES (@Ide, @Unidade, @Descricao, @QtdeFracionada, @Data_Alteracao)", con);

                    cmd.Parameters.AddRange(getParameters(o));                    
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally { con.Close(); }
            }
        }

        /// <summary>
        /// An unknown Ide updates no row and raises no error.
        /// </summary>
        public static void up(Entity.Unidades o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"UPDATE Unidades SET Unidade = @Unidade, 
                        Descricao = @Descricao, QtdeFracionada = @QtdeFracionada,
                        Data_Alteracao = @Data_Alteracao 
                        WHERE (Ide = @Ide)", con);
                    cmd.Parameters.AddRange(getParameters(o));                    
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally { con.Close(); }
            }
        }

        /// <summary>
        /// get uses SELECT *, so the Unidades columns must be stored in the order Ide, Unidade,
        /// Descricao, QtdeFracionada, Data_Alteracao for these ordinal reads to line up. A NULL
        /// Descricao makes GetString throw.
        /// </summary>
        private static Entity.Unidades fill(SqlDataReader dr)
        {
            Entity.Unidades o = new Entity.Unidades();

            o.Ide = dr.GetGuid(0);
            o.Unidade = dr.GetString(1);
            o.Descricao = dr.GetString(2);
            o.QtdeFracionada = dr.GetBoolean(3);
            o.Data_Alteracao = dr.GetDateTime(4);

            return o;
        }

        public static Entity.Unidades get(string unidade)
        {
            // Returned as-is when no unit matches, so a missing unit yields a default entity, not
            // null.
            Entity.Unidades o = new Entity.Unidades();
            SqlDataReader dr = null;

            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"SELECT * FROM Unidades WHERE Unidade = @Unidade", con);
                    cmd.Parameters.AddWithValue("@Unidade", unidade);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    // Only the first matching row is used; any further rows with the same unit
                    // code are ignored.
                    while (dr.Read())
                    {
                        o = fill(dr);                        
                        break;
                    }
                }
                catch { throw;  }
                finally { if(dr!=null) dr.Close(); con.Close(); }
            }            
            return o;
        }
    }
}
