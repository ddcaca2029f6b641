/*
 * Sets the sale-unit reference of the product row matched by Codigo, using a connection opened and
 * closed within the call.
 */
using Entity;
using System.Data.SqlClient;

namespace DAL
{
    public class oldProdutoDAL
    {
        public static void upUnidade(Produto o)
        {
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    SqlCommand Command = new SqlCommand(@"UPDATE Produtos SET Unidade_Venda__Ide = @Unidade_Venda__Ide
                        WHERE (Codigo = @Codigo)", con);
                    // o.Unidade must be set; each parameter's SQL type is inferred from the value
                    // passed in.
                    Command.Parameters.Add(new SqlParameter("@Unidade_Venda__Ide", o.Unidade.Ide));
                    Command.Parameters.Add(new SqlParameter("@Codigo", o.Codigo));
                    con.Open();
                    // The affected-row count is discarded, so a Codigo that matches no row leaves
                    // the table unchanged without any error.
                    Command.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
                finally
                { con.Close(); }
            }
        }
    }
}
