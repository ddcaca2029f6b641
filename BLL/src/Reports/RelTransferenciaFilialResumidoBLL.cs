/*
 * Builds a summarized report of transfers between branches, totalled per destination branch,
 * transfer and transfer-product row. The parameter overload checks its input, then fills a fresh
 * report DAL with select, join, where, group-by and order-by fragments plus the matching SQL
 * parameters before running the query. The other overload passes a lambda and a date range to a
 * static transfer repository and throws when the result is empty.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DAL.Repositorys;
using Entity;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelTransferenciaFilialResumidoBLL
    {
        /// <summary>
        /// Used only by the overload taking a branch and two dates; the parameter overload declares
        /// a local db that hides this field.
        /// </summary>
        private static TransferenciaRepository db = new TransferenciaRepository();
        private static void isValid(RelTransferenciaFilialResumidoParameter parameter)
        {
            // The date range runs its own check before the branch code is tested.
            parameter.ReportBase.DateRange.isValid();

            // A destination branch code of zero is rejected by throwing here.
            if (parameter.ReportBase.Filial.Codigo.isZero())
                throw new Exception("Código de filial Destino inválido");
        }

        public static List<RelTransferenciasPorFilialResumido> listTransferenciasByFilial(RelTransferenciaFilialResumidoParameter parameter)
        {
            isValid(parameter);

            var db = new RelTransferenciaPorFilialResumidoDAL();

            // Two sums add up the product quantity into Qtde_Total and the product value into
            // Valor_Total, one total for each transfer-product Ide.
            db.select = $@"{SqlField.get(() => db.tbl.FilialDR.Codigo)},
                           {SqlField.get(() => db.tbl.FilialDR.Nome)},
                           {SqlField.get(() => db.tbl.TransferenciaDR.Ide)},
                           {SqlField.get(() => db.tbl.TransferenciaDR.Data)},
                           {SqlField.get(() => db.tbl.TransferenciaDR.Filial_Destino)},
                           {SqlField.get(() => db.tbl.TransferenciaDR.Recebido)},
                           {SqlField.get(() => db.tbl.TransferenciaProdutoDR.Ide)},
                           {SqlFunction.getSum(() => db.tbl.Qtde_Total, () => db.tbl.TransferenciaProdutoDR.Qtde)},
                           {SqlFunction.getSum(() => db.tbl.Valor_Total, () => db.tbl.TransferenciaProdutoDR.Valor_Total)}";

            // Both joins are inner, so a transfer with no matching destination branch or no
            // product rows is left out.
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.FilialDR.Codigo, () => db.tbl.TransferenciaDR.Filial_Destino, db.tbl.TransferenciaDR.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.TransferenciaProdutoDR.TABLE_ALIAS, () => db.tbl.TransferenciaDR.Ide, () => db.tbl.TransferenciaProdutoDR.Transferencia__Ide, "")}";

            // Each equal or between filter here needs a parameter of the same name in the list
            // below.
            db.where = $@"{SqlFilter.notInForString(() => db.tbl.TransferenciaProdutoDR.Tipo, Movimento_Produto.listTiposCancelados())} AND 
                          {SqlFilter.equal(() => db.tbl.TransferenciaDR.Recebido)} AND
                          {SqlFilter.betweenOnlyDate(() => db.tbl.TransferenciaDR.Data)} AND
                          {SqlFilter.equal(() => db.tbl.TransferenciaDR.Desefetivado)} ";

            // The names come from SqlFilter.get on the same fields, with "IN" and "FN" for the two
            // ends of the between filter. The start is cut to midnight and the end is pushed to
            // endOfDay, so the last day is fully counted.
            db.param.AddRange(new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Recebido), System.Data.SqlDbType.Bit, true),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate.Date),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.Date.endOfDay()),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Desefetivado), System.Data.SqlDbType.Bit, false)
            });

            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                // The filter and its Int parameter are added together, so every placeholder in the
                // where text has a value.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Filial_Destino);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Filial_Destino), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // This list must match the select columns that are not summed, one for one, or SQL
            // Server rejects the grouped query.
            db.groupby = $@"{SqlField.tableAndField(() => db.tbl.FilialDR.Codigo)},
                            {SqlField.tableAndField(() => db.tbl.FilialDR.Nome)},
                            {SqlField.tableAndField(() => db.tbl.TransferenciaDR.Ide)},
                            {SqlField.tableAndField(() => db.tbl.TransferenciaDR.Data)},
                            {SqlField.tableAndField(() => db.tbl.TransferenciaDR.Filial_Destino)},
                            {SqlField.tableAndField(() => db.tbl.TransferenciaDR.Recebido)},
                            {SqlField.tableAndField(() => db.tbl.TransferenciaProdutoDR.Ide)}";

            // If descending returns null, an empty string is used for the order.
            db.orderby = SqlOrderBy.descending(() => db.tbl.TransferenciaDR.Filial_Destino) ?? "";
            return db.listJoinGroupOrderBy();
        }

        public static List<RelTransferenciasPorFilialResumido> listTransferenciasByFilial(Filial filial, DateTime datain, DateTime datafn)
        {
            System.Linq.Expressions.Expression<Func<RelTransferenciasPorFilialResumido, bool>> where = null;

            // A code of 0 means any branch with a nonzero code; any other code must match exactly.
            if (filial.Codigo.Equals(0))
                where = i => i.Filial.Codigo != 0;
            else
                where = i => i.Filial.Codigo == filial.Codigo;

            // ToList runs the query once, so the Any check and the return use the same results.
            var lista = db.listTransferenciasByFilial(where, datain, datafn).ToList();

            if (!lista.Any())
                throw new ExceptionFP("Não foram encontrados registros para o relatório.");

            return lista;
        }
    }
}
