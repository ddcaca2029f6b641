/*
 * Builds a daily sales-by-product report for one branch. The parameter object is turned into SQL
 * pieces set on a DAL object: a projection, joins, a filter, bound parameters and a grouping.
 * `listJoinGroupBy` then runs the query, and the rows it returns are enriched and sorted in
 * memory. All those pieces must be set on `db` before `listJoinGroupBy` runs. The grade lookup
 * through `ProdutoGradeBLL.listByIde` and the ordering act only on the returned list.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Extensions;
using static Entity.Parameters.Reports.Comercial.RelVendaParameter;
using Enumerators = Util.Enumerators;

namespace BLL.Reports
{
    /// <summary>
    /// Stateless holder for the report query; its only member is static, so no instance is needed
    /// and nothing is shared between calls.
    /// </summary>
    public class RelVendasPorProdutoDiarioBLL
    {
        /// <summary>
        /// Returns one row per movement date, product and product grade, with summed quantity and
        /// final value. Movements whose `Tipo` is 'S' add positively and any other type is negated,
        /// so a sale of 5 units and a return of 2 on the same day yield a `Qtde` of 3. Only rows
        /// matching the branch, `Efetivado` true, `Desefetivado` false, `Status` not `Apagado`, the
        /// date range, the sale-or-return operation types and the item types from
        /// `getTipoEntradaSaida` are counted. An empty result skips the grade lookup and is
        /// returned as an empty list.
        /// </summary>
        public static List<RelVendasPorProdutoDiario> list(RelVendasPorProdutoDiarioParameter parameter)
        {
            //create DAL
            RelVendasPorProdutoDiarioDAL db = new RelVendasPorProdutoDiarioDAL();

            //end date
            DateTime dateEnd = parameter.ReportBase.DateRange.EndDate;
            // When `TipoData` is anything other than `SYSTEM`, the end date is passed through
            // `endOfDay` before being bound as the "FN" upper bound of the date filter. With
            // `SYSTEM`, the range's `EndDate` is bound unchanged.
            if (!parameter.TipoData.Equals(Enumerators.TipoData.SYSTEM))
                dateEnd = parameter.ReportBase.DateRange.EndDate.endOfDay();

            //projection
            db.select = $@"{SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data)} AS {SqlField.asTableAndField(() => db.tbl.MovimentoDR.Data)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Ide)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Nome)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Tipo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao)},
                           {SqlField.get(() => db.tbl.ProdutoDR.Ide)},
                           {SqlField.get(() => db.tbl.Mov_ProdutoDR.ProdutoGrade__Ide)},

                           {SqlFunction.getSum(() => db.tbl.Qtde, field: $"CASE {SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)} WHEN 'S' THEN {SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde)} ELSE {SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde)} * - 1 END")},
                           {SqlFunction.getSum(() => db.tbl.Valor, field: $"CASE {SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo)} WHEN 'S' THEN {SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final)} * - 1 END")}";

            //join
            db.join = $@" {SqlJoin.join(tipo: SqlJoin.TIPO_JOIN.LEFT, tableNameChild: db.tbl.Mov_ProdutoDR.TABLE_ALIAS, expressionParent: () => db.tbl.MovimentoDR.Ide, expressionChild: () => db.tbl.Mov_ProdutoDR.Movimento__Ide, tableNameParent: db.tbl.MovimentoDR.TABLE_ALIAS)}
                          {SqlJoin.join(tipo: SqlJoin.TIPO_JOIN.LEFT, tableNameChild: db.tbl.ProdutoDR.TABLE_ALIAS, expressionParent: () => db.tbl.Mov_ProdutoDR.Produto__Ide, expressionChild: () => db.tbl.ProdutoDR.Ide)}";

            //filter
            db.where = $@"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND
                          ({SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)}) AND
                          ({SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data)}) AND
                          ({SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Movimento.tipoOperacaoVendaOuDevolucao())}) AND
                          ({SqlFilter.inForString(() => db.tbl.Mov_ProdutoDR.Tipo, Movimento_Produto.getTipoEntradaSaida())})";

            //param
            db.param = new List<SqlParameter>() {
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), System.Data.SqlDbType.Bit, true),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), System.Data.SqlDbType.Bit, false),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), System.Data.SqlDbType.DateTime, dateEnd),
                                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Enumerators.Registro.Status.Apagado.toInt())
                                       };

            //verify operation
            if (parameter.Operacao.Codigo.isNotZero())
            {
                // Adds the operation filter only when a non-zero operation code was given; a zero
                // code leaves every operation type allowed by the base filter in the report. The
                // clause and its parameter are appended together because the clause refers to a
                // parameter name that must then be bound.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.MovimentoDR.Operacao__Codigo);
                // The parameter name comes from the same field expression used in the clause
                // above, so the two stay in step. This code runs before the grouping is set and
                // the query executes, and both of those follow later in the method. The grade
                // lookup after the query collects the distinct non-empty grade ids and fetches
                // them in a single call. It then replaces each matching row's `SelectedGrade` with
                // the full `ProdutoGrade`; rows with no grade keep theirs. Ordering then sorts by
                // `Qtde` or `Valor` descending, or by code or name ascending. Any other `Ordem`
                // value keeps the order in which `listJoinGroupBy` returned the rows.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }

            //group by
            db.groupby = $@"{SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao)},
                            {SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide)},
                            {SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.ProdutoGrade__Ide)}";

            //list
            List<RelVendasPorProdutoDiario> l = db.listJoinGroupBy();

            //get list produto grade
            if (l.Any(i => i.Produto.SelectedGrade.Ide.isNotEmpty()))
            {
                //list
                List<ProdutoGrade> lpg = BLL.ProdutoGradeBLL.listByIde(l.Select(i => i.Produto.SelectedGrade.Ide).Distinct().ToList());

                //set
                foreach (var pg in lpg)
                    foreach (var i in l.Where(i => i.Produto.SelectedGrade.Ide.Equals(pg.Ide)))
                        i.Produto.SelectedGrade = pg;
            }

            //order by
            if (parameter.Ordem.Equals(ORDEM_REL_VENDA.QTDE))
                l = l.OrderByDescending(i => i.Qtde).ToList();
            else if (parameter.Ordem.Equals(ORDEM_REL_VENDA.VALOR))
                l = l.OrderByDescending(i => i.Valor).ToList();
            else if (parameter.Ordem.Equals(ORDEM_REL_VENDA.CODIGO))
                l = l.OrderBy(i => i.Produto.getCodigo_PadraoFilialOrdenado).ToList();
            else if (parameter.Ordem.Equals(ORDEM_REL_VENDA.NOME))
                l = l.OrderBy(i => i.Produto.getNome).ToList();

            //return
            return l;
        }
    }
}
