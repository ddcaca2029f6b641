/*
 * Reads and updates product rows in the Produtos table. listByTabela returns the cost, six prices
 * and margin of every product whose value in a caller-named column is above zero.
 * getByUnidadeIdeForUpdateAutomatic lists the products linked to one sale unit, and upUnidade
 * changes that link for one product code. Both unit methods guard their SQL with an
 * INFORMATION_SCHEMA check, so they run without error on databases that lack the
 * Unidade_Venda__Ide column. Each call opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace DAL
{
    public class Produto_UADAL
    {
        /// <summary>
        /// tabela names a column of Produtos rather than a value to match; it is spliced into the
        /// WHERE clause because SQL parameters cannot name columns.
        /// </summary>
        public static List<Entity.Produto> listByTabela(string tabela)
        {
            List<Entity.Produto> lista = new List<Entity.Produto>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    con.Open();
                    // Turns the name into one bracketed identifier and doubles any ']' so it
                    // cannot end the quote early. For example, 'Preco2' gives [Preco2] and 'a]b'
                    // gives [a]]b]. A null tabela is treated as an empty name.
                    string coluna = "[" + (tabela ?? "").Replace("]", "]]") + "]";
                    string query = 
                    @"SELECT 
                        Codigo,
                        Custo1, Preco1, Preco2, Preco3, Preco4, Preco5, Preco6,
                        Margem
                        FROM Produtos WHERE " + coluna + " > 0";
                    SqlCommand cmd = new SqlCommand(query, con);
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    // Ordinals 0 to 8 follow the SELECT list order. GetDecimal throws if the cost,
                    // any price or the margin is NULL in a returned row.
                    while (dr.Read())
                    {
                        Entity.Produto o = new Entity.Produto();
                        // Codes are upper-cased here, so callers get the same code whatever case
                        // is stored.
                        o.Codigo = dr.GetString(0).ToUpper();
                        o.Custo1 = dr.GetDecimal(1);
                        o.Preco1 = dr.GetDecimal(2);
                        o.Preco2 = dr.GetDecimal(3);
                        o.Preco3 = dr.GetDecimal(4);
                        o.Preco4 = dr.GetDecimal(5);
                        o.Preco5 = dr.GetDecimal(6);
                        o.Preco6 = dr.GetDecimal(7);
                        o.Margem = dr.GetDecimal(8);
                        lista.Add(o);
                    }                    
                }
                catch { throw; }
                finally { if(dr!=null) dr.Close(); con.Close(); }
            }
            return lista;
        }

        public static List<Entity.Produto> getByUnidadeIdeForUpdateAutomatic(Guid ide)
        {
            List<Entity.Produto> lista = new List<Entity.Produto>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    // The IF EXISTS guard, with the SELECT run as dynamic SQL so it is compiled only
                    // when the columns exist, keeps the query valid on databases without the unit
                    // column: the batch then returns no result set and the loop below reads
                    // nothing.
                    string query =
                    @"
                                    IF EXISTS(
                                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                            TABLE_NAME = 'Produtos'
                                            AND (COLUMN_NAME = 'Unidade_Venda__Ide'))
                                            BEGIN
                        DECLARE @sql nvarchar(max);
                        SET @sql = N'SELECT Codigo, Unidade_Venda__Ide, ' + (CASE WHEN EXISTS (SELECT *
                                               FROM INFORMATION_SCHEMA.COLUMNS
                                               WHERE TABLE_NAME = 'Produtos' and
                                                     COLUMN_NAME = 'Unidade_Venda'
                                              )
                                  THEN N'Unidade_Venda'
                                  ELSE N''''''
                             END)
                            + N' AS Unidade_Venda FROM Produtos WHERE (Unidade_Venda__Ide = @Unidade_Venda__Ide)';
                        EXEC sp_executesql @sql, N'@Unidade_Venda__Ide uniqueidentifier', @Unidade_Venda__Ide;
                                            END";               

                    // When Produtos has no Unidade_Venda column, the dynamic SELECT puts an empty
                    // string literal in its place under the same alias. Ordinal 2 is therefore
                    // present in either case and holds an empty string instead of the missing
                    // column's data.
                    SqlCommand cmd = new SqlCommand(query, con);
                    cmd.Parameters.AddWithValue("@Unidade_Venda__Ide", ide);
                    con.Open();
                    dr = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        Entity.Produto o = new Entity.Produto();
                        o.Codigo = dr.GetString(0).ToUpper();
                        o.Unidade.Ide = dr.GetGuid(1);
                        // Unidade_Venda can be NULL in the table, so it is checked before
                        // GetString; a NULL leaves o.Unidade.Unidade unassigned here.
                        var values = dr[2];
                        if (values != DBNull.Value)
                            o.Unidade.Unidade = dr.GetString(2);
                        lista.Add(o);
                    }
                }
                catch { throw; }
                finally { if(dr!=null) dr.Close(); con.Close(); }
            }
            return lista;
        }

        /// <summary>
        /// Sets the sale unit of the product whose code is o.Codigo. If the Unidade_Venda__Ide
        /// column is missing, the guarded UPDATE is skipped and the call returns without error. An
        /// unknown code changes no row.
        /// </summary>
        public static void upUnidade(Entity.Produto o)
        {
            using (SqlConnection con = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand(
                    @"IF EXISTS(
                                            SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE 
                                            TABLE_NAME = 'Produtos'
                                            AND (COLUMN_NAME = 'Unidade_Venda__Ide'))
                                            BEGIN
                                                UPDATE Produtos SET Unidade_Venda__Ide = @Unidade_Venda__Ide
                                                WHERE (Codigo = @Codigo)
                                            END", con);                    

                    cmd.Parameters.Add(new SqlParameter("@Unidade_Venda__Ide", o.Unidade.Ide));
                    cmd.Parameters.Add(new SqlParameter("@Codigo", o.Codigo));                                        
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                catch { throw; }
                finally { con.Close(); }
            }
        }
    }
}
