/*
 * Produces a per-deliverer summary of movements in a date range: for each deliverer, its id and
 * nickname, the summed freight value and the number of movements. The public method first checks
 * the two dates, then fills the select, join, where, parameter and group-by parts of a
 * Rel_Entregas_ResumidoDAL instance, and only then calls listJoinGroupBy to run the query and
 * return its rows.
 */
using DALCore.Databases.SqlRecords;
using DAL;
using System.Collections.Generic;
using System;
using Util.Enumerators;
using Util.Extensions;
using System.Data.SqlClient;
using Entity;
using System.Data;
using Entity.Reports;
using Util.Exceptions;

namespace BLL.Reports
{
    public class Rel_Entregas_ResumidoBLL
    {
        /// <summary>
        /// Throws ExceptionFP with a user-facing message, so the query is never built for a missing
        /// or inverted range.
        /// </summary>
        private static void isValid(DateTime dtIni, DateTime dtFin)
        {
            if (dtIni.Equals(new DateTime(1900, 1, 1)))
            {
                throw new ExceptionFP("Data inicial é obrigatória");
            }
            if (dtFin.Equals(new DateTime(1900, 1, 1)))
            {
                throw new ExceptionFP("Data final é obrigatória");
            }
            // Only a strictly later start date fails, so dtIni equal to dtFin is accepted as a
            // single-day range.
            if (dtIni > dtFin)
            {
                throw new ExceptionFP("A data inicial não pode ser maior que a data final");
            }
        }
               
        public static List<Rel_Entregas_Resumido> listEntregasResumidoPorPeriodo(DateTime dtIni, DateTime dtFin)
        {
            isValid(dtIni, dtFin);

            var db = new Rel_Entregas_ResumidoDAL();
            // Two plain deliverer columns plus two aggregates over movements; the plain columns
            // must match the group-by below.
            db.select = SqlField.get(() => db.tbl.EntregadorDR.Ide) + @",
                           " + SqlField.get(() => db.tbl.EntregadorDR.Apelido) + @",
                           " + SqlFunction.getSum(() => db.tbl.MovimentoDR.Valor_Frete, () => db.tbl.MovimentoDR.Valor_Frete) + @",
                           " + SqlFunction.getCount(() => db.tbl.MovimentoDR.Ide, () => db.tbl.MovimentoDR.Ide) + @"
                           ";
            // Movement joins to delivery, and delivery joins to deliverer; movements with no
            // matching row in either table are dropped by the inner joins.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.DeliveryDR.TABLE_ALIAS, () => db.tbl.MovimentoDR.Delivery__Ide, () => db.tbl.DeliveryDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) + @"
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.EntregadorDR.TABLE_ALIAS, () => db.tbl.DeliveryDR.Entregador__Ide, () => db.tbl.EntregadorDR.Ide, "") + @"
                         ";
            // Each filter is a named placeholder; the IN and FN suffixes give the date column two
            // distinct names for the lower and upper bounds.
            db.where = SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado) + @" AND
                          " + SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data, null, "IN", "FN") + @"
                          ";
            // Names built with SqlFilter.get and the same suffixes bind these values to the
            // placeholders above; the branch comes from the logged-in session.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "IN"), SqlDbType.Date, dtIni),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, "FN"), SqlDbType.Date, dtFin),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.CANCELADO.toInt())
            };
            // Groups on id and nickname, so each deliverer yields one row.
            db.groupby = SqlField.tableAndField(() => db.tbl.EntregadorDR.Ide) + @", 
                            " + SqlField.tableAndField(() => db.tbl.EntregadorDR.Apelido);
            return db.listJoinGroupBy();
        }
    }
}
