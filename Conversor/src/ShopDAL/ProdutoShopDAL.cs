/*
 * Reads the Produtos table. count gives the number of products other than code '0', and
 * countTabela counts the products with a positive value in a named column. listAll returns pages
 * of up to 1000 full Produto objects joined with Produtos_Custo. listByTabela returns pages
 * holding only Codigo, Margem and the value of the named column in SelectedPreco. Both list
 * methods accept ultimosDias, which keeps only products whose date columns fall on or after a
 * cutoff that many days back. Neither count method takes ultimosDias, so with that filter set the
 * counts can exceed what the lists return.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Conversor.ShopDAL
{
    /// <summary>
    /// Classe de acesso ao produto que estão no SQL
    /// </summary>
    /// <ide2>1.7.09</ide2>
    public class ProdutoShopDAL
    {
        #region Métodos

        /// <summary>
        /// VErifica quantos registros de produto o SQL server possui na tabela.
        /// </summary>
        /// <ide2>1.7.09</ide2>
        /// <returns></returns>
        public static int count()
        {

            int retorno = 0;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    // Codigo is text here, so the excluded product is compared with '0', matching
                    // the filter in listAll.
                    string sSQL = "SELECT COUNT(*) FROM Produtos WHERE (Codigo <> '0')";
                    cmd.CommandText = sSQL;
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
        /// Conta o total de registros existentes na tabela considerando cada tabela de preço.
        /// </summary>
        /// <ide3>29.11.2013.1</ide3>
        /// <param name="tabela"></param>
        /// <returns></returns>
        public static int countTabela(string tabela)
        {
            int retorno = 0;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    string sSQL = @"SELECT ISNULL(COUNT(Codigo), 0) AS Total
                            FROM Produtos
                            WHERE ([tabela] > 0)";
                    // The column name is wrapped in brackets with every ] doubled, so it stays a
                    // single identifier. For example, Preco]X becomes [Preco]]X], and a null
                    // tabela gives [].
                    sSQL = sSQL.Replace("[tabela]", "[" + (tabela ?? string.Empty).Replace("]", "]]") + "]");
                    cmd.CommandText = sSQL;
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
        /// Lista todos os produtos do Shop Cointrol.
        /// Pode passar a quantidade de dias para verificar as modificações
        /// </summary>
        /// <ide2>1.7.13</ide2>
        /// <param name="initialrow"></param>
        /// <param name="ultimosDias"></param>
        /// <returns></returns>
        public static List<Entity.Produto> listAll(int initialrow, int ultimosDias = 0)
        {
            List<Entity.Produto> retorno = new List<Entity.Produto>();
            // obj lives outside the loop so the catch block can name the product being read when a
            // conversion fails. Before the first row is read, it still holds this initial
            // instance.
            Entity.Produto obj = new Entity.Produto();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    // With ultimosDias > 0, a product is kept if any of four date columns is on or
                    // after the cutoff. The cutoff is written as yyyy-MM-dd, so it means the start
                    // of that day. ultimosDias = 7 keeps changes from the day seven days back
                    // onward. With 0 or a negative value, no date filter applies.
                    var filtroAdicional = ultimosDias > 0 ?
                                                  @" AND(Produtos.Data_WEB >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") +
                                                  @"'
										OR Produtos.Data_Cadastro >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") +
                                                  @"'
										OR Produtos.Data_Alteracao_Preco >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") +
                                                  @"'
										OR Produtos.Data_Alteracao >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + "') "
                        : string.Empty;

                    // With SELECT * over the join, reader by name resolves Codigo to the first
                    // such column, which is Produtos'. That value stays set when no Produtos_Custo
                    // row matches, and Lucro_Perc then reads as DBNull.
                    string sSQL = @"SELECT * FROM Produtos LEFT JOIN
                        Produtos_Custo ON Produtos.Codigo = Produtos_Custo.Codigo
                        WHERE (Produtos.Codigo <> '0') " + filtroAdicional + " ORDER BY Produtos.Codigo" +
                        "\nOFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    // Paging follows Produtos.Codigo order. With 2500 matching products,
                    // initialrow 0, 1000 and 2000 return 1000, 1000 and 500 rows.
                    SqlCommand cmd = new SqlCommand(sSQL, con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        obj = new Entity.Produto();

                        obj.Codigo = reader["Codigo"].ToString();
                        obj.Nome = reader["Nome"].ToString();
                        obj.Tipo = reader["Tipo"].ToString();
                        // Each of these Parse calls throws on a NULL column, since DBNull turns
                        // into an empty string. Codigo is already set by then, so the catch below
                        // reports this product's code.
                        obj.objClasse.Codigo = int.Parse(reader["Classe"].ToString());
                        obj.objSubclasse.Codigo = int.Parse(reader["SubClasse"].ToString());
                        obj.objGrupo.Codigo = int.Parse(reader["Grupo"].ToString());
                        obj.objFamilia.Codigo = int.Parse(reader["Familia"].ToString());
                        obj.ClasseImposto.Codigo = int.Parse(reader["Classe_Imposto"].ToString());
                        obj.Unidade.Unidade = reader["Unidade_Venda"].ToString();
                        obj.NCM = reader["NFe_NCM"].ToString();
                        obj.Controlar_Estoque = bool.Parse(reader["Estoque"].ToString());
                        obj.Fracionado = bool.Parse(reader["Fracionado"].ToString());
                        obj.Inativo = bool.Parse(reader["Inativo"].ToString());
                        obj.Complemento = bool.Parse(reader["Permite_Complemento"].ToString());
                        obj.Obs = reader["Obs"].ToString();
                        obj.Codigo_Fabricante1 = reader["Codigo_Fornecedor1"].ToString();
                        obj.Codigo_Fabricante2 = reader["Codigo_Fornecedor2"].ToString();
                        obj.Codigo_EAN = reader["EAN"].ToString();
                        obj.Comissao_Sobrepoe = bool.Parse(reader["Comissao_Sobrepoe"].ToString());
                        obj.Comissao_Perc = decimal.Parse(reader["Comissao_Perc"].ToString());
                        obj.Comissao_Valor = decimal.Parse(reader["Comissao_Valor"].ToString());
                        var temp = reader["Lucro_Perc"];
                        // Lucro_Perc comes from Produtos_Custo. When the join finds no row it is
                        // DBNull, whose text is empty, so Margem keeps its default.
                        if (temp != null)
                        {
                            if (temp.ToString().Length > 0)
                                obj.Margem = decimal.Parse(temp.ToString());
                        }

                        retorno.Add(obj);
                    }
                }
                catch (Exception ex)
                {
                    // The new exception carries the product code and the text from
                    // getExceptionMessage, in place of the original exception type.
                    throw new Exception("Produto " + obj.Codigo + " erro: " + ex.getExceptionMessage());
                }
                finally
                {
                    con.Close();
                }
            }

            return retorno;
        }



        /// <summary>
        /// Listar os produtos do shop por tabela de preço
        /// </summary>
        /// <ide3>29.11.2013.1</ide3>
        /// <param name="initialrow"></param>
        /// <param name="tabela"></param>
        /// <param name="ultimosDias"></param>
        /// <returns></returns>
        public static List<Entity.Produto> listByTabela(int initialrow, string tabela, int ultimosDias = 0)
        {
            List<Entity.Produto> retorno = new List<Entity.Produto>();
            Entity.Produto obj = new Entity.Produto();
            SqlDataReader reader = null;
            using (var con = new SqlConnection(ConnectionShopDAL.getCon()))
            {
                try
                {
                    // As in listAll, this filter has Data_Alteracao_Preco, so a change to the
                    // price date alone includes a product.
                    var filtroAdicional = ultimosDias > 0 ?
                                                @" AND(Produtos.Data_WEB >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") +
                                                @"'
										OR Produtos.Data_Cadastro >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") +
                                                @"'
										OR Produtos.Data_Alteracao_Preco >= @DataAlteracaoPreco
										OR Produtos.Data_Alteracao >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + "') "
                      : string.Empty;

                    // This uses the same bracket escaping as countTabela. The bracketed name
                    // serves both in the select list and in the filter, so only products with a
                    // positive value in that column are listed.
                    var coluna = "[" + (tabela ?? string.Empty).Replace("]", "]]") + "]";
                    string sSQL = @"SELECT Produtos.Codigo, Produtos_Custo.Lucro_Perc, " + coluna +
                        " \r\n                        FROM Produtos LEFT JOIN\r\n                        Produtos_Custo ON Produtos.Codigo = Produtos_Custo.Codigo" +
                        "\r\n\t\t\t\t\t\tWHERE (Produtos." + coluna + " > 0) " + filtroAdicional + " ORDER BY Produtos.Codigo" +
                        "\nOFFSET @InitialRow ROWS FETCH NEXT 1000 ROWS ONLY";
                    SqlCommand cmd = new SqlCommand(sSQL, con);
                    cmd.Parameters.AddWithValue("@InitialRow", initialrow);
                    // The parameter is added even when ultimosDias is 0. It then goes unused,
                    // because the empty filtroAdicional does not reference it.
                    cmd.Parameters.AddWithValue("@DataAlteracaoPreco", DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd"));
                    con.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (reader.Read())
                    {
                        obj = new Entity.Produto();
                        obj.Codigo = reader["Codigo"].ToString();
                        var temp = reader["Lucro_Perc"];
                        if (temp != null)
                        {
                            if (temp.ToString().Length > 0)
                                obj.Margem = decimal.Parse(temp.ToString());
                        }
                        // The result column carries the unbracketed name, so the reader is indexed
                        // with tabela itself. A NULL value leaves SelectedPreco at its default.
                        var precoTabela = reader[tabela];
                        if (precoTabela != null)
                        {
                            if (precoTabela.ToString().Length > 0)
                                obj.SelectedPreco = decimal.Parse(precoTabela.ToString());
                        }

                        retorno.Add(obj);
                    }
                }
                catch (Exception ex)
                {
                    // As in listAll, the message names the product whose Codigo was read last.
                    throw new Exception("Produto " + obj.Codigo + " erro: " + ex.getExceptionMessage());
                }
                finally
                {
                    con.Close();
                }
            }

            return retorno;
        }

        #endregion
    }
}
