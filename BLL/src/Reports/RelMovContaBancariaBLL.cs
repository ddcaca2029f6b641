/*
 * Builds and runs the bank account movement report query. list checks the parameter, then sets the
 * select, inner join, where text and SQL parameter list on a RelMovContaBancariaDAL, adds optional
 * filters and runs listJoin. It can then fill each row's balance. The where text and the param
 * list grow together, so each filter placeholder has its matching parameter.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using Entity.Parameters.Reports.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;


namespace BLL.Reports
{
    public class RelMovContaBancariaBLL
    {
        public static List<RelMovContaBancaria> list(RelMovContaBancariaParameter parameter)
        {
            parameter.isValid();

            RelMovContaBancariaDAL db = new RelMovContaBancariaDAL();
            // Fields from both tables are selected so each joined row carries account columns and
            // movement columns.
            db.select = db.tbl.ContaBancariaDR.allFields() + ", " + db.tbl.ContaBancariaMovDR.allFields();
            // The ?? "" keeps join a string if SqlJoin.join returns null.
            db.join = SqlJoin.join(
                            SqlJoin.TIPO_JOIN.INNER,
                            db.tbl.ContaBancariaDR.TABLE_ALIAS,
                            () => db.tbl.ContaBancariaMovDR.ContaBancaria__Ide,
                            () => db.tbl.ContaBancariaDR.Ide,
                            db.tbl.ContaBancariaMovDR.TABLE_ALIAS) ?? "";
            // Drops rows whose status equals the value bound below on either table, and keeps
            // movements whose Data falls between the two dates. The "IN" and "FN" suffixes give
            // the same Data column two distinct parameter names.
            db.where = @"(" + SqlFilter.notEqual(() => db.tbl.ContaBancariaDR.Status) + @" 
                       AND " + SqlFilter.notEqual(() => db.tbl.ContaBancariaMovDR.Status) + @"
                       AND (" + SqlFilter.betweenOnlyDate(() => db.tbl.ContaBancariaMovDR.Data, "IN", "FN") +@"))";
            // The four entries match the base where placeholders in order: both status checks
            // bound to Excluido, then the report's start and end dates.
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaMovDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaMovDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaMovDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            // A zero Codigo means no branch filter, so the clause and its parameter are added only
            // for a non-zero value.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ContaBancariaDR.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            // The same zero rule applies to the single-account filter.
            if (parameter.ContaBancaria.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.ContaBancariaDR.Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaDR.Codigo), System.Data.SqlDbType.Int, parameter.ContaBancaria.Codigo));
            }
            // A leading "*" switches to likeAll matching. For example, "*abc*def" is uppercased,
            // loses its first character and is split into ["ABC","DEF"]. Any other text is matched
            // exactly through a VarChar parameter.
            if (parameter.Descricao.isNotEmpty())
            {
                if (parameter.Descricao.Substring(0, 1).Equals("*"))
                {
                    var lstDescricao = parameter.Descricao.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.ContaBancariaMovDR.Descricao, lstDescricao) + ")";
                }
                else
                {
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.ContaBancariaMovDR.Descricao);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancariaMovDR.Descricao), System.Data.SqlDbType.VarChar, parameter.Descricao));
                }
            }

            var lst = db.listJoin();

            // Only with COM_SALDO_ANTERIOR, each row gets its account's balance from
            // getSaldo_Inicial at the report start date, with one call per row.
            if (parameter.MostrarSaldo.toInt().Equals(RelMovContaBancariaParameter.MOSTRAR_SALDO.COM_SALDO_ANTERIOR.toInt()))
                foreach (var item in lst)
                    item.SaldoContaBancaria = ContaBancariaMovBLL.getSaldo_Inicial(parameter.ReportBase.DateRange.StartDate, item.ContaBancaria);

            return lst;
        }
    }
}
