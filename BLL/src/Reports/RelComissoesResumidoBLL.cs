/*
 * Builds and runs a per-salesperson commission summary by assembling the select, join, where,
 * group by and order by SQL text on one RelComissaoResumidoDAL instance. Each clause that needs a
 * placeholder gets a matching SqlParameter in db.param. Optional filters and the sort order are
 * then chosen from the parameter object, and listJoinGroupOrderBy executes the query. Each
 * placeholder name comes from SqlFilter.get for the same field and suffix, so a filter and its
 * parameter must stay in step.
 */
using DAL.Reports;
using System.Collections.Generic;
using Entity.Reports;
using Entity.Parameters.Reports.Comercial;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases.SqlRecords;
using System;
using Util.Extensions;
using Util.Enumerators;
using Entity;
using static Entity.Movimento_Produto;
using static Entity.Parameters.Reports.Comercial.RelComissaoParameter;
using System.Linq.Expressions;

namespace BLL.Reports
{
    public  class RelComissoesResumidoBLL
    {
        /// <summary>
        /// Returns one row per salesperson code and name, with signed totals of line value and
        /// commission, limited by branch, date range and the optional salesperson and product
        /// filters.
        /// </summary>
        public static List<RelComissaoResumido> list(RelComissaoResumidoParameter parameter)
        {
            RelComissaoResumidoDAL db = new RelComissaoResumidoDAL();

            // Each sum signs the line amount through a CASE on the movement Tipo: 'S' adds it as
            // is, and every other Tipo adds it times -1. For example, a 100 line with Tipo 'S' and
            // a 30 line with any other Tipo total 70.
            db.select = SqlField.get(() => db.tbl.FuncionarioDR.Codigo) + @",
                           " + SqlField.get(() => db.tbl.FuncionarioDR.Nome) + @",
                           " + SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Valor_Final) + " * - 1 END", true) + @",
                           " + SqlFunction.getSum(() => db.tbl.Comissao, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " ELSE " + SqlField.tableAndField(() => db.tbl.Movimento_ProdutoDR.Comissao) + " * - 1 END", true) + @"
                          ";

            // The inner joins link each product line to its movement through Movimento__Ide and to
            // the employee through Vendedor__Ide. Product lines with no matching employee drop out
            // of the totals.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS) + @"
                         " +  SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Vendedor__Ide, () => db.tbl.FuncionarioDR.Ide) + @"
                        ";

            // This base condition must be set before the optional filters, because each of those
            // is appended with a leading " AND ". Its equal and notEqual placeholders are bound
            // just below.
            db.where = SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao()) + @" AND
                          " + SqlFilter.inForString(() => db.tbl.Movimento_ProdutoDR.Tipo, getTipoEntradaSaida()) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @"
                         ";

            List<SqlParameter> p = db.param;
            List<SqlParameter> pList = new List<SqlParameter>();
            // The bound values keep only movements that are Efetivado and not Desefetivado, whose
            // status is not Cancelado, and whose branch is the report's branch.
            pList.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true));
            pList.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false));
            pList.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            pList.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Cancelado.toInt()));
            p.AddRange(pList);


            // Each date option extends the end date to end of day, so rows later on the last day
            // are included.
            if (parameter.TipoData.Equals(TipoData.EMISSAO))
            {
                // EMISSAO and SAIDA build the same filter on the movement Data. The "IN" and "FN"
                // suffixes keep the two bound parameter names apart, so the same suffix must be
                // used in between and in get. Any other TipoData adds no date filter at all.
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, IN: "IN", FN: "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, IN: "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.SAIDA))
            {
                db.where += " AND " + SqlFilter.between(() => db.tbl.MovimentoDR.Data, IN: "IN", FN: "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, IN: "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(TipoData.SAIDA_DO_ESTOQUE))
            {
                // This option filters on the product line's stock effectivation date instead of
                // the movement date.
                db.where += " AND " + SqlFilter.between(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, IN: "IN", FN: "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, IN: "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Efetivado_Estoque_Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // A salesperson code of zero means all salespeople.
            if (parameter.Vendedor.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Vendedor__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Vendedor__Codigo), SqlDbType.Int, parameter.Vendedor.Codigo));
            }
            
            if (parameter.Produto.Ide.isNotEmpty())
            {
                // When a product is chosen, both its Ide and its SelectedGrade Ide are matched, so
                // SelectedGrade must be set whenever Produto.Ide is set.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.Produto__Ide) + " AND " + SqlFilter.equal(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Produto__Ide), SqlDbType.UniqueIdentifier, parameter.Produto.Ide));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide), SqlDbType.UniqueIdentifier, parameter.Produto.SelectedGrade.Ide));
            }

            // The grouping lists the two non-aggregated select columns, so each salesperson
            // becomes one summed row.
            db.groupby = SqlField.tableAndField(() => db.tbl.FuncionarioDR.Codigo) + @",
                            " + SqlField.tableAndField(() => db.tbl.FuncionarioDR.Nome) + @"
                           ";


            // The order clause starts empty, so an OrderBy value that matches none of the three
            // options leaves the query unsorted.
            db.orderby = string.Empty;

            if (parameter.OrderBy.Equals(ORDEM.VALOR_DECRESCENTE.toInt()))
            {
                // This sorts on the summed Valor column, which puts the largest signed totals
                // first.
                db.orderby += SqlOrderBy.descendingOnlyField(() => db.tbl.Valor);
            }
            else if (parameter.OrderBy.Equals(ORDEM.CODIGO_CRESCENTE.toInt()))
            {
                db.orderby += SqlOrderBy.ascendingOnlyField(() => db.tbl.FuncionarioDR.Codigo);
            }
            else if (parameter.OrderBy.Equals(ORDEM.NOME_CRESCENTE.toInt()))
            {
                db.orderby += SqlOrderBy.ascendingOnlyField(() => db.tbl.FuncionarioDR.Nome);
            }

            return db.listJoinGroupOrderBy();
        }
    }
}
