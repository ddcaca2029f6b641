/*
 * Builds and runs one database query that lists product price changes in a date range, then sorts
 * the result in memory. The single method fills the data-access object's select, join, where and
 * param members in turn, then calls listJoin to run the query and load the rows. Each optional
 * filter adds a WHERE fragment and its matching SQL parameter in the same step, so the two stay
 * paired by name. After loading, the report order chosen in the parameter is applied with LINQ.
 */
using System;
using Entity.Reports;
using System.Collections.Generic;
using System.Linq;
using DAL.Reports;
using Entity.Parameters.Reports.Estoque;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Data;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Stateless report service: every call creates its own data-access object, so calls share
    /// nothing.
    /// </summary>
    public class AlteracaoPrecoProdutoRelatorioBLL
    {
        /// <summary>
        /// Reads every filter from the parameter object and returns one row per joined product and
        /// price record. The parameter, its Data range and each nested filter object
        /// (ClasseImposto, Unidades, Classificacao and so on) are dereferenced without null checks.
        /// </summary>
        public static List<AlteracaoPrecoProdutoRelatorio> list(AlteracaoPrecoProdutoRelatorioParameter parameter)
        {
            AlteracaoPrecoProdutoRelatorioDAL db = new AlteracaoPrecoProdutoRelatorioDAL();
            // The product columns come first, followed by four columns from the joined tables:
            // sale unit, price table name, price and change date. The query reads all four from
            // the aliases set up in the joins below.
            db.select = db.tbl.ProdutoDR.allFields() + $@",
                           {SqlField.get(() => db.tbl.UnidadesDR.Unidade)},
                           {SqlField.get(() => db.tbl.TabelaPrecoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoPrecoDR.Preco)},
                           {SqlField.get(() => db.tbl.ProdutoPrecoDR.DataAlteracao)}
                           ";
            // All three joins are LEFT joins, chained from product to unit, product to price (by
            // Codigo) and price to price table. A product with no price row still produces a row,
            // and its price-side columns are null. A WHERE equality on a price or price-table
            // column later drops those null rows, as SQL compares null as unknown.
            db.join = $@"{SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.UnidadesDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Unidade_Venda__Ide, () => db.tbl.UnidadesDR.Ide, db.tbl.ProdutoDR.TABLE_ALIAS)}
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ProdutoPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Codigo, () => db.tbl.ProdutoPrecoDR.Produto__Codigo, "")}
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.TabelaPrecoDR.TABLE_ALIAS, () => db.tbl.ProdutoPrecoDR.TabelaPreco__Ide, () => db.tbl.TabelaPrecoDR.Ide, "")}
                        ";
            // The date range is always the base of the WHERE clause. When the helper returns null,
            // the clause starts as an empty string, so the later "+=" steps append to text rather
            // than to null.
            db.where = SqlFilter.betweenOnlyDate<int>(() => db.tbl.ProdutoPrecoDR.DataAlteracao) ?? "";
            // The IN and FN suffixes give the start and end parameter names that the range filter
            // refers to. The end date goes through endOfDay, so the whole last day is included.
            // For example, a range ending on the 10th keeps a change made at 18:30 on the 10th.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoPrecoDR.DataAlteracao, "IN"), SqlDbType.DateTime, parameter.Data.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.ProdutoPrecoDR.DataAlteracao, "FN"), SqlDbType.DateTime, parameter.Data.EndDate.endOfDay())
            };
            // Each flag only narrows the result when it is true, and then only to rows where the
            // column equals true (1). A false flag adds no condition, so it means "any value", not
            // "only false". The remaining boolean flags below follow the same rule.
            if (parameter.ProdutosDeBalanca)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Fracionado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Fracionado), SqlDbType.Bit, true));
            }
            if (parameter.ProdutosInativos)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Inativo), SqlDbType.Bit, true));
            }
            if (parameter.ProdutosBloqueadoVenda)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.BloqueadoParaVenda);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.BloqueadoParaVenda), SqlDbType.Bit, true));
            }
            if (parameter.ProdutosBloqueadoMovimento)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Bloqueado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Bloqueado), SqlDbType.Bit, true));
            }
            // Identifier filters apply only when the chosen Ide is not empty, so an unselected
            // lookup leaves that column unfiltered.
            if (parameter.ClasseImposto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.ClasseImposto__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, parameter.ClasseImposto.Ide));
            }
            if (parameter.Unidades.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Unidade_Venda__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Unidade_Venda__Ide), SqlDbType.UniqueIdentifier, parameter.Unidades.Ide));
            }
            if (parameter.ProdutosFabricados)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Fabricado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Fabricado), SqlDbType.Bit, true));
            }
            if (parameter.Insumo)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Insumo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Insumo), SqlDbType.Bit, true));
            }
            if (parameter.Adicionais)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Adicional);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Adicional), SqlDbType.Bit, true));
            }
            if (parameter.Kit)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.UtilizaKit);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.UtilizaKit), SqlDbType.Bit, true));
            }
            if (parameter.Combinado)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Combinado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Combinado), SqlDbType.Bit, true));
            }
            if (parameter.Desagregado)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Desagregado);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Desagregado), SqlDbType.Bit, true));
            }
            if (parameter.Ecommerce)
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.SincronizaWeb);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.SincronizaWeb), SqlDbType.Bit, true));
            }
            if (parameter.AreaImpressao.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Area_Impressao__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Area_Impressao__Ide), SqlDbType.UniqueIdentifier, parameter.AreaImpressao.Ide));
            }
            // This filter tests the joined price-table row, not the product. Only price changes
            // recorded in the chosen table remain.
            if (parameter.TabelaPreco.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.TabelaPrecoDR.Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TabelaPrecoDR.Ide), SqlDbType.UniqueIdentifier, parameter.TabelaPreco.Ide));
            }
            // Compares the price record's AlteradoPor__Ide with the selected FuncionarioAlteracao.
            if (parameter.FuncionarioAlteracao.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.AlteradoPor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.AlteradoPor__Ide), SqlDbType.UniqueIdentifier, parameter.FuncionarioAlteracao.Ide));
            }
            // The product search matches the price record's Produto__Ide, while the join uses
            // Produto__Codigo.
            if (parameter.ProdutoSearched.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoPrecoDR.Produto__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoPrecoDR.Produto__Ide), SqlDbType.UniqueIdentifier, parameter.ProdutoSearched.Ide));
            }
            // Classification levels are numeric codes, and zero means not chosen. Each level is
            // tested on its own, so setting both Classe and Grupo requires a match on both.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }
            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }
            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }
            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }
            // Unlike the numeric levels above, Marca is matched by its identifier, sent as a
            // UniqueIdentifier parameter.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }
            if (parameter.ClassificacaoMercadologica.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classificacao_Mercadologica__Ide), SqlDbType.UniqueIdentifier, parameter.ClassificacaoMercadologica.Ide));
            }
            // Runs the assembled select, join and where text with the collected parameters. All
            // filtering is finished at this point, and only the ordering below remains.
            List<AlteracaoPrecoProdutoRelatorio> list = db.listJoin();

            // Ordering is done in memory after loading, using the enum from
            // ProdutoPrecoRelatorioParameter. Referencia and Nome sort ascending, while
            // DataReajuste sorts descending, so the newest change comes first. Any other OrderBy
            // value leaves the rows in the order listJoin returned them.
            if (parameter.OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.Referencia))
                list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();

            else if (parameter.OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.Nome))
                list = list.OrderBy(i => i.Produto.getNome).ToList();

            else if (parameter.OrderBy.Equals(ProdutoPrecoRelatorioParameter.ORDEM_REL.DataReajuste))
                list = list.OrderByDescending(i => i.DataReajuste).ToList();

            // Returns the rows from listJoin, re-sorted when OrderBy is one of the three handled
            // values.
            return list;
        }
    }
}
