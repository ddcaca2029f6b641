/*
 * Builds the SQL for five financial analysis reports over Financeiro_Conta records and returns the
 * matching rows. Each method creates its own Financeiro_ContaDAL and fills its select, join, where
 * and param members in that order. It then calls listJoinClienteAdmCartao to run the query. Every
 * report selects account, client and card administrator fields through two joins and filters on
 * Status and a date range taken from ReportBase.DateRange. It also adds optional filters only when
 * the caller supplied a value, and limits Pagar_Receber to the CREDITO and DEBITO descriptions.
 * The listFluxoCaixaEfetivado methods and listComissoesEfetivados range over Quitacao, while the
 * listFluxoCaixaAberto methods range over Vencimento.
 */
using DAL;
using DAL.Repositorys;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;
using static Util.Enumerators.Registro;

namespace BLL.Reports
{
    /// <summary>
    /// All report methods are static and keep their query text and parameters in a local DAL built
    /// per call, so one report's where clause or parameter list never carries into another call.
    /// </summary>
    public class RelAnaliseFinanceiraBLL
    {
        private static Financeiro_ContaRepository db = new Financeiro_ContaRepository();

        //Fluxo caixa efetivo
        #region Financeiro - fluxo de caixa movimentação efetivados

        //Relatorio - fluxo caixa movimentados
        public static List<Financeiro_Conta> listFluxoCaixaEfetivadoDetalhado(RelAnaliseFinanceiraCaixaEfetivadoDetalhadoParameter parameter)
        {
            // A fresh DAL for this query; the select, join, where and param members set below are
            // read together by listJoinClienteAdmCartao at the end.
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            // Holds the descriptions of the CREDITO and DEBITO values, used at the end to restrict
            // Pagar_Receber to those two kinds of account.
            List<string> listtipocontas = new List<string>() {
                Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription(),
                Financeiro_Conta.PAGAR_RECEBER.DEBITO.toStringDescription()
            };

            // Selects every column of the account table plus those of the client and card
            // administrator tables; both extra tables are joined next, and a table dropped from
            // the join would leave its columns unresolvable in SQL.
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ClienteDR.allFields()}, 
                           {db.tbl.AdministradoraCartaoDR.allFields()}
                          ";

            //joins
            {
                // Joins the client table on Cli_For__Ide = ClienteDR.Ide and the card
                // administrator table on AdministradoraCartao__Codigo = Codigo. Both joins are
                // requested as INNER_JOIN, so an account lacking either match does not appear in
                // the report.
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS) + $@" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, "");
            }

