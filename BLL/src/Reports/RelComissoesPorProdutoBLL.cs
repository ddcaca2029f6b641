/*
 * Builds a per-product commission report for one salesperson and branch by composing a grouped SQL
 * query over movement items joined to their movements and products, then running it. Net quantity,
 * value and commission per product and grade come from signed sums, optional filters on date,
 * classification, product and item type are appended to the same where clause and parameter list,
 * and sorting happens in memory afterwards. After the query, rows for products with grades get
 * their grade objects loaded in one batch, and rows whose grade cannot be resolved are dropped
 * before ordering.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DALCore.Databases.SqlRecords;
using Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Util.Extensions;
using DAL;
using DAL.DataRecords;
using DAL.DataRecords.Reports;
using DAL.Reports;
using Entity;
using Entity.Reports;
using Util.Enumerators;
using ConstantManager;
using RelatorioComissaoEnumerators = Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.RelatorioComissaoEnumerators;

namespace BLL.Reports
{
    public class RelComissoesPorProdutoBLL
    {
        /// <summary>
        /// Gets its result by filling the select, join, where, param, groupby and orderby strings
        /// of a fresh DAL object and calling listJoinGroupBy once. Each filter placeholder added to
        /// the where clause must have a matching parameter added to db.param with the same name
        /// from SqlFilter.get. The parameter's Filial, Vendedor, Classificacao and Produto must be
        /// non-null, because their members are read without checks.
        /// </summary>
        public static List<RelComissoesPorProduto> list(RelComissaoPorProdutoParameter parameter)
        {
            var db = new RelComissoesPorProdutoDAL();

            // Each of the three sums adds the item value when the movement type is 'S' and
            // subtracts it for any other type, so the result is a net figure. For example, one
            // movement of type 'S' with quantity 5 and one of another type with quantity 2 for the
            // same product and grade give Qtde 3.
            db.select = $@"{SqlField.get(() => db.tbl.ProdutoDR.Ide)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Tipo)},
                           {SqlField.get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide)},
                           {SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Qtde) + " * - 1 END")},
                           {SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END")},
                           {SqlFunction.getSum(() => db.tbl.Comissao, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " * - 1 END")}
                          ";

            // The inner join keeps only items that have a movement. The left join to the product
            // keeps an item even when no product row matches, and the product columns are then
            // null.
            db.join = $@"{SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS)}
                         {SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide, "")}
                        ";

            // Only effective, non-reversed movements of this branch and salesperson count,
            // excluding cancelled ones. They are further limited to sale or return operations
            // and to entry/exit item types.
            db.where = $@"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND
                          {SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide)} AND 
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao , Entity.Movimento.tipoOperacaoVendaOuDevolucao())} AND
                          {SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo , Entity.Movimento_Produto.getTipoEntradaSaida())}";

            // These parameters bind the first five placeholders above. The two inForString filters
            // get no parameter here.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Registro.Status.Cancelado.toInt())
            };

            // When TipoData matches none of the three branches, no date filter is added and every
            // qualifying movement counts regardless of date.
            if (parameter.TipoData.Equals(TipoData.EMISSAO))
            {
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // Each date filter extends the end date to the end of that day, so movements
                // later on the last day are included.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.DIGITACAO))
            {
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.EFETIVACAO_ESTOQUE))
            {
                // This branch filters on the stock effectuation date stored on the movement item
                // rather than on the movement's own date.
                db.where += " AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Each classification filter is applied only when its code is non-zero, or for the
            // brand when its Ide is not empty. Set filters combine with AND, so choosing both a
            // class and a group needs products that match both.
            if (parameter.Classificacao.Classe.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Classe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Classe), System.Data.SqlDbType.Int, parameter.Classificacao.Classe.Codigo));
            }

            if (parameter.Classificacao.Subclasse.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Subclasse);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Subclasse), System.Data.SqlDbType.Int, parameter.Classificacao.Subclasse.Codigo));
            }

            if (parameter.Classificacao.Grupo.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Grupo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Grupo), System.Data.SqlDbType.Int, parameter.Classificacao.Grupo.Codigo));
            }

            if (parameter.Classificacao.Familia.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Familia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Familia), System.Data.SqlDbType.Int, parameter.Classificacao.Familia.Codigo));
            }

            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), System.Data.SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // Choosing a product also restricts to its selected grade, so Produto.SelectedGrade
            // must be set whenever Produto.Ide is not empty.
            if (parameter.Produto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Produto__Ide) + " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Produto.SelectedGrade.Ide));
            }

            // A TipoItem of zero adds no type filter, so products and services both appear.
            if (parameter.TipoItem.isNotZero())
            {
                if (parameter.TipoItem.Equals(RelatorioComissaoEnumerators.TipoItemFiltroProdutoServico.Produto.toInt()))
                {
                    db.where += " AND " + SqlFilter.inForString(() => db.tbl.ProdutoDR.Tipo, Produto.getTipoProduto());
                }
                else if (parameter.TipoItem.Equals(RelatorioComissaoEnumerators.TipoItemFiltroProdutoServico.Servico.toInt()))
                {
                    // A service is matched by the text description of the service type, bound as a
                    // VarChar parameter.
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Tipo);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Tipo), System.Data.SqlDbType.VarChar, Produto.TIPO.SERVICO.toStringDescription()));
                }
            }

            // The group by must list every non-aggregated column of the select. Adding a column
            // there without adding it here breaks the query. The grouping yields one row per
            // product and grade combination.
            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + ",\r\n                            " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide);

            // No SQL ordering is requested because the list is sorted in memory below.
            db.orderby = "";

            List<RelComissoesPorProduto> list = db.listJoinGroupBy();

            if (list.Any(i => i.Produto.isGrade()))
            {
                var listGrade = list.Where(i => i.Produto.isGrade()).ToList();

                // Distinct grade Ides are collected so that ProdutoGradeBLL.listByIde is called
                // once for all graded rows rather than once per row.
                var listProdutoGrade = ProdutoGradeBLL.listByIde(listGrade.GroupBy(i => i.Movimento_Produto__ProdutoGrade__Ide).Select(i => i.First().Movimento_Produto__ProdutoGrade__Ide).ToList());

                // A graded product sold in two grades gives two rows, and each row receives the
                // grade whose Ide matches its own ProdutoGrade__Ide.
                foreach (var pg in listProdutoGrade)
                    foreach (var item in listGrade.Where(i => i.Movimento_Produto__ProdutoGrade__Ide.Equals(pg.Ide)))
                        item.Produto.SelectedGrade = pg;

                // Graded rows whose grade was not returned by listByIde, or whose grade has an
                // empty code, are removed. They therefore contribute nothing to the report.
                list.RemoveAll(i => i.Produto.isGrade() && i.Produto.SelectedGrade.Codigo.isEmpty());
            }


            // Quantity and value are sorted descending, and code and name ascending. LINQ OrderBy
            // is stable, so ties keep their previous relative order. Any other OrderBy value
            // leaves the list in the order returned by the query, which has no ORDER BY.
            if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.QUANTIDADE.toInt()))
                list = list.OrderByDescending(i => i.Qtde).ToList();
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.VALOR.toInt()))
                list = list.OrderByDescending(i => i.Valor).ToList();
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.CODIGO.toInt()))
                list = list.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if (parameter.OrderBy.Equals(RelComissaoParameter.ORDEM.NOME.toInt()))
                list = list.OrderBy(i => i.Produto.getNome).ToList();
            // The list can be empty when no movement matches. Its totals can be negative when
            // returns outweigh sales for a product.
            return list;
        }
    }
}
