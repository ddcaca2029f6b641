/*
 * Reads products from the source MySQL database and turns each sub-item row into a Produto ready
 * for import. count and countTabela give totals for paging. listAll builds one page: it filters
 * the joined product tables by the logged-in branch, an optional recent-change window and the
 * inactive flag, then maps each row. While mapping, it looks up classification, brand, tax class,
 * CEST and existing price records through the BLL classes. The VerificaCampo helpers turn empty
 * text, which a null column gives through ToString, into 0 or false before parsing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using Conversor;
using Entity;
using Util.Extensions;
using Util;
using BLL;

namespace Conversor.FacilDAL
{
    class ProdutoFacilDAL
    {
        /// <summary>
        /// With incluirInativos false, only rows with subInativo = 0 are counted, matching the
        /// filter that listAll applies when importInativos is false.
        /// </summary>
        static public int count(bool incluirInativos = true)
        {
            int retorno = 0;

            using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    string sql = @"SELECT COUNT(*) FROM Sub_Itens";
                    if (!incluirInativos)
                        sql += " WHERE subInativo = 0";

                    MySqlCommand objSQL = new MySqlCommand(sql, objConn);

                    objConn.Open();
                    Object obj = objSQL.ExecuteScalar();
                    if (obj != null)
                        retorno = int.Parse(obj.ToString());
                    else
                        retorno = 0;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    objConn.Close();
                }
            }
            return retorno;
        }
        /// <summary>
        /// Counts joined product rows for which the given expression is above zero. tabela is
        /// pasted into the SQL text as is, so it must name a column or expression valid over these
        /// joins; for example, estPreco_Custo gives WHERE (estPreco_Custo &gt; 0). The left join to
        /// estoque yields one row per stock record, so the total counts those rows rather than
        /// distinct products.
        /// </summary>
        static public int countTabela(string tabela)
        {
            int retorno = 0;

            using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    string sql = @"SELECT
                                COUNT(*)
                                FROM
                                produtos
                                LEFT JOIN `sub_itens` ON `sub_itens`.`Cod_Produto`=`produtos`.`Cod_Produto`
                                LEFT JOIN `classificacao_mercadologica` ON `classificacao_mercadologica`.`Cod_Classif_Mercad`=`sub_itens`.`Cod_Classif_Mercad`
                                LEFT JOIN `categoria1` ON `categoria1`.`Cod_Categ1` = `classificacao_mercadologica`.`Cod_Categ1`
                                LEFT JOIN `categoria2` ON `categoria2`.`Cod_Categ2` = `classificacao_mercadologica`.`Cod_Categ2`
                                LEFT JOIN `categoria3` ON `categoria3`.`Cod_Categ3` = `classificacao_mercadologica`.`Cod_Categ3`
                                LEFT JOIN `categoria4` ON `categoria4`.`Cod_Categ4` = `classificacao_mercadologica`.`Cod_Categ4`
                                LEFT JOIN `unidades` ON `unidades`.`Cod_Unidade` = `sub_itens`.`Cod_Unidade`
                                LEFT JOIN `situacao_tributaria`ON `situacao_tributaria`.`Cod_Situacao_Tributaria` = `produtos`.`Cod_Situacao_Tributaria`
                                LEFT JOIN `estoque` ON `estoque`.`Cod_Sub_Item` = `sub_itens`.`Cod_Sub_Item`
                                WHERE ([tabela] > 0)";

                    sql = sql.Replace("[tabela]", tabela);

                    MySqlCommand objSQL = new MySqlCommand(sql, objConn);

                    objConn.Open();
                    Object obj = objSQL.ExecuteScalar();
                    if (obj != null)
                        retorno = int.Parse(obj.ToString());
                    else
                        retorno = 0;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    objConn.Close();
                }
            }
            return retorno;
        }
        static public int VerificaCampoCodigo(string campo)
        {
            // Empty text gives 0. Any other text must parse as an integer or int.Parse throws, so
            // "12" gives 12 while "1.5" fails.
            return campo == string.Empty ? 0 : int.Parse(campo);
        }
        static public decimal VerificaCampoDecimal(string campo)
        {
            // Empty text gives 0. Otherwise the text is parsed by decimal.Parse under the current
            // culture, the same culture that ToString used when the column was read.
            return campo == string.Empty ? 0 : decimal.Parse(campo);
        }
        static public bool VerificaCampoBool(string campo)
        {
            // Any non-empty text counts as true, including "0" and "False"; only empty text gives
            // false.
            return campo == string.Empty ? false : true;
        }
        /// <summary>
        /// Returns one page of sub-items for the current branch, ordered by Cod_Sub_Item, with
        /// finalrow taken as the LIMIT page size. tabela picks which stock price becomes
        /// SelectedPreco, and custo and venda are the price tables that the cost and sale prices
        /// are attached to. ultimosDias above zero keeps only recently changed items, and
        /// importInativos false drops inactive ones.
        /// </summary>
        static public List<Produto> listAll(int initialrow, int finalrow, string tabela, TabelaPreco custo, TabelaPreco venda, int ultimosDias = 0, bool importInativos = true)
        {
            List<Produto> lista = new List<Produto>();
            // Declared outside the loop so the catch block can name the product being mapped when
            // a failure happens.
            Produto produto = new Produto();
            MySqlDataReader dr = null;

            using (MySqlConnection objConn = new MySqlConnection(ConnectionFacilDAL.getCon()))
            {
                try
                {
                    // With ultimosDias 30, a row passes when its register, readjustment or change
                    // date is on or after the date 30 days before now, written as yyyy-MM-dd. A
                    // value of 0 or less adds no condition.
                    string sqlDtUltimosDias = ultimosDias <= 0 ? string.Empty : " AND(`sub_itens`.`subDt_Cadastro` >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"'
                            OR `sub_itens`.`subDt_Reajuste` >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + @"'
                            OR `sub_itens`.`subDt_Alteracao` >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + "') ";

                    string whereInativos = !importInativos ? " AND subInativo = 0 " : string.Empty;

                    // The WHERE on lojas.Cod_Loja makes the estoque and lojas left joins act as a
                    // filter: only sub-items with a stock row for the logged-in branch are
                    // returned. The inner join on sub_itens drops products that have no sub-items.
                    // Placeholder {1} takes the date window and {2} the inactive filter, and each
                    // is empty when unused.
                    string sql = string.Format(@"SELECT * ,`sub_itens`.*,`marcas`.`marDescricao`, comp1.`comDescricao` comple1, comp2.`comDescricao` comple2,`localizacoes`.`locDescricao`
                                        FROM
                                            produtos 
                                            JOIN `sub_itens` ON `sub_itens`.`Cod_Produto`=`produtos`.`Cod_Produto`
                                            LEFT JOIN `classificacao_mercadologica` ON `classificacao_mercadologica`.`Cod_Classif_Mercad`=`sub_itens`.`Cod_Classif_Mercad`
                                            LEFT JOIN `categoria1` ON `categoria1`.`Cod_Categ1` = `classificacao_mercadologica`.`Cod_Categ1`
                                            LEFT JOIN `categoria2` ON `categoria2`.`Cod_Categ2` = `classificacao_mercadologica`.`Cod_Categ2`
                                            LEFT JOIN `categoria3` ON `categoria3`.`Cod_Categ3` = `classificacao_mercadologica`.`Cod_Categ3`
                                            LEFT JOIN `categoria4` ON `categoria4`.`Cod_Categ4` = `classificacao_mercadologica`.`Cod_Categ4`
                                            LEFT JOIN `unidades` ON `unidades`.`Cod_Unidade` = `sub_itens`.`Cod_Unidade`
                                            LEFT JOIN `situacao_tributaria`ON `situacao_tributaria`.`Cod_Situacao_Tributaria` = `produtos`.`Cod_Situacao_Tributaria`
                                            LEFT JOIN `estoque` ON `estoque`.`Cod_Sub_Item` = `sub_itens`.`Cod_Sub_Item`
                                            LEFT JOIN `lojas` ON `lojas`.`Cod_Loja` = `estoque`.`Cod_Loja`
                                            LEFT JOIN `marcas` ON `marcas`.`Cod_Marca` = `produtos`.`Cod_Marca`
                                            LEFT JOIN `localizacoes` ON `localizacoes`.`Cod_Localizacao` = `sub_itens`.`Cod_Localizacao`
                                            LEFT JOIN `complementos` comp1 ON comp1.`Cod_Complemento` = `sub_itens`.`Cod_Complem1`
                                            LEFT JOIN `complementos` comp2 ON comp2.`Cod_Complemento` = `sub_itens`.`Cod_Complem2`
                                            WHERE `lojas`.`Cod_Loja` = {0}                        
                                            {1} {2}
                                            ORDER BY  sub_itens.Cod_Sub_Item
                                            LIMIT @InitialRow, @EndRow", Login.get.Filial.Codigo, sqlDtUltimosDias, whereInativos);

                    MySqlCommand objSQL = new MySqlCommand(sql, objConn);

                    objSQL.Parameters.AddWithValue("@InitialRow", initialrow);
                    objSQL.Parameters.AddWithValue("@EndRow", finalrow);

                    // The command may run for up to 600 seconds before the provider times it out.
                    objSQL.CommandTimeout = 600;

                    objConn.Open();
                    dr = objSQL.ExecuteReader();
                    while (dr.Read())
                    {
                        produto = new Produto();

                        string codigoEAN = dr["subCod_EAN"].ToString();
                        // Any subBalanca value other than 0 marks a scale item, and the value 2
                        // also sets Venda_Por_Preco further down.
                        bool venda_balanca = !dr.GetByte("subBalanca").ToString().Equals("0");

						// For scale items, leading zeros are trimmed from the reference, so
						// "000123" becomes "123"; other items keep the reference as stored.
						string referencia = venda_balanca ? dr["subReferencia"].ToString().TrimStart(new char[] { '0' }) : dr["subReferencia"].ToString();

						produto.Codigo = dr["Cod_Sub_Item"].ToString();

                        // A 13-character barcode goes to Codigo_EAN and any other length goes to
                        // Codigo_Fabricante2. In both cases, a value whose toLong result is 0 is
                        // stored as empty text.
                        if (codigoEAN.Length == 13)
                            produto.Codigo_EAN = !codigoEAN.toLong().Equals(0) ? codigoEAN.formatMaxLenght(18) : string.Empty;
                        else
                            produto.Codigo_Fabricante2 = !codigoEAN.toLong().Equals(0) ? codigoEAN.formatMaxLenght(18) : string.Empty;

                        produto.Codigo_Fabricante1 = referencia.formatMaxLenght(18);
                        produto.Nome = nomeProduto(dr).formatMaxLenght(100);
                        // Missing categories read as empty text and become code 0, and the four
                        // codes together select the mercadological classification.
                        produto.objClasse.Codigo = VerificaCampoCodigo(dr["Cod_Categ1"].ToString());
                        produto.objSubclasse.Codigo = VerificaCampoCodigo(dr["Cod_Categ2"].ToString());
                        produto.objGrupo.Codigo = VerificaCampoCodigo(dr["Cod_Categ3"].ToString());
                        produto.objFamilia.Codigo = VerificaCampoCodigo(dr["Cod_Categ4"].ToString());
                        Classificacao_Mercadologica classificacao_Mercadologica = Classificacao_MercadologicaBLL.get(produto.objClasse.Codigo, produto.objSubclasse.Codigo, produto.objGrupo.Codigo, produto.objFamilia.Codigo);
                        produto.Classificacao_Mercadologica = classificacao_Mercadologica;
                        Marca marca = MarcaBLL.get(VerificaCampoCodigo(dr["Cod_Marca"].ToString()));
                        produto.Marca = marca.Ide;
                        produto.ClasseImposto = ClasseImpostoBLL.getByCodigo(VerificaCampoCodigo(dr["Cod_Situacao_Tributaria"].ToString()));
                        produto.Unidade.Unidade = dr["uniSigla"].ToString();
                        produto.Venda_Por_Preco = dr.GetByte("subBalanca").ToString().Equals("2");
                        produto.Exportar_Balanca = venda_balanca;
                        // Short NCM codes are padded with leading zeros to eight digits, so "1905"
                        // becomes "00001905", and that padded value is used for the CEST lookup.
                        produto.NCM = dr["subNCM"].ToString().PadLeft(8, '0').formatMaxLenght(10);
                        produto.CEST = CESTBLL.getByNCM(produto.NCM).Ide;
                        // Convert.ToBoolean on text accepts only True or False, ignoring case, so
                        // these columns must come back from the reader as booleans. Any other text
                        // throws and ends the page through the catch below.
                        produto.Insumo = Convert.ToBoolean(dr["subInsumo"].ToString());
                        produto.Fabricado = Convert.ToBoolean(dr["subFabricado"].ToString());
                        // Scale items are always treated as fractional, as are items whose unit is
                        // marked fractionable. Fractional items get three quantity decimals.
                        produto.Fracionado = (produto.Exportar_Balanca || Convert.ToBoolean(dr["uniFracionavel"].ToString()));
                        if (produto.Fracionado)
                            produto.Qtde_Decimal = 3;
                        produto.Inativo = Convert.ToBoolean(dr["subInativo"].ToString());
                        produto.Comissao_Perc = VerificaCampoDecimal(dr["subPorcentagem_Comissao"].ToString());
						// The location description from localizacoes takes priority; when the join
						// finds none, the free text stored on the sub-item is used instead.
						if (dr["locDescricao"].ToString() != string.Empty)
							produto.Localizacao = dr["locDescricao"].ToString().formatMaxLenght(14);
						else
							produto.Localizacao = dr["subLocalizacao"].ToString().formatMaxLenght(14);

						// A tabela starting with Custo selects the cost price, and one starting
						// with Preco selects the sale price; any other value leaves SelectedPreco
						// unset.
						if (tabela.StartsWith("Custo"))
                            produto.SelectedPreco = VerificaCampoDecimal(dr["estPreco_Custo"].ToString());
                        else if (tabela.StartsWith("Preco"))
                            produto.SelectedPreco = VerificaCampoDecimal(dr["estPreco_Venda"].ToString());

                        decimal precoCusto = VerificaCampoDecimal(dr["estPreco_Custo"].ToString());
                        decimal precoVenda = VerificaCampoDecimal(dr["estPreco_Venda"].ToString());
                        // The margin is computed only when cost is positive, which also avoids
                        // dividing by zero: cost 8 and sale 10 give (10 - 8) / 8 * 100 = 25. An
                        // existing price record is then fetched for this product and the cost
                        // table and overwritten with the cost.
                        if (precoCusto > 0)
                        {
                            produto.Margem = ((precoVenda - precoCusto) / precoCusto) * 100;
                            var produtoPreco = ProdutoPrecoBLL.get(produto.Codigo, custo.Ide);
                            produtoPreco.TabelaPreco = custo;
                            produtoPreco.Produto__Codigo = produto.Codigo;
                            produtoPreco.Preco = precoCusto;
                            produto.Precos.Add(produtoPreco);
                        }
                        // The sale price record carries the margin computed above; when cost is
                        // not positive, that margin keeps whatever value Produto holds by default.
                        if (precoVenda > 0)
                        {
                            var produtoPreco = ProdutoPrecoBLL.get(produto.Codigo, venda.Ide);
                            produtoPreco.TabelaPreco = venda;
                            produtoPreco.Produto__Codigo = produto.Codigo;
                            produtoPreco.Preco = precoVenda;
                            produtoPreco.Margem = produto.Margem;
                            produto.Precos.Add(produtoPreco);
                        }

                        lista.Add(produto);
                    }
                }
                catch (Exception e)
                {
                    // Any failure while reading is rethrown as a plain Exception whose message
                    // names the code of the product being mapped and the text from
                    // getExceptionMessage.
                    throw new Exception("Produto " + produto.Codigo + " erro: " + e.getExceptionMessage());
                }
                finally
                {
                    objConn.Close();
                }
            }
            return lista;
        }
        /// <summary>
        /// Joins description, brand and both complements with single spaces and trims only the end,
        /// so empty middle parts leave double spaces. For example, ARROZ, an empty brand, 5KG and
        /// an empty second complement give "ARROZ  5KG".
        /// </summary>
        static string nomeProduto(MySqlDataReader dr)
        {
            return (dr["prdDescricao"].ToString() + " " + dr["marDescricao"].ToString() + " " + dr["comple1"].ToString() + " " + dr["comple2"].ToString()).TrimEnd();   
        }
    }
}
