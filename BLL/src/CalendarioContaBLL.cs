/*
 * Builds and runs one grouped SQL query over FinanceiroContaDR for cash-flow totals, assembling
 * the select, join, where, group-by, order-by and parameter list as text pieces on a
 * CalendarioContaDAL instance. Rows are limited to the logged-in branch, to records whose Status
 * is not EXCLUIDO, and to the PAGAR and RECEBER kinds. The tipoTelaAberto flag then adds either
 * the due date with EM_ABERTO rows or the settlement date with QUITADO rows. The query runs only
 * after every piece is set, through listJoinGroupOrderBy.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Calendario;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Collections;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public static class CalendarioContaBLL
    {
        /// <summary>
        /// Returns one row per kind, situation and day, with Valor summed across the records in
        /// that group.
        /// </summary>
        public static List<ContaPagarReceberCalendario> listFluxoCaixa(DateRange dates, bool tipoTelaAberto)
        {
            DAL.CalendarioContaDAL db = new DAL.CalendarioContaDAL();
            // The select holds only the sum and the two grouped columns; each branch below appends
            // its date column with a leading comma.
            db.select = SqlFunction.getSum<int>(() => db.tbl.FinanceiroContaDR.Valor, () => db.tbl.FinanceiroContaDR.Valor) + @",
                           " + SqlField.get<int>(() => db.tbl.FinanceiroContaDR.Pagar_Receber) + @",
                           " + SqlField.get<int>(() => db.tbl.FinanceiroContaDR.Situacao) + @"
            ";
            db.join = db.tbl.FinanceiroContaDR.TABLE_ALIAS ?? "";
            // The placeholders in this filter are filled from the parameter list built next, so
            // the names produced by SqlFilter.get must match the ones used here.
            db.where = SqlFilter.equal<int>(() => db.tbl.FinanceiroContaDR.Filial__Codigo) + @" AND
                          " + SqlFilter.notEqual<int>(() => db.tbl.FinanceiroContaDR.Status) + @" AND
                          " + SqlFilter.inForString<int>(() => db.tbl.FinanceiroContaDR.Pagar_Receber, new List<string>() { Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription(), Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription() }) + @"
            ";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };
            // SQL requires each non-aggregated selected column in GROUP BY, so each branch also
            // appends the same cast date it selects.
            db.groupby = SqlField.tableAndField<int>(() => db.tbl.FinanceiroContaDR.Pagar_Receber) + @",
                            " + SqlField.tableAndField<int>(() => db.tbl.FinanceiroContaDR.Situacao) + @"
            ";
            db.orderby = SqlOrderBy.descending<int>(() => db.tbl.FinanceiroContaDR.Pagar_Receber) ?? "";
            // True selects EM_ABERTO rows keyed and ranged by Vencimento; false selects QUITADO
            // rows keyed and ranged by Quitacao.
            if (tipoTelaAberto)
            {
                db.select += @", " + SqlFunction.castToDate<int>(() => db.tbl.FinanceiroContaDR.Vencimento) + " AS " + SqlField.asTableAndField<int>(() => db.tbl.Data);
                // The text starts with "AND" and relies on the trailing whitespace of the base
                // filter; the "IN" and "FN" suffixes must match those given to SqlFilter.get below
                // so the range bounds bind.
                db.where += @"AND " + SqlFilter.equal<int>(() => db.tbl.FinanceiroContaDR.Situacao) + @"
                               AND " + SqlFilter.between<int>(() => db.tbl.FinanceiroContaDR.Vencimento, null, "IN", "FN") + @"
                ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Situacao), System.Data.SqlDbType.VarChar, Financeiro_Conta.SITUACAO.EM_ABERTO.toStringDescription()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Vencimento, "IN"), System.Data.SqlDbType.DateTime, dates.StartDate));
                // StartDate is passed as is, while EndDate goes through endOfDay before binding.
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Vencimento, "FN"), System.Data.SqlDbType.DateTime, dates.EndDate.endOfDay()));
                db.groupby += @", " + SqlFunction.castToDate<int>(() => db.tbl.FinanceiroContaDR.Vencimento) + @"";
                db.orderby += @", " + SqlFunction.castToDate<int>(() => db.tbl.FinanceiroContaDR.Vencimento) + @" ASC";
            }
            else
            {
                // Mirrors the open branch, swapping Vencimento for Quitacao and EM_ABERTO for
                // QUITADO.
                db.select += @", " + SqlFunction.castToDate<int>(() => db.tbl.FinanceiroContaDR.Quitacao) + " AS " + SqlField.asTableAndField<int>(() => db.tbl.Data);
                db.where += @"AND " + SqlFilter.equal<int>(() => db.tbl.FinanceiroContaDR.Situacao) + @"
                               AND " + SqlFilter.between<int>(() => db.tbl.FinanceiroContaDR.Quitacao, null, "IN", "FN") + @"
                ";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Situacao), System.Data.SqlDbType.VarChar, Financeiro_Conta.SITUACAO.QUITADO.toStringDescription()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Quitacao, "IN"), System.Data.SqlDbType.DateTime, dates.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Quitacao, "FN"), System.Data.SqlDbType.DateTime, dates.EndDate.endOfDay()));
                db.groupby += @", " + SqlFunction.castToDate<int>(() => db.tbl.FinanceiroContaDR.Quitacao) + @"";
                db.orderby += @", " + SqlFunction.castToDate<int>(() => db.tbl.FinanceiroContaDR.Quitacao) + @" ASC";
            }
            // Results come back ordered by kind descending, then by day ascending.
            return db.listJoinGroupOrderBy();
        }

    }
}
