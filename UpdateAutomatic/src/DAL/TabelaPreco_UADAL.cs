/*
 * Reads and writes price tables in Tabela_Precos. set and up share getParameters for their
 * bindings, while get and listCustos map rows back through fill. Every statement first checks that
 * Tabela_Precos has a Data_Alteracao column. On a database without it, set and up change nothing
 * and raise no error, get returns a default entity and listCustos returns an empty list. Each
 * method opens its own connection and closes the reader and connection in finally before any
 * exception reaches the caller.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace DAL
{
    public class TabelaPreco_UADAL
    {
        private static SqlParameter[] getParameters(Entity.TabelaPreco o)
        {                        
            SqlParameter[] parm = {                                         
                                 new SqlParameter("@Ide", o.Ide),
                                 new SqlParameter("@Nome", o.Nome),
                                 new SqlParameter("@Custo", o.Custo),
                                 new SqlParameter("@Data_Alteracao", o.DataAlteracao)
                                 };
            return parm;
        }

        /// <summary>
        /// Ordinals follow the SELECT lists in get and listCustos: Ide, Nome, Custo,
        /// Data_Alteracao. Custo is read as a bit, and a NULL in any of these columns makes the
        /// matching Get call throw.
        /// </summary>
        private static Entity.TabelaPreco fill(SqlDataReader dr)
        {
            Entity.TabelaPreco o = new Entity.TabelaPreco();

            o.Ide = dr.GetGuid(0);
            o.Nome = dr.GetString(1);            
            o.Custo = dr.GetBoolean(2);
            o.DataAlteracao = dr.GetDateTime(3);            
            return o;
        }

        public static void set(Entity.TabelaPreco o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                        TABLE_NAME = 'Tabela_Precos' AND COLUMN_NAME = 'Data_Alteracao')
                                        BEGIN
                                        INSERT INTO Tabela_Precos 
                                        (Ide, Nome, Custo, Data_Alteracao)
                                        VALUES (@Ide, @Nome, @Custo, @Data_Alteracao)
                                        END", con);

                    cmd.Parameters.AddRange(getParameters(o));                    
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally { con.Close(); }
            }
        }

        /// <summary>
        /// Matches on Ide and overwrites the name, cost flag and change date; an unknown Ide
        /// updates nothing.
        /// </summary>
        public static void up(Entity.TabelaPreco o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                        TABLE_NAME = 'Tabela_Precos' AND COLUMN_NAME = 'Data_Alteracao')
                                        BEGIN
                                        UPDATE Tabela_Precos SET Nome = @Nome, 
                                            Custo = @Custo, Data_Alteracao = @Data_Alteracao 
                                        WHERE (Ide = @Ide)
                                        END",                                                 
                        con);
                    cmd.Parameters.AddRange(getParameters(o));                    
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally { con.Close(); }
            }
        }

        /// <summary>
        /// Looks up a table by name and returns the first matching row. When there is no match, or
        /// the column check fails, the new TabelaPreco created below is returned.
        /// </summary>
        public static Entity.TabelaPreco get(string nome)
        {
            Entity.TabelaPreco o = new Entity.TabelaPreco();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                        TABLE_NAME = 'Tabela_Precos' AND COLUMN_NAME = 'Data_Alteracao')
                                        BEGIN
                                            SELECT Ide, Nome, Custo, Data_Alteracao FROM Tabela_Precos WHERE Nome = @Nome
                                        END", con);
                    cmd.Parameters.AddWithValue("@Nome", nome);
                    con.Open();
                    // CloseConnection makes closing the reader in finally also close the
                    // connection.
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    // The loop stops after one row, so if names repeat, get returns whichever
                    // matching row the server sends first.
                    while (dr.Read())
                    {
                        o = fill(dr);
                        break;
                    }
                }
                catch { throw; }
                finally { if(dr!=null) dr.Close(); con.Close(); }
            }
            return o;
        }

        /// <summary>
        /// Lists every price table whose Custo flag is set.
        /// </summary>
        public static List<Entity.TabelaPreco> listCustos()
        {
            List<Entity.TabelaPreco> lista = new List<Entity.TabelaPreco>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(@"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                         TABLE_NAME = 'Tabela_Precos' AND COLUMN_NAME = 'Data_Alteracao')
                                         BEGIN
                                            SELECT Ide, Nome, Custo, Data_Alteracao FROM Tabela_Precos WHERE Custo = @Custo
                                         END", con);
                    // The boolean true is bound as a bit value of 1, which matches rows whose
                    // Custo column is set.
                    cmd.Parameters.AddWithValue("@Custo", true);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        lista.Add(fill(dr));
                    }
                }
                catch { throw;  }
                finally { if(dr!=null) dr.Close(); con.Close(); }
            }
            return lista;
        }
    }
}
