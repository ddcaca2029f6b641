/*
 * Reads products from the Firebird testoque table and turns each row into a Produto with tax
 * class, unit, codes, cost and sale prices, and links to class, subclass, group and brand. Tax
 * classes and existing prices are fetched through the BLL layer. Any class, subclass, group or
 * brand name that BLL does not match is created and saved while the page is read, so listing also
 * writes to the target. count returns every testoque row while listAll filters, so the last pages
 * by that count can come back short or empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using BLL;
using Conversor.FacilDAL;
using FirebirdSql.Data.FirebirdClient;
using Util.Extensions;

namespace Conversor.SgbrDAL
{
    public class ProdutoSgbrDAL
    {
        public static int count()
        {
            int ret = 0;

            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    string strSql = @"SELECT COUNT(*) FROM testoque";

                    FbCommand sqlCmd = new FbCommand(strSql, con);
                    con.Open();
                    object retorno = sqlCmd.ExecuteScalar();
                    if (retorno != null)
                        ret = int.Parse(retorno.ToString());
                    else
                        ret = 0;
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

            return ret;
        }

        public static List<Entity.Produto> listAll(int initialrow, Entity.TabelaPreco custo, Entity.TabelaPreco venda, int ultimosDias = 0)
        {
            List<Entity.Produto> ret = new List<Entity.Produto>();
            // Declared outside the loop so the catch block can name the product whose row was
            // being mapped when the error occurred.
            Entity.Produto produto = new Entity.Produto();

            FbDataReader dr = null;
            using (FbConnection con = new FbConnection(ConnectionSgbrDAL.getCon()))
            {
                try
                {
                    // When ultimosDias is above zero, only products whose datahoracadastro is on
                    // or after today minus that many days are kept; for example, 7 keeps the last
                    // week's registrations. Zero or less adds no filter.
                    string sqlWhere = (ultimosDias > 0 ? " AND (datahoracadastro >= '" + DateTime.Now.AddDays(-ultimosDias).ToString("yyyy-MM-dd") + "')" : string.Empty);
                    // Rows with controle '0' or an empty produto are skipped, and initialrow is
                    // the SKIP count applied in controle order.
                    string strSql = string.Format(
                        @"SELECT FIRST 1000 SKIP {0}
                        controle,produto,referencia,codbarras,ncm,cest,unidade,grupo,fornecedor,subgrupo,marca,precocusto,precovenda,qtde,pesado,diasvalidadeproduto,csosn,ALIQUOTAICMSECF,codtributacaoipi,codtributacaopis,codtributacaocofins,percipi,perccofins,percpis from testoque

                        WHERE (controle <> '0') AND (produto <> '') {1} ORDER BY controle", initialrow, sqlWhere);

                    FbCommand sqlCmd = new FbCommand(strSql, con);

                    con.Open();
                    dr = sqlCmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        produto = new Entity.Produto();

                        produto.Codigo = dr["controle"].ToString();
                        produto.Nome = dr["produto"].ToString();

                        int csosn;

                        // A csosn that parses is mapped to a tax code by
                        // getTributacaoForConversor. An unparseable or NULL value, which arrives
                        // as an empty string, falls back to the tax class with code 1.
                        if (int.TryParse((dr["csosn"] ?? 0).ToString(), out csosn))
                            produto.ClasseImposto = BLL.ClasseImpostoBLL.getByCodigo(Entity.ClasseImpostoOperacao.getTributacaoForConversor(csosn));
                        else
                            produto.ClasseImposto = BLL.ClasseImpostoBLL.getByCodigo(1);

                        produto.Unidade.Unidade = (dr["unidade"] ?? "UNID").ToString();

                        produto.Codigo_Fabricante1 = (dr["referencia"] ?? string.Empty).ToString();

                        string codBarras = (dr["codbarras"] ?? string.Empty).ToString();
                        // Only a 13-character barcode is stored as EAN; any other length,
                        // including empty, goes to Codigo_Fabricante2.
                        if (codBarras.Length == 13)
                            produto.Codigo_EAN = codBarras;
                        else
                            produto.Codigo_Fabricante2 = codBarras;

                        // Dots are removed, so 1234.56.78 becomes 12345678.
                        produto.NCM = (dr["ncm"] ?? string.Empty).ToString().Replace(".", "").Trim();

                        // A pesado value starting with S in either case marks the product as
                        // fractional and also as exported to the scale.
                        produto.Fracionado = (dr["pesado"] ?? string.Empty).ToString().ToUpper().StartsWith("S");
                        produto.Exportar_Balanca = produto.Fracionado;

                        int diasValidade;
                        // Validade_Dias is left untouched when the value does not parse.
                        if (int.TryParse((dr["diasvalidadeproduto"] ?? 0).ToString(), out diasValidade))
                            produto.Validade_Dias = diasValidade;

                        decimal precoCusto = ProdutoFacilDAL.VerificaCampoDecimal((dr["precocusto"] ?? 0).ToString());
                        decimal precoVenda = ProdutoFacilDAL.VerificaCampoDecimal((dr["precovenda"] ?? 0).ToString());

                        // Margem is computed only with a positive cost, which keeps the division
                        // away from zero. A cost of 10 and a sale price of 15 give (15 - 10) / 10
                        // * 100 = 50. The cost price is then attached to the custo table.
                        if (precoCusto > decimal.Zero)
                        {
                            produto.Margem = ((precoVenda - precoCusto) / precoCusto) * 100;

                            // ProdutoPrecoBLL.get returns the price record for this product and
                            // table. Its table, product code and value are then overwritten with
                            // the converted data.
                            Entity.ProdutoPreco preco = ProdutoPrecoBLL.get(produto.Codigo, custo.Ide);
                            preco.TabelaPreco = custo;
                            preco.Produto__Codigo = produto.Codigo;
                            preco.Preco = precoCusto;
                            produto.Precos.Add(preco);
                        }

                        // The sale price carries produto.Margem, which keeps the entity's default
                        // when the cost was zero or negative.
                        if (precoVenda > decimal.Zero)
                        {
                            Entity.ProdutoPreco preco = ProdutoPrecoBLL.get(produto.Codigo, venda.Ide);
                            preco.TabelaPreco = venda;
                            preco.Produto__Codigo = produto.Codigo;
                            preco.Preco = precoVenda;
                            preco.Margem = produto.Margem;
                            produto.Precos.Add(preco);
                        }

                        // The grupo column maps to Classe, subgrupo to Subclasse, fornecedor to
                        // Grupo and marca to Marca, and each name passes through formatMaxLenght
                        // with 30 before lookup.
                        string classeNome = (dr["grupo"] ?? string.Empty).ToString().formatMaxLenght(30);
                        if (!string.IsNullOrEmpty(classeNome))
                        {
                            Entity.Classe classe = ClasseBLL.get(classeNome);

                            // When get returns a Codigo of 0, a new class takes nextCodigo and
                            // this name and is saved through saveTransaction before being linked.
                            if (classe.Codigo == 0)
                            {
                                classe.Codigo = BLL.ClasseBLL.nextCodigo();
                                classe.Nome = classeNome;
                                BLL.ClasseBLL.saveTransaction(classe);
                            }

                            produto.objClasse = classe;
                        }

                        string subclasseNome = (dr["subgrupo"] ?? string.Empty).ToString().formatMaxLenght(30);
                        if (!string.IsNullOrEmpty(subclasseNome))
                        {
                            Entity.Subclasse subclasse = SubclasseBLL.get(subclasseNome);

                            // Same pattern as for Classe: an unmatched subclass name gets
                            // nextCodigo and is saved before linking.
                            if (subclasse.Codigo == 0)
                            {
                                subclasse.Codigo = BLL.SubclasseBLL.nextCodigo();
                                subclasse.Nome = subclasseNome;
                                BLL.SubclasseBLL.saveTransaction(subclasse);
                            }

                            produto.objSubclasse = subclasse;
                        }

                        string grupoNome = (dr["fornecedor"] ?? string.Empty).ToString().formatMaxLenght(30);
                        if (!string.IsNullOrEmpty(grupoNome))
                        {
                            Entity.Grupo grupo = GrupoBLL.get(grupoNome);

                            // The fornecedor text is used as a group name, so it creates or links
                            // a Grupo rather than a supplier record.
                            if (grupo.Codigo == 0)
                            {
                                grupo.Codigo = BLL.GrupoBLL.nextCodigo();
                                grupo.Nome = grupoNome;
                                BLL.GrupoBLL.saveTransaction(grupo);
                            }

                            produto.objGrupo = grupo;
                        }

                        string marcaNome = (dr["marca"] ?? string.Empty).ToString().formatMaxLenght(30);
                        if (!string.IsNullOrEmpty(marcaNome))
                        {
                            Entity.Marca marca = MarcaBLL.get(marcaNome);

                            if (marca.Codigo == 0)
                            {
                                marca.Codigo = BLL.MarcaBLL.nextCodigo();
                                marca.Nome = marcaNome;
                                BLL.MarcaBLL.saveTransaction(marca);
                            }

                            produto.objMarca = marca;
                        }

                        ret.Add(produto);
                    }

                }
                catch (Exception ex)
                {
                    // Errors from the reader or from any BLL call are wrapped with the current
                    // product code, and the original exception type is lost.
                    throw new Exception("Produto " + produto.Codigo + " erro: " + Entity.Extensions.getExceptionMessage(ex));
                }
                finally
                {
                    con.Close();
                }

            }

            return ret;
        }
    }
}
