/*
 * Reads each product's current stock balance from a SQL Server view, 1000 rows at a time. count()
 * and listAll use the same id_produto <> '0' filter, so a caller can step initialrow by 1000 up to
 * the count. Each call opens its own connection, and the ORDER BY id_produto keeps the page
 * boundaries stable between calls.
 */
using System;
using Entity;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.HiperDAL
{
    /// <summary>
    /// Reads current stock per product from the stock balance view.
    /// </summary>
    public class EstoqueHiperDAL
    {
        public static int count()
        {
            var count = 0;

            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    // This filter must stay identical to the one in listAll, or the total no
                    // longer matches the rows that paging returns.
                    var sql =
                        $@"SELECT COUNT(*) FROM view_hiperpdv_saldo_estoque WHERE (id_produto <> '0')";
                    SqlCommand cmd = new SqlCommand(sql, con);
                    con.Open();

                    var contador = cmd.ExecuteScalar();

                    // COUNT(*) always yields one row, so the parsed count is the normal result and
                    // zero only guards a missing scalar.
                    if (contador != null)
                        count = int.Parse(contador.ToString());
                    else
                        count = 0;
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

            return count;
        }

        /// <summary>
        /// Returns up to 1000 rows starting at the zero-based offset initialrow. An offset at or
        /// past the end gives an empty list, and SQL Server rejects a negative one.
        /// </summary>
        public static List<Entity.Estoque_Atual> listAll(int initialrow)
        {
            List<Entity.Estoque_Atual> result = new List<Entity.Estoque_Atual>();
            // Kept outside the loop so the catch can name the last product read when a row fails.
            Entity.Estoque_Atual objestoque = new Entity.Estoque_Atual();

            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionHiperDAL.getCon()))
            {
                try
                {
                    var sql =
                        $@"
                        SELECT id_produto, quantidade FROM view_hiperpdv_saldo_estoque WHERE (id_produto <> '0') ORDER BY id_produto
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    SqlCommand cmd = new SqlCommand(sql, con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    con.Open();

                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        // A new object per row is needed because each one is stored in the list;
                        // reusing one instance would leave every entry pointing at the last row.
                        objestoque = new Entity.Estoque_Atual();

                        objestoque.Produto = dr["id_produto"].ToString();
                        // Quantity text is converted by the FacilDAL helper, shared with the other
                        // importers.
                        objestoque.Qtde = FacilDAL.EstoqueFacilDAL.VerificaCampoDecimal(dr["quantidade"].ToString());

                        result.Add(objestoque);
                    }
                }
                catch(Exception e)
                {
                    // Rethrows with the product code but loses the original exception type and
                    // stack trace.
                    throw new Exception("Estoque " + objestoque.Produto + " erro: " + e.getExceptionMessage());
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
