/*
 * Produces client credit reports from financial account entries marked as credit for one branch,
 * leaving out entries whose status is deleted. Each method fills a fresh RelCreditoDAL's select,
 * join, where and param text before calling one of its list methods. The placeholders written by
 * the SqlFilter builders must match the names from SqlFilter.get in the parameter list. list adds
 * up the entries due before the period into an opening balance, fetches the period's entries
 * through listRel and carries a running balance through them. listSaldos totals credits per client
 * and sorts those totals in memory.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Entity.Parameters.Reports.Financeiro;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Reports;
using DAL.Reports;
using DAL.DataRecords.Reports;
using Util.Extensions;
using Util.Enumerators;

namespace BLL.Reports
{
    public class RelCreditosBLL
    {
        /// <summary>
        /// Builds a statement for one client: the opening balance comes from entries due before
        /// parameter.Data.StartDate, and each entry inside the period then gets its balance before
        /// and after. parameter.Cliente, parameter.ReportBase.Filial and parameter.Data are read
        /// without null checks.
        /// </summary>
        public static List<RelCreditos> list(RelCreditoExtratoParameter parameter)
        {
            RelCreditoDAL db = new RelCreditoDAL();
            // Only due date, description and final value are selected, the same columns as
            // listRel, so both queries fill RelCreditos rows in the same way.
            db.select = SqlField.get(() => db.tbl.Financeiro_ContaDR.Vencimento)
                     + @",
                           " + SqlField.get(() => db.tbl.Financeiro_ContaDR.Descricao) + @",
                           " + SqlField.get(() => db.tbl.Financeiro_ContaDR.Valor_Final);
            // Inner join, so an entry whose Cli_For__Ide has no matching Cli_For row is left out.
            // A null join result becomes an empty string.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Financeiro_ContaDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, db.tbl.Financeiro_ContaDR.TABLE_ALIAS) ?? "";
            // The last condition uses less on the due date, which is bound to StartDate below.
            // Entries due on the start date itself go to the period query, not to the opening
            // balance.
            db.where = SqlFilter.notEqual(() => db.tbl.Cli_ForDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Financeiro_ContaDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Financeiro_ContaDR.Pagar_Receber) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Financeiro_ContaDR.Filial__Codigo) + @" AND
                          " + SqlFilter.less(() => db.tbl.Financeiro_ContaDR.Vencimento) + @"
                         ";
            // Each parameter here answers one placeholder in the where text above. Both Status
            // conditions exclude the deleted status, and Pagar_Receber must equal the credit
            // description.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Pagar_Receber), System.Data.SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Vencimento), System.Data.SqlDbType.DateTime, parameter.Data.StartDate)
            };

            // Sum over an empty result is 0, so a client with no earlier entries starts the period
            // at zero.
            decimal saldoAnterior = db.listExtrato().Sum(i => i.Valor);

            List<RelCreditos> listRelCreditos = listRel(parameter);
            List<RelCreditos> retList = new List<RelCreditos>();

            // The running balance follows the order in which listExtrato returns the rows.
            // Example: opening 100, then entries of 50 and -20, gives 100→150 for the first row
            // and 150→130 for the second.
            foreach (var item in listRelCreditos.ToList())
	        {
                item.Saldo_Anterior = saldoAnterior;
                // The chained assignment also moves saldoAnterior forward, so the next row's
                // opening balance equals this row's closing balance.
                item.Saldo_Final = saldoAnterior = saldoAnterior + item.Valor;
                retList.Add(item);
	        }
            
            return retList;
        }

        /// <summary>
        /// Same query as list except for the due-date condition. It returns the period's entries
        /// without balances, and list calls it to get the rows it fills in.
        /// </summary>
        public static List<RelCreditos> listRel(RelCreditoExtratoParameter parameter)
        {
            RelCreditoDAL db = new RelCreditoDAL();
            db.select = SqlField.get(() => db.tbl.Financeiro_ContaDR.Vencimento)
                     + @",
                           " + SqlField.get(() => db.tbl.Financeiro_ContaDR.Descricao) + @",
                           " + SqlField.get(() => db.tbl.Financeiro_ContaDR.Valor_Final);
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Financeiro_ContaDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, db.tbl.Financeiro_ContaDR.TABLE_ALIAS) ?? "";
            // betweenOnlyDate compares the due date against two placeholders, with the suffixes
            // "IN" and "FN". The same suffixes must be passed to SqlFilter.get below, or the names
            // won't match.
            db.where = SqlFilter.notEqual(() => db.tbl.Cli_ForDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Financeiro_ContaDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Financeiro_ContaDR.Pagar_Receber) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Financeiro_ContaDR.Filial__Codigo) + @" AND
                          " + SqlFilter.betweenOnlyDate(() => db.tbl.Financeiro_ContaDR.Vencimento, null, "IN", "FN") + @"
                         ";
            // The "IN" parameter holds StartDate and the "FN" parameter holds EndDate, bounding
            // the due dates of the returned entries.
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Pagar_Receber), System.Data.SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Vencimento, "IN"), System.Data.SqlDbType.DateTime, parameter.Data.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Vencimento, "FN"), System.Data.SqlDbType.DateTime, parameter.Data.EndDate)
            };
            return db.listExtrato();
        }

        /// <summary>
        /// Sums credit values per client for one branch, optionally for one client only, and orders
        /// the result by parameter.Ordem.
        /// </summary>
        public static List<RelCreditos> listSaldos(RelCreditoSaldoAtualParameter parameter)
        {
            RelCreditoDAL db = new RelCreditoDAL();
            // The SUM of Valor_Final is named after the Saldo_Final field, so each grouped row
            // carries that client's total.
            db.select = SqlField.get(() => db.tbl.Cli_ForDR.Nome) + @",
                           " + SqlField.get(() => db.tbl.Cli_ForDR.Codigo) + @",
                           " + SqlFunction.getSum(() => db.tbl.Saldo_Final, () => db.tbl.Financeiro_ContaDR.Valor_Final);
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Financeiro_ContaDR.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, db.tbl.Financeiro_ContaDR.TABLE_ALIAS) ?? "";
            db.where = SqlFilter.notEqual(() => db.tbl.Financeiro_ContaDR.Status) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Financeiro_ContaDR.Pagar_Receber) + @" AND
                          " + SqlFilter.equal(() => db.tbl.Financeiro_ContaDR.Filial__Codigo) + @"
                         ";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Pagar_Receber), System.Data.SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Financeiro_ContaDR.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo)
            };
            // With an empty client Ide, every client in the branch is totalled. The client status
            // and Ide conditions and their two parameters are added only when an Ide is given.
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where = db.where + @" AND " + SqlFilter.notEqual(() => db.tbl.Cli_ForDR.Status) + @" 
                                AND " + SqlFilter.equal(() => db.tbl.Cli_ForDR.Ide);
                db.param.AddRange(new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_ForDR.Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide)
                });

            }
            // The grouping lists the same name and code columns as the select, which SQL requires
            // next to the SUM.
            db.groupby = SqlField.tableAndField(() => db.tbl.Cli_ForDR.Nome) + @",
                            " + SqlField.tableAndField(() => db.tbl.Cli_ForDR.Codigo);

            List<RelCreditos> retList = db.listJoinGroupBy();

            // Name and code sort ascending and value sorts descending. Any other Ordem keeps the
            // order returned by listJoinGroupBy.
            if (parameter.Ordem == RelCreditoSaldoAtualParameter.ORDEM.NOME)
                retList = retList.OrderBy(i => i.ClienteNome).ToList();
            else if (parameter.Ordem == RelCreditoSaldoAtualParameter.ORDEM.CODIGO)
                retList = retList.OrderBy(i => i.ClienteCodigo).ToList();
            else if (parameter.Ordem == RelCreditoSaldoAtualParameter.ORDEM.VALOR)
                retList = retList.OrderByDescending(i => i.Valor).ToList();

            return retList;
        }
    }
}
