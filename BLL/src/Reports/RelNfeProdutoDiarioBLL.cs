/*
 * Builds and runs a grouped SQL query that totals NF-e product items for one branch, giving one
 * row per calendar day, product and product grid entry with signed quantity and value sums. The
 * single static method fills the select, join, where, parameter and group-by fields of a
 * RelVendasPorProdutoDiarioDAL instance, then calls listJoinGroupBy, so every clause and parameter
 * must be set before that call. Which date columns filter the rows depends on the requested
 * status.
 */
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Util.Extensions;
using DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BLL.Reports
{
    public class RelNfeProdutoDiarioBLL
    {
        /// <summary>
        /// Reads branch, date range, date type, status, document model and movement type from the
        /// parameter; no value is checked for null here.
        /// </summary>
        public static List<RelVendasPorProdutoDiario> list(RelNfeProdutoDiarioParameter parameter)
        {
            var db = new RelVendasPorProdutoDiarioDAL();

            // The end date stays as given when TipoData is Emissao; for any other date type it is
            // replaced by EndDate.endOfDay().
            var endDated = parameter.ReportBase.DateRange.EndDate;

            // A requested status in this list lets a note match on either its authorization date
            // or its emission date; any other status matches on authorization date only.
            var resumo = new List<int> { (int)Util.Enumerators.RelNfeStatus.Autorizada, (int)Util.Enumerators.RelNfeStatus.Denegada, (int)Util.Enumerators.RelNfeStatus.Cancelada, (int)Util.Enumerators.RelNfeStatus.CanceladaFisco };

            if (!parameter.TipoData.Equals(Util.Enumerators.TipoData.Emissao))
                endDated = parameter.ReportBase.DateRange.EndDate.endOfDay();

            // The movement date is cast to a date so all items from one day fall into one group,
            // and it is aliased back to its table-and-field name. In both sums, rows whose
            // movement Tipo is 'S' add and every other row is multiplied by -1. For example, 3
            // units on an 'S' movement and 1 unit on another movement of the same day and product
            // give a quantity of 2.
            db.select = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + " AS " + SqlField.asTableAndField(() => db.tbl.MovimentoDR.Data) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Ide) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Nome) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + ",\r\n" +
                        (SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1)) + ",\r\n" +
                        (SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao)) + ",\r\n" +
                        (SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2)) + ",\r\n" +
                        (SqlField.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao)) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao) + ",\r\n" +
                        SqlField.get(() => db.tbl.ProdutoDR.Tipo) + ",\r\n" +
                        SqlField.get(() => db.tbl.Mov_ProdutoDR.ProdutoGrade__Ide) + ",\r\n" +
                        SqlFunction.getSum(() => db.tbl.Qtde, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Qtde) + " * - 1 END", true, "", true) + ",\r\n" +
                        SqlFunction.getSum(() => db.tbl.Valor, null, null, "CASE " + SqlField.tableAndField(() => db.tbl.MovimentoDR.Tipo) + " WHEN 'S' THEN " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final) + " ELSE " + SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.Valor_Final) + " * - 1 END", true, "", true) ;

            // All joins are inner, so a movement without items, a product row or an NF-e row never
            // reaches the result.
            db.join = " " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Mov_ProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Mov_ProdutoDR.Movimento__Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + "\r\n" +
                    SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Mov_ProdutoDR.Produto__Ide, () => db.tbl.ProdutoDR.Ide) + "\r\n" +
                    SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Movimento_NFeDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Ide, () => db.tbl.Movimento_NFeDR.Movimento__Ide);

            // Each filter emits a named placeholder that is filled by the matching parameter
            // below. The operation-type list is built into the SQL text with inForString and has
            // no parameter.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + " AND\r\n" +
                       SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.Movimento_NFeDR.Modelo) + " AND\r\n" +
                       SqlFilter.equal(() => db.tbl.Mov_ProdutoDR.Tipo) + " AND\r\n" +
                       SqlFilter.inForString(() => db.tbl.MovimentoDR.Tipo_Operacao, Entity.Movimento.tipoOperacaoVendaOuDevolucao());

            // Parameter names come from SqlFilter.get on the same fields the filters use, so the
            // names line up. Status rows equal to the value of -1 cast to Registro.Status are
            // excluded.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Modelo), SqlDbType.Int, parameter.ModeloDfe.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Mov_ProdutoDR.Tipo), SqlDbType.VarChar, parameter.TipoMovimento.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, ((Util.Enumerators.Registro.Status)(-1)).toInt()),
            };

            if (resumo.Contains(parameter.Status))
            {
                // The OR is wrapped in parentheses so it does not combine with the preceding AND
                // terms.
                db.where += " AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.Movimento_NFeDR.Data_Autorizacao, null, "IN", "FN") + " OR " + SqlFilter.betweenOnlyDate(() => db.tbl.Movimento_NFeDR.Data_Emissao, null, "IN", "FN") + ")";
                // The IN and FN suffixes must match the ones passed to betweenOnlyDate above, or
                // the placeholders stay unbound.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Data_Autorizacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Data_Autorizacao, "FN"), SqlDbType.DateTime, endDated));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Data_Emissao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Data_Emissao, "FN"), SqlDbType.DateTime, endDated));
            }
            else
            {
                // The same start and adjusted end dates bound the authorization date alone.
                db.where += " AND " + SqlFilter.betweenOnlyDate(() => db.tbl.Movimento_NFeDR.Data_Autorizacao, null, "IN", "FN");
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Data_Autorizacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_NFeDR.Data_Autorizacao, "FN"), SqlDbType.DateTime, endDated));
            }

            // Lists every non-aggregated select column, with the same date cast, so each day and
            // product pair yields a single row; the column order here differs from the select,
            // which does not affect grouping.
            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Ide) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Nome) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Ordenacao) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante1_Ordenacao) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_Fabricante2_Ordenacao) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Tipo) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.Mov_ProdutoDR.ProdutoGrade__Ide) + ",\r\n" +
                         SqlField.tableAndField(() => db.tbl.ProdutoDR.Codigo_EAN_Ordenacao);

            // Runs the assembled query and returns one RelVendasPorProdutoDiario per grouped row.
            return db.listJoinGroupBy();
        }
    }
}