            //wheres
            {
                // Starts the where text with the Status comparison and the Quitacao range. The IN
                // and FN suffixes tie the range to the two Quitacao parameters created below under
                // the same suffixes, so renaming one side means renaming the other. The Status
                // parameter is bound to the integer of Status.AUTORIZADO.
                db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} AND
                          {SqlFilter.betweenOnlyDate(() => db.tbl.Quitacao, null, "IN", "FN")}";
            }

            //Dados
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Status.AUTORIZADO)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            //situação
            if (parameter.Situacao.isNotEmpty())
            {
                // Situacao is matched only when non-empty, so an empty value lists every
                // situation. The clause and its parameter are appended together, and db.param must
                // already hold the list assigned above; assigning that list after these blocks
                // would discard the optional parameters.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Situacao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }
            //Filial
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                // A Filial code of zero means no branch filter. For example, with code 3 and empty
                // Situacao and cost centre, the query carries four parameters: Status, the two
                // Quitacao dates and Filial__Codigo.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            //Centro de custo
            if (parameter.CentroCusto.Ide.isNotEmpty())
            {
                // The cost centre filter applies only when Ide is not empty and is bound as a
                // UniqueIdentifier.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Centro_Custo__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            //conta
            if (listtipocontas != null && listtipocontas.Count.isNotZero())
            {
                // listtipocontas is built with two entries above, so this branch runs on every
                // call. The two descriptions go into an IN clause built by inForString, and no
                // entry is added to db.param for them.
                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Pagar_Receber, listtipocontas);
            }

            // Executes the query assembled from select, join, where and param and returns the rows
            // as Financeiro_Conta objects.
            return db.listJoinClienteAdmCartao();
        }

        //Relatorio - comissões efetivadas
        public static List<Financeiro_Conta> listComissoesEfetivados(RelAnaliseFinanceiraComissoesEfetivadosParameter parameter)
        {
            // Builds the same base query as listFluxoCaixaEfetivadoDetalhado, including the
            // Quitacao range; only the seller filter in place of the cost centre filter differs.
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            List<string> listtipocontas = new List<string>() {
                Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription(),
                Financeiro_Conta.PAGAR_RECEBER.DEBITO.toStringDescription()
            };

            // The same three field lists as the cash-flow reports, so listJoinClienteAdmCartao can
            // read these rows the same way.
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ClienteDR.allFields()}, 
                           {db.tbl.AdministradoraCartaoDR.allFields()}
                          ";

            //joins
            {
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS) + $@" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, "");
            }

            //wheres
            {
                db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} AND 
                          {SqlFilter.betweenOnlyDate(() => db.tbl.Quitacao, null, "IN", "FN")}";
            }

            //Dados
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Status.AUTORIZADO)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            //situação
            if (parameter.Situacao.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Situacao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }
            //Filial
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            //Vendedor
            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                // An empty Vendedor.Ide adds nothing. Otherwise this binds Vendedor__Ide as a
                // UniqueIdentifier, limiting the rows to that seller.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            //conta
            if (listtipocontas != null && listtipocontas.Count.isNotZero())
            {
                // The same fixed two-value restriction on Pagar_Receber as the cash-flow reports,
                // so rows of both kinds are returned here too.
                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Pagar_Receber, listtipocontas);
            }

            return db.listJoinClienteAdmCartao();
        }
        #endregion

        //Fluxo caixa em aberto
        #region Financeiro - fluxo de caixa em aberto
        /// <summary>
        /// Relatório de fluxo de caixa em aberto de forma detalhada
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static List<Financeiro_Conta> listFluxoCaixaAbertoDetalhado(RelAnaliseFinanceiraCaixaAbertoDetalhadoParameter parameter)
        {
            // Separate DAL instance for the open cash-flow query; nothing set in the settled
            // reports above reaches it.
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            List<string> listtipocontas = new List<string>() {
                Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription(),
                Financeiro_Conta.PAGAR_RECEBER.DEBITO.toStringDescription()
            };

            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ClienteDR.allFields()}, 
                           {db.tbl.AdministradoraCartaoDR.allFields()}
                          ";

            //joins
            {
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS) + $@" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, "");
            }

            //wheres
            {
                // Ranges over Vencimento instead of Quitacao, which is the only difference from
                // listFluxoCaixaEfetivadoDetalhado. The Vencimento parameters below must use the
                // same IN and FN suffixes as this range.
                db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} AND
                          {SqlFilter.betweenOnlyDate(() => db.tbl.Vencimento, null, "IN", "FN")}";
            }
            //Dados
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Status.AUTORIZADO)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            //situação
            if (parameter.Situacao.isNotEmpty())
            {
                // Each optional filter appends one AND clause and one matching parameter. A
                // skipped filter leaves both untouched, so where placeholders and db.param stay in
                // step.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Situacao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }
            //Filial
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                // Zero Filial code spans all branches. Any other code adds an equality on
                // Filial__Codigo bound as Int.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            //Centro de custo
            if (parameter.CentroCusto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Centro_Custo__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            //conta
            if (listtipocontas != null && listtipocontas.Count.isNotZero())
            {
                // Always reached, since the two-entry list is never null or empty at this point.
                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Pagar_Receber, listtipocontas);
            }

            return db.listJoinClienteAdmCartao();
        }

        /// <summary>
        /// Relatório de fluxo de caixa em aberto de forma Resumido
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static List<Financeiro_Conta> listFluxoCaixaAbertoResumido(RelAnaliseFinanceiraFluxoCaixaAbertoResumidoParameter parameter)
        {
            // Builds exactly the same query as listFluxoCaixaAbertoDetalhado. A change to the
            // filters of one of these two reports needs the same change in the other for them to
            // keep selecting the same rows.
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            List<string> listtipocontas = new List<string>() {
                Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription(),
                Financeiro_Conta.PAGAR_RECEBER.DEBITO.toStringDescription()
            };

            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ClienteDR.allFields()}, 
                           {db.tbl.AdministradoraCartaoDR.allFields()}
                          ";

            //joins
            {
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS) + $@" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, "");
            }

            //wheres
            {
                // Same Vencimento range as the detailed open report. Its IN and FN suffixes must
                // match the two Vencimento parameters that follow.
                db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} AND
                          {SqlFilter.betweenOnlyDate(() => db.tbl.Vencimento, null, "IN", "FN")}";
            }

            //Dados
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Status.AUTORIZADO)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            //situação
            if (parameter.Situacao.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Situacao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }
            //Filial
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            //Centro de custo
            if (parameter.CentroCusto.Ide.isNotEmpty())
            {
                // Cost centre clause, added only for a non-empty Ide, exactly as in the detailed
                // open report.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Centro_Custo__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            //conta
            if (listtipocontas != null && listtipocontas.Count.isNotZero())
            {
                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Pagar_Receber, listtipocontas);
            }

            // Returns rows with client and card administrator columns, the same shape as every
            // other report here.
            return db.listJoinClienteAdmCartao();
        }
        #endregion

        //Fluxo caixa efetivo
        #region Financeiro - fluxo de caixa movimentação efetivados

        //Relatorio - fluxo caixa movimentados
        public static List<Financeiro_Conta> listFluxoCaixaEfetivadoResumido(RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter parameter)
        {
            // Same query as listFluxoCaixaEfetivadoDetalhado, ranging over Quitacao with the same
            // optional Situacao, Filial and cost centre filters.
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            List<string> listtipocontas = new List<string>() {
                Financeiro_Conta.PAGAR_RECEBER.CREDITO.toStringDescription(),
                Financeiro_Conta.PAGAR_RECEBER.DEBITO.toStringDescription()
            };

            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ClienteDR.allFields()}, 
                           {db.tbl.AdministradoraCartaoDR.allFields()}
                          ";

            //joins
            {
                db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS) + $@" 
                         " + SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, "");
            }

            //wheres
            {
                // The Quitacao range must agree with the Quitacao parameters created next.
                // StartDate fills the IN parameter and EndDate the FN parameter.
                db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} AND 
                          {SqlFilter.betweenOnlyDate(() => db.tbl.Quitacao, null, "IN", "FN")}";
            }

            //Dados
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Status.AUTORIZADO)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate)
            };
            //situação
            if (parameter.Situacao.isNotEmpty())
            {
                // Situacao is bound as VarChar only when the caller gave one.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Situacao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }
            //Filial
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                // Branch filter is added only for a non-zero code.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }
            //Centro de custo
            if (parameter.CentroCusto.Ide.isNotEmpty())
            {
                // Cost centre equality is bound as UniqueIdentifier.
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Centro_Custo__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            //conta
            if (listtipocontas != null && listtipocontas.Count.isNotZero())
            {
                // The Pagar_Receber restriction is always added and is the last clause in the
                // where text.
                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Pagar_Receber, listtipocontas);
            }

            // Runs the query and returns every matching row; no grouping or totals are computed in
            // this method.
            return db.listJoinClienteAdmCartao();
        }
        #endregion
    }
}
