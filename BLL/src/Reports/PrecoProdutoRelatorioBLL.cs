/*
 * Builds and runs a price report of products for one price table, limited to the logged-in user's
 * branch. The single static method first assembles the select list, joins and base filter text on
 * a PrecoProdutoRelatorioDAL, along with the SQL parameters that go with them. It then appends one
 * condition and one parameter for each option set on the report parameter. After running the query
 * it attaches grade records to rows that carry a grade code when stock is requested, and sorts the
 * result in memory by the chosen order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util;
using DAL;
using Entity;
using DAL.Reports;
using DAL.DataRecords;
using Util.Extensions;
using Entity.Parameters;
using DALCore.Databases.SqlRecords;
using System.Data;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity.Parameters.Reports;
using System.Linq;
using System.Linq.Expressions;
using Util.Enumerators;

namespace BLL.Reports
{
    /// <summary>
    /// Controle de negócios da consulta de preço de produto na filial
    /// </summary>
    public class PrecoProdutoRelatorioBLL
    {
        /// <summary>
        /// Every option is read by casting the argument to ProdutoPrecoRelatorioParameter, so any
        /// other argument type throws InvalidCastException. A null argument fails with
        /// NullReferenceException when the first property is read. The result holds one row per
        /// product price row that passes all filters and has a branch stock row.
        /// </summary>
        public static List<PrecoProdutoRelatorio> list(PrecoProdutoRelatorioParameter parameter)
        {
            // All query state (select, join, where, param, tbl) lives on this one DAL instance and
            // is built up step by step. listJoin runs it only at the end, so every text fragment
            // and parameter must be added before that call.
            PrecoProdutoRelatorioDAL db = new PrecoProdutoRelatorioDAL();

            #region Configurações e gerais de banco de dados

            // Stock quantity is left out here and appended later, only when the Estoque option
            // asks for it. The grade code column is always read because the grade step below
            // depends on it.
            db.select = db.tbl.ProdutoDR.allFields () + @",
                           " + SqlField.get(() => db.tbl.UnidadesDR.Unidade) + @",
                           " + SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco) + @",
                           " + SqlField.get(() => db.tbl.Estoque_AtualDR.Produto__Codigo_Grade) + @"
                          ";

            // All three joins are INNER. A product therefore needs a price row, a sale unit and a
            // non-deleted stock row for the logged-in branch to appear at all. This holds even
            // when the Estoque option is off.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.ProdutoPrecoDR.Produto__Codigo, db.tbl.ProdutoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.UnidadesDR.TABLE_ALIAS, () => db.tbl.UnidadesDR.Ide, () => db.tbl.ProdutoDR.Unidade_Venda__Ide) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER, db.tbl.Estoque_AtualDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.Estoque_AtualDR.Produto) + @" AND (" + SqlFilter.equal<int>(() => db.tbl.Estoque_AtualDR.Filial) + @") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Estoque_AtualDR.Status) + ")";

            // Base filter: the requested price table, with deleted price rows excluded.
            db.where = SqlFilter.equal<int>(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide) + @" AND 
                          " + SqlFilter.notEqual<int>(() => db.tbl.ProdutoPrecoDR.Status);

            // The parameters are created from the same field expressions as the filter texts
            // above, so each condition keeps its value. Two share the EXCLUIDO status value: one
            // for price rows in the where text and one for stock rows in the join text. When
            // adding or removing a filter, change the condition text and its parameter together.
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).TabelaPreco.Ide),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Filial), SqlDbType.Int, Login.get.Filial.Codigo),
                                                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()) };

            #endregion

            // Each boolean option works only one way. True keeps just the products whose bit
            // column is true. False adds no condition, so products with either value appear; it
            // does not select products where the bit is false. The flags combine with AND, so
            // turning on two of them keeps only products that have both.
            if (((ProdutoPrecoRelatorioParameter)parameter).ProdutosDeBalanca)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Fracionado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Fracionado), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).ProdutosInativos)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).ProdutosBloqueadoVenda)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.BloqueadoParaVenda);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.BloqueadoParaVenda), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).ProdutosBloqueadoMovimento)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Bloqueado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Bloqueado), SqlDbType.Bit, true));
            }

            // Guid-based options (tax class, unit, print area, employee, product, brand, market
            // classification) filter only when their Ide is not empty. An empty Ide means "any".
            if (((ProdutoPrecoRelatorioParameter)parameter).ClasseImposto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.ClasseImposto__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).ClasseImposto.Ide));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Unidades.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Unidade_Venda__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Unidade_Venda__Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).Unidades.Ide));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).ProdutosFabricados)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Fabricado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Fabricado), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Insumo)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Insumo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Insumo), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Adicionais)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Adicional);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Adicional), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Kit)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.UtilizaKit);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.UtilizaKit), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Combinado)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Combinado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Combinado), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Desagregado)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Desagregado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Desagregado), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Ecommerce)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.SincronizaWeb);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SincronizaWeb), SqlDbType.Bit, true));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).AreaImpressao.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Area_Impressao__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Area_Impressao__Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).AreaImpressao.Ide));
            }

            // This filters on who last changed the price row, not the product record.
            if (((ProdutoPrecoRelatorioParameter)parameter).FuncionarioAlteracao.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal<int>(() => db.tbl.ProdutoPrecoDR.AlteradoPor__Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.AlteradoPor__Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).FuncionarioAlteracao.Ide));
            }

            // When one product is picked, the report narrows to that single product's row for the
            // price table and branch.
            if (((ProdutoPrecoRelatorioParameter)parameter).ProdutoSearched.Ide.isNotEmpty())
            {
                db.where += " AND (" + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Ide) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).ProdutoSearched.Ide));
            }

            // The quantity column is added to the select only here. The NeedEstoque flag is set on
            // the table object before listJoin runs.
            if (((ProdutoPrecoRelatorioParameter)parameter).Estoque)
            {
                db.tbl.NeedEstoque = true;
                db.select += ", " + SqlField.get(() => db.tbl.Estoque_AtualDR.Qtde);
            }

            // Rows are kept only when stock is strictly above zero, so zero and negative stock
            // drop out. Because the stock join is always present, this works even when Estoque is
            // off; the quantity is then filtered but not shown.
            if (((ProdutoPrecoRelatorioParameter)parameter).QtdePositiva)
            {
                db.where += " AND (" + SqlFilter.greater<int>(() => db.tbl.Estoque_AtualDR.Qtde) + ") ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Estoque_AtualDR.Qtde), SqlDbType.Int, 0));
            }

            // Classification levels use integer codes where zero means no filter. Several levels
            // can be set at once and combine with AND.
            if (((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, ((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Classe.Codigo));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, ((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Subclasse.Codigo));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, ((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Grupo.Codigo));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, ((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Familia.Codigo));
            }

            // Brand is matched by its Guid, unlike the integer-coded levels above.
            if (((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).Classificacao.Marca.Ide));
            }

            if (((ProdutoPrecoRelatorioParameter)parameter).ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, ((ProdutoPrecoRelatorioParameter)parameter).ClassificacaoMercadologica.Ide));
            }

            #region listar

            // The query runs only once, here. Everything after this works on the rows in memory.
            List<PrecoProdutoRelatorio> list = db.listJoin();

            // Grade lookup runs only when stock was requested and at least one row has a non-empty
            // grade code. Otherwise rows keep whatever SelectedGrade they were built with.
            if (((ProdutoPrecoRelatorioParameter)parameter).Estoque && (list.Any(i => i.ProdutoCodigoGrade.isNotEmpty())))
            {
                List<PrecoProdutoRelatorio> ClassificacaoGradeSoScannerDatecs = list.Where(i => i.ProdutoCodigoGrade.isNotEmpty()).ToList();
                // Duplicate grade codes are collapsed so that each code is sent once. For example,
                // rows with codes "A", "A" and "B" give the list ["A", "B"], and all three rows
                // are then covered by one lookup call.
                var _codigosGradeBanco = ClassificacaoGradeSoScannerDatecs
                                .GroupBy(i => i.ProdutoCodigoGrade)
                                .Select(i => i.First().ProdutoCodigoGrade)
                                .ToList();

                // A single batched call fetches all grade records for the distinct codes, instead
                // of one call per row.
                List<ProdutoGrade> codigosScannerDateCs = ProdutoGradeBLL.listByCodigosGrade(_codigosGradeBanco);

                foreach (ProdutoGrade item in codigosScannerDateCs)
                {
                    // Several report rows can share a grade code, so every row with a matching
                    // code receives the same ProdutoGrade instance. Rows whose code does not come
                    // back from the lookup keep their previous SelectedGrade.
                    var produtosAlterarGrade = ClassificacaoGradeSoScannerDatecs.Where(i => i.ProdutoCodigoGrade.Equals(item.Codigo));

                    foreach (PrecoProdutoRelatorio pp in produtosAlterarGrade)
                        pp.Produto.SelectedGrade = item;
                }
            }

            // Sorting is done in memory after the query. PADRAO orders by the branch-ordered
            // product code, and DESCRICAO orders by name. Any other OrderBy value keeps the order
            // listJoin returned. OrderBy is stable, so rows with equal keys, such as one product's
            // several grade rows, keep their relative order.
            if (((ProdutoPrecoRelatorioParameter)parameter).OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.PADRAO))   
                list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if(((ProdutoPrecoRelatorioParameter)parameter).OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.DESCRICAO))
                list = list.OrderBy(i => i.Produto.getNome).ToList();

            // The list may be empty when no product passes the joins and filters. It is never null
            // unless listJoin returns null.
            return list;

            #endregion
        }
    }
}
