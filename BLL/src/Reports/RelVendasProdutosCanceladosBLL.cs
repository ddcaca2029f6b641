/*
 * Lists cancelled product lines from sale movements for a report. A single query is built on a
 * report DAL by setting its select, join, where, param and orderby text in turn, with optional
 * filters added from the parameter object. The rows are then read, and the grade objects for any
 * rows that carry a grade id are loaded in one extra call and attached to those rows.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlJoin;
using static DALCore.Databases.SqlRecords.SqlOrderBy;
using DALReports = DAL.Reports;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Report business logic for cancelled products in sales, with a single static entry point.
    /// </summary>
    public class RelVendasProdutosCanceladosBLL
    {

        /// <summary>
        /// Returns the matching cancelled items, ordered by cancellation date; it yields an empty
        /// list when nothing matches the filters.
        /// </summary>
        public static List<RelVendasProdutosCancelados> list(RelVendasProdutosCanceladosParameter parameter)
        {
            var db = new DALReports.RelVendasProdutosCanceladosDAL();

            // The "cancelado" and "operador" prefixes passed to allFields must match the join
            // aliases and the filter aliases used below, or the columns will not resolve.
            db.select = get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data) + @",
                           " + db.tbl.ProdutoDR.allFields() + @",
                           " + get(() => db.tbl.MovimentoDR.Filial__Codigo) + @",
                           " + db.tbl.CanceladoFuncionarioDR.allFields("cancelado") + @",
                           " + db.tbl.MotivoDR.allFields() + @",
                           " + db.tbl.CaixaDR.allFields() + @",
                           " + db.tbl.MovimentoDR.allFields() + @",
                           " + get(() => db.tbl.Movimento_ProdutoDR.Qtde) + @",
                           " + get(() => db.tbl.Movimento_ProdutoDR.Valor_Unit) + @",
                           " + get(() => db.tbl.Movimento_ProdutoDR.Valor_Total) + @",
                           " + db.tbl.OperadorDR.allFields("operador") + @",
                           " + get(() => db.tbl.Movimento_ProdutoDR.Tipo) + @",
                           " + get(() => db.tbl.Movimento_ProdutoDR.ProdutoGrade__Ide) + @"
                          ";
            
            // Every join is INNER, so a line whose movement has no matching product, seller,
            // operator, cash register or cancellation reason is left out of the report.
            db.join = join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.MovimentoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Movimento__Ide, () => db.tbl.MovimentoDR.Ide, db.tbl.Movimento_ProdutoDR.TABLE_ALIAS)+@"
                         "+ join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.Produto__Codigo, () => db.tbl.ProdutoDR.Codigo) + @"
                         " + join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.CanceladoFuncionarioDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Vendedor__Ide, () => db.tbl.CanceladoFuncionarioDR.Ide, alias:"cancelado") + @"
                         " + join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.OperadorDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Operador__Codigo, () => db.tbl.OperadorDR.Codigo, alias: "operador") +@"
                         "+ join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Caixa__Codigo, () => db.tbl.CaixaDR.Codigo) + @"
                         "+ join<int>(TIPO_JOIN.INNER_JOIN, db.tbl.MotivoDR.TABLE_ALIAS, () => db.tbl.Movimento_ProdutoDR.MotivoCancelamento__Ide, () => db.tbl.MotivoDR.Ide) +@"
                        ";

            // These base filters always apply: the product line's type must be cancelled, the
            // movement's type must be a sale, and the movement's status must not be deleted.
            db.where = equal(() => db.tbl.Movimento_ProdutoDR.Tipo) + @" AND
                          " + notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + equal(() => db.tbl.MovimentoDR.Tipo) + @"
                         ";
            // The parameters are built from the same field expressions as the filters above, so
            // that each placeholder gets its value.
            db.param = new List<SqlParameter>
            {                 create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Tipo), System.Data.SqlDbType.VarChar, Entity.Movimento_Produto.TIPO.CANCELADO.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo), System.Data.SqlDbType.VarChar, Entity.Movimento_Produto.TIPO.VENDA.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };



            
            // The date filter is applied to Cancelado_Data in both branches; any other TipoData
            // value adds no date filter at all.
            if (parameter.TipoData.Equals(Util.Enumerators.TipoData.OPERACAO))
            {
                // The "IN" and "FN" suffixes keep the two parameters on the same column apart.
                db.where += @" AND " + betweenOnlyDate(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data, null, "IN", "FN");

                db.param.Add(create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date is moved to the end of its day, so a range of 1st to 1st still
                // covers the whole of that day.
                db.param.Add(create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoData.Equals(Util.Enumerators.TipoData.EMISSAO))
            {

                // Unlike the branch above, the plain between is used here and the end date is
                // passed as it stands.
                db.where += @" AND " + between(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data, null, "IN", "FN");

                db.param.Add(create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(create(SqlFilter.get(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
            }

            // A zero code means no branch was chosen, so the report covers every branch.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += @" AND " + equal(() => db.tbl.MovimentoDR.Filial__Codigo);

                db.param.Add(create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // An empty Ide means no seller filter is applied.
            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where += @" AND " + equal(() => db.tbl.CanceladoFuncionarioDR.Ide, "cancelado");

                db.param.Add(create(SqlFilter.get(() => db.tbl.CanceladoFuncionarioDR.Ide, "cancelado"), System.Data.SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // A zero operator code means no filter is applied to the cash operator.
            if (parameter.OperadorCaixa.Codigo.isNotZero())
            {
                db.where += @" AND " + equal(() => db.tbl.OperadorDR.Codigo, "operador");

                db.param.Add(create(SqlFilter.get(() => db.tbl.OperadorDR.Codigo, "operador"), System.Data.SqlDbType.Int, parameter.OperadorCaixa.Codigo));
            }

            // A zero operation code means the report is not limited by operation.
            if (parameter.Operacao.Codigo.isNotZero())
            {
                db.where += @" AND " + equal(() => db.tbl.MovimentoDR.Operacao__Codigo);

                db.param.Add(create(SqlFilter.get(() => db.tbl.MovimentoDR.Operacao__Codigo), System.Data.SqlDbType.Int, parameter.Operacao.Codigo));
            }
            // An empty reason Ide leaves every cancellation reason included.
            if (parameter.Motivo.Ide.isNotEmpty())
            {
                db.where += @" AND " + equal(() => db.tbl.MotivoDR.Ide);

                db.param.Add(create(SqlFilter.get(() => db.tbl.MotivoDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Motivo.Ide));
            }

            // If ascending returns null, the order-by text is an empty string.
            db.orderby = ascending(() => db.tbl.Movimento_ProdutoDR.Cancelado_Data)??"";


            // The query runs only here, after all the clauses and parameters are complete.
            var recordsDB = db.listJoinOrderBy();
            // The extra lookup is skipped when no row has a grade Ide.
            if (recordsDB.Any(i => i.Produto.SelectedGrade.Ide.isNotEmpty()))
            {
                // The distinct ids are fetched in one call, so rows that share a grade need only
                // one lookup.
                var gradesList = ProdutoGradeBLL.listByIde(recordsDB.Select(i => i.Produto.SelectedGrade.Ide).Distinct().ToList());
                
                // Each row whose grade Ide matches a loaded grade gets that grade object; a row
                // with no match keeps its current SelectedGrade.
                foreach (var pg in gradesList) foreach (var item in recordsDB.Where(i => i.Produto.SelectedGrade.Ide.Equals(pg.Ide))) item.Produto.SelectedGrade = pg;
            }
  
            // The rows are returned in the order the query produced them.
            return recordsDB;
        }

    }
}
