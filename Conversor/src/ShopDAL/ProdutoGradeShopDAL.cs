using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Util.Exceptions;

namespace Conversor.ShopDAL
{
    /// <summary>
    /// Classe de acesso ao código da grade dos produtos que estão no SQL
    /// muito importante saber que a leitura desta tabela tem que ser feita ligando aos codigos_de_barra porque os codigos 
    /// de grade com codigo interno zerado, não pode aparecer porque são codigos que foram escluidos. Eles não são deletados da tabela
    /// mas o codigo interno do produto aparece zerado e o dígito verificador também.
    /// </summary>
    /// <ide2>1.7.09</ide2>
    public class ProdutoGradeShopDAL
    {
        /// <summary>
        /// VErifica quantos registros de produto o SQL server possui na tabela.
        /// </summary>
        /// <ide3>09.4.2013.1</ide3>
        /// <returns></returns>
        public static int count(string codigo)
        {
            // Stays 0 if the scalar comes back null.
            int retorno = 0;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // Counts the grid codes of one product. A row whose Codigo equals the
                    // product's own code, or whose Codigo is empty, is not a grid entry. The same
                    // filter appears in listAll.
                    cmd.CommandText = "SELECT COUNT(*) FROM Codigos_da_Grade WHERE (Codigo_Original = @Codigo_Original) " +
                        "AND (Codigo <> @Codigo_Original) AND (Codigo <> '')";
                    // A null code is sent as DBNull. An equality test against NULL matches no row,
                    // so the count is then 0.
                    cmd.Parameters.AddWithValue("@Codigo_Original", (object)codigo ?? DBNull.Value);
                    cmd.Connection = con;

                    con.Open();
                    var ret = cmd.ExecuteScalar();
                    if (ret != null)
                        retorno = int.Parse(ret.ToString());
                    else
                        retorno = 0;
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }

            }
            return retorno;
        }

        /// <summary>
        /// Lista os codigos de barra da grade dos produtos do Shop
        /// </summary>
        /// <ide3>09.4.2013.1</ide3>
        /// <returns></returns>
        public static List<Entity.ProdutoGrade> listAll(int initialrow, string codigo)
        {
            // An offset past the end, or a product with no grid, gives an empty list.
            List<Entity.ProdutoGrade> retorno = new List<Entity.ProdutoGrade>();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    // ORDER BY Codigo keeps the pages of one product's grid stable.
                    string sSQL = @"SELECT * FROM Codigos_da_Grade
                        WHERE (Codigo_Original = @Codigo_Original) AND (Codigo <> @Codigo_Original) AND (Codigo <> '')
                        ORDER BY Codigo
                        OFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    SqlCommand cmd = new SqlCommand(sSQL, con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    // Unlike count(), a null code is not mapped to DBNull here.
                    cmd.Parameters.AddWithValue("@Codigo_Original", codigo);

                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        ProdutoGrade obj = new ProdutoGrade();

                        // Every call creates new Ide values, so reading the same rows twice gives
                        // records with different Ides.
                        obj.Ide = Guid.NewGuid();
                        obj.Produto__Codigo = reader["Codigo_Original"].ToString();
                        obj.Tamanho__Codigo = int.Parse(reader["Tamanho"].ToString());
                        // The size and colour codes must be set before genCodigo, which builds the
                        // record's code from them.
                        obj.Cor__Codigo = int.Parse(reader["Cor"].ToString());

                        obj.genCodigo();
                        retorno.Add(obj);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    con.Close();
                }
            }
            return retorno;
        }
    }
}
