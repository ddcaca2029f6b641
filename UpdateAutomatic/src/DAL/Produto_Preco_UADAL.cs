/*
 * Reads and writes rows of Produtos_Preco, each holding the price and margin of one product in one
 * price table. set and up both bind their values through getParameters, so the parameter names
 * built there must match the names in both statements. get queries by product and table and turns
 * the first row it finds into an entity through fill. Every method opens its own connection, and a
 * database exception reaches the caller only after the reader and connection are closed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace DAL
{
    public class Produto_Preco_UADAL
    {
        /// <summary>
        /// Builds a new array on each call because a SqlParameter can belong to only one command's
        /// parameter collection, so set and up cannot share one array.
        /// </summary>
        private static SqlParameter[] getParameters(Entity.ProdutoPreco o)
        {
            SqlParameter[] parm = {                                 
                                 new SqlParameter("@Ide", o.Ide),
                                 new SqlParameter("@Produto", o.Produto__Codigo),
                                 new SqlParameter("@Tabela", o.TabelaPreco__Ide),
                                 new SqlParameter("@Preco", o.Preco),                                 
                                 new SqlParameter("@Margem", o.Margem),
                                 new SqlParameter("@Data_Alteracao", o.DataAlteracao)
                                 };
            return parm;
        }

        public static void set(Entity.ProdutoPreco o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"INSERT INTO Produtos_Preco 
                        (Ide, Produto, Tabela, Preco, Margem, Data_Alteracao)
                        VALUES (@Ide, @Produto, @Tabela, @Preco, @Margem, @Data_Alteracao)", con);

                    cmd.Parameters.AddRange(getParameters(o));                    
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally { con.Close(); }
            }
        }

        public static void up(Entity.ProdutoPreco o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"UPDATE Produtos_Preco SET 
                        Produto = @Produto, Tabela = @Tabela, Preco = @Preco, 
                        Margem = @Margem, Data_Alteracao = @Data_Alteracao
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
        /// Reads by position, so ordinals 0 to 4 must follow the column order of the SELECT in get.
        /// Tabela is not selected, so TabelaPreco__Ide keeps whatever value a new entity has.
        /// </summary>
        private static Entity.ProdutoPreco fill(SqlDataReader dr)
        {
            Entity.ProdutoPreco preco = new Entity.ProdutoPreco();

            preco.Ide = dr.GetGuid(0);
            preco.Produto__Codigo = dr.GetString(1);            
            preco.Preco = dr.GetDecimal(2);
            preco.Margem = dr.GetDecimal(3);
            preco.DataAlteracao = dr.GetDateTime(4);

            return preco;
        }

        public static Entity.ProdutoPreco get(string produto, Guid tabela)
        {
            // Returned unchanged when no row matches, so callers get a default entity instead of
            // null.
            Entity.ProdutoPreco o = new Entity.ProdutoPreco();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                        @"SELECT Ide, Produto, Preco, Margem, Data_Alteracao
                        FROM Produtos_Preco WHERE (Produto = @Produto) AND (Tabela = @Tabela)", con);

                    cmd.Parameters.AddWithValue("@Produto", produto);
                    cmd.Parameters.AddWithValue("@Tabela", tabela);
                    con.Open();
                    // CloseConnection ties the connection to the reader, so closing dr in finally
                    // also closes con.
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    // Only the first row is read. The query has no ORDER BY, so if several rows
                    // share a product and table, the server decides which one is returned.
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
    }
}
