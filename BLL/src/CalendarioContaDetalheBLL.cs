/*
 * Lists the financial entries behind one calendar day. It fills a CalendarioContaDetalheDAL with
 * select, join, where, parameters and order, then runs one joined, ordered query. The date filter,
 * its parameters and the date sort key all come from the single expression chosen by quitado, so
 * they always refer to the same column.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Calendario;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public static class CalendarioContaDetalheBLL
    {
        /// <summary>
        /// The entries behind one calendar day of CalendarioContaBLL.listFluxoCaixa, with the same
        /// filters: logged-in branch, payable/receivable only, and open items by due date when
        /// quitado is false, settled items by payment date when true.
        /// </summary>
        public static List<ContaPagarReceberCalendarioDetalhe> listFluxoCaixaDetahe(DateTime data, bool quitado)
        {
            DAL.CalendarioContaDetalheDAL db = new DAL.CalendarioContaDetalheDAL();
            db.select = SqlField.get(() => db.tbl.FinanceiroContaDR.Ide) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Valor) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Pagar_Receber) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Sequencia) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Descricao) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.NotaEntrada) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Emissao) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.DataCompetencia) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Desconto) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Juros) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.Multa) + @",
                           " + SqlField.get(() => db.tbl.FinanceiroContaDR.ClienteDR.Nome) + @"
            ";
            // The LEFT join keeps entries whose Cli_For__Ide matches no client; those rows come
            // back without a client name.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FinanceiroContaDR.ClienteDR.TABLE_ALIAS, () => db.tbl.FinanceiroContaDR.Cli_For__Ide, () => db.tbl.FinanceiroContaDR.ClienteDR.Ide, db.tbl.FinanceiroContaDR.TABLE_ALIAS);
            // Each placeholder here gets its value in db.param below, built from the same field
            // expression so that the parameter names match.
            db.where = SqlFilter.equal<int>(() => db.tbl.FinanceiroContaDR.Filial__Codigo) + @" AND
                          " + SqlFilter.notEqual<int>(() => db.tbl.FinanceiroContaDR.Status) + @" AND
                          " + SqlFilter.inForString<int>(() => db.tbl.FinanceiroContaDR.Pagar_Receber, new List<string>() { Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription(), Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription() }) + @" AND
                          " + SqlFilter.equal<int>(() => db.tbl.FinanceiroContaDR.Situacao) + @"
            ";
            // Status excludes EXCLUIDO records, and Situacao receives the description text of
            // QUITADO or EM_ABERTO as a VarChar.
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Status), System.Data.SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.FinanceiroContaDR.Situacao), System.Data.SqlDbType.VarChar, (quitado ? Financeiro_Conta.SITUACAO.QUITADO : Financeiro_Conta.SITUACAO.EM_ABERTO).toStringDescription())
            };
            // Settled items go by payment date, open ones by due date.
            System.Linq.Expressions.Expression<Func<int>> campoData = quitado ? (System.Linq.Expressions.Expression<Func<int>>)(() => db.tbl.FinanceiroContaDR.Quitacao) : () => db.tbl.FinanceiroContaDR.Vencimento;
            // The where text above ends in whitespace, so appending "AND " directly still leaves a
            // space before the keyword; the range uses parameters suffixed IN and FN on the chosen
            // date column.
            db.where += @"AND " + SqlFilter.between<int>(campoData, null, "IN", "FN");
            db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(campoData, "IN"), System.Data.SqlDbType.DateTime, data.Date));
            // The bounds span the whole day whatever the time of data: an input at 14:30 gives a
            // start of 00:00 that day and an end at the value endOfDay returns.
            db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(campoData, "FN"), System.Data.SqlDbType.DateTime, data.endOfDay()));
            // Rows are sorted on Pagar_Receber, descending, so each kind is listed together, and
            // then by the chosen date, ascending; tableAndField qualifies the date column with its
            // table.
            db.orderby = SqlOrderBy.descending<int>(() => db.tbl.FinanceiroContaDR.Pagar_Receber) + @", " + SqlField.tableAndField(campoData) + @" ASC";
            return db.listJoinOrderBy();
        }
    }
}
