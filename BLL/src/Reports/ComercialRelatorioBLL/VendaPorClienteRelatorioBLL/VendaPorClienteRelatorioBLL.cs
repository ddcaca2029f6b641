/*
 * Builds and runs one grouped SQL query that totals quantity and final value per product, product
 * grid entry and client, over the movements of one branch within a date range. A single static
 * method fills the select, join, where, parameter, group-by and order-by fragments of a DAL
 * object, with optional filters each adding a where clause and its matching parameter, and only
 * then runs the query. It then loads, in one batch call, the grid records the result rows point to
 * and attaches each to its row's product.
 */
using DAL.Reports;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorClienteParameter;
using Entity.Reports;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using static Util.Enumerators.Registro;
using Util.Extensions;

namespace BLL.Reports.ComercialRelatorioBLL.VendaPorClienteRelatorioBLL
{
    public class VendaPorClienteRelatorioBLL
    {
        /// <summary>
        /// Returns one row per distinct combination of the grouped product and client columns,
        /// already sorted by the order the parameter selects; rows with a grid Ide carry the
        /// matching grid on Produto.SelectedGrade.
        /// </summary>
        public static List<VendaPorClienteRelatorio> list(VendaPorClienteRelatorioBaseParameter parameter)
        {
            // The DAL object only collects query fragments; every fragment and parameter below
            // must be set before listJoinGroupOrderBy runs the query.
            VendaPorClienteRelatorioDAL db = new VendaPorClienteRelatorioDAL();
            // The eleven plain columns here must match the group-by list below, since any other
            // non-aggregated column would make the grouped SQL invalid. Each sum uses a CASE on
            // the movement type: rows whose type equals the SAIDA description add as they are, any
            // other type adds negated, so 10 units of SAIDA and 3 of another type total 7.
            db.select = SqlField.get(() => db.tbl.ProdutoDR.Codigo) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Tipo) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Nome) + @", 
                           " + SqlField.get(() => db.tbl.ProdutoDR.Ide) + @", 
                           " + SqlField.get(() => db.tbl.MovimentoProdutoDR.ProdutoGrade__Ide) + @", 
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @", 
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Codigo) + @",  
                           " + SqlFunction.getSum(() => db.tbl.Qtde, field: "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + @" ELSE  " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Qtde) + @" * - 1 END", insertNullValidation: true) + @",
                           " + SqlFunction.getSum(() => db.tbl.ValorTotal, field: "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + @" WHEN '" + Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription() + "' THEN " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + @" ELSE  " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final) + @" * - 1 END", insertNullValidation: true) + @"
                           ";

            // Inner joins tie each movement item to its movement, the movement's client and the
            // item's product, so items lacking any of these rows are dropped from the totals.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide);

            // Each placeholder written by SqlFilter here needs a parameter of the same name built
            // with SqlFilter.get below; the date range uses the IN suffix here and is paired with
            // IN and FN parameters for start and end.
            db.where =  SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, IN: "IN") + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.MovimentoProdutoDR.Tipo, Entity.Movimento_Produto.getTipoEntradaSaida()) + @"
                          ";
            // Efetivado is bound to true and Desefetivado to false, and the deleted status feeds
            // the notEqual clause so deleted movements are left out.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, IN: "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, IN: "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Int, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Int, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Status.EXCLUIDO.toInt())
            };

            // Each optional filter below appends " AND " plus a condition and adds its parameter;
            // an empty Ide or a zero code leaves that filter out. The supplier Ide is matched
            // against the client table's Ide.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }

            // Restricts to one operation code only when a nonzero code is given.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }

            // The four classification levels are checked on their own, so any mix of class,
            // subclass, group and family can narrow the products.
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

            // Brand is matched by its unique identifier instead of a numeric code, so emptiness
            // rather than zero turns it off.
            if (parameter.Classificacao.Marca.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ProdutoDR.Marca);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Marca), System.Data.SqlDbType.UniqueIdentifier, parameter.Classificacao.Marca.Ide));
            }

            // The mailing-group join is added only here, after the fixed joins that bring in the
            // client alias it references, and membership rows with the deleted status are
            // excluded.
            if (parameter.GrupoCliente.Codigo.isNotZero())
            {
                db.join += SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.GruposMalaDiretaDR.TABLE_ALIAS, () => db.tbl.Cli_ForDR.Ide, () => db.tbl.Cli_ForDR.GruposMalaDiretaDR.Cli_For__Ide);
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Cli_ForDR.GruposMalaDiretaDR.Grupo_Mala_Direta) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Cli_ForDR.GruposMalaDiretaDR.Status) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.GruposMalaDiretaDR.Grupo_Mala_Direta), System.Data.SqlDbType.Int, parameter.GrupoCliente.Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.GruposMalaDiretaDR.Status), System.Data.SqlDbType.Int, Status.EXCLUIDO.toInt()));
            }

            // Mirrors the plain select columns, using the table-qualified form for each.
            db.groupby = SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + @", 
                            " + SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide) + @", 
                            " + SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.ProdutoGrade__Ide) + @", 
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome) + @", 
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo);

            // Starts empty so exactly one primary sort key is appended by the branch below.
            db.orderby = string.Empty;
            // Code and name orders sort ascending on the client; any other order value sorts by
            // the latest movement date per group, which needs MAX because Data is not grouped.
            if (parameter.Ordem.Equals(VendaPorClienteRelatorioBaseParameter.ORDEM_REL_VENDA.RANKING_FORNECEDOR))
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Cli_ForDR.Codigo);
            else if (parameter.Ordem.Equals(VendaPorClienteRelatorioBaseParameter.ORDEM_REL_VENDA.RANKING_FORNECEDOR_RAZAO))
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Cli_ForDR.Nome);
            else
                db.orderby += "MAX(" + SqlField.tableAndField(() => db.tbl.MovimentoDR.Data) + ") DESC";
            // Codigo_Ordenacao is always appended as the secondary key, so rows sharing the
            // primary key come out in product ordering.
            db.orderby += ", " + SqlOrderBy.ascending(() => db.tbl.ProdutoDR.Codigo_Ordenacao);

            // Runs the assembled select, joins, filters, grouping and order with the collected
            // parameters.
            var l = db.listJoinGroupOrderBy();

            // Skips the grid lookup entirely when no row refers to a grid entry.
            if (l.Any(i => i.ProdutoGrade__Ide.isNotEmpty()))
            {
                var ll = l.Where(i => i.ProdutoGrade__Ide.isNotEmpty()).ToList();
                // GroupBy with First yields each distinct grid Ide once, so a single batch call
                // fetches every grid needed.
                var grades = BLL.ProdutoGradeBLL.listByIde(ll.GroupBy(i => i.ProdutoGrade__Ide).Select(i => i.First().ProdutoGrade__Ide).ToList());
                // Rows whose grid Ide is not found get a new empty ProdutoGrade, so SelectedGrade
                // is never null on these rows; rows without a grid Ide are left untouched.
                foreach (var relatorioItem in ll)
                    relatorioItem.Produto.SelectedGrade = grades.FirstOrDefault(i => i.Ide.Equals(relatorioItem.ProdutoGrade__Ide)) ?? new ProdutoGrade();
            }
            // The list keeps its database order, since grid attachment changes row contents but
            // not row order.
            return l;
        }
    }
}
