/*
 * Lists settled receivables for a financial report by configuring one Financeiro_ContaDAL query
 * and running it. The select, join, where and param fields are filled in step by step, and each
 * WHERE condition is paired with a SqlParameter whose name SqlFilter.get derives from the same
 * column (plus a suffix where one is given). Three conditions are always applied: the status, the
 * settlement-date range and the receivable kind. Every other condition is appended only when its
 * report parameter is set. The query runs only at the end, through listJoin, so every condition
 * must be in place before that call.
 */
using DAL.DataRecords;
using DAL;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using System.Collections.Generic;
using Entity;
using DALCore.Databases;
using Entity.Parameters.Reports.Financeiro;

namespace BLL.Reports {
    public class RecebivelPagoRelatorioBLL {
        /// <summary>
        /// Returns the joined Financeiro_Conta rows matching the filters. Parameter, ReportBase,
        /// Filial, Cliente, Cidade, Vendedor and the date range are dereferenced without null
        /// checks, so they must be non-null; only PlanoConta and CentroCusto may be null.
        /// </summary>
        public static List<Entity.Financeiro_Conta> listRecebivelPagoRelatorio(RecebivelPagoRelatorioParameter parameter) {
            var db = new Financeiro_ContaDAL ();

            // The "alteracao" alias on the last editor's columns must match the alias given to the
            // same join below.
            db.select =
                db.tbl.allFields() + ", " +
                db.tbl.ClienteDR.allFields() + ", " +
                db.tbl.VendedorDR.allFields() + ", " +
                db.tbl.FilialDR.allFields() + ", " +
                db.tbl.CaixaDR.allFields() + ", " +
                db.tbl.PlanoConta1DR.allFields() + ", " +
                db.tbl.AdministradoraCartaoDR.allFields() + ", " +
                db.tbl.Funcionario_AlteracaoObjDR.allFields("alteracao");

            // Excludes rows whose Status equals the value bound at the start of db.param, the
            // DESATIVADO status.
            db.where =
                "("+SqlFilter.notEqual(() => db.tbl.Status)+")";

            // Every join is LEFT, so receivables with no customer, salesperson, cash register,
            // branch, account, card operator or last editor still appear, with empty joined data.
            db.join =
                SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.ClienteDR.TABLE_ALIAS,
                    () => db.tbl.Cli_For__Ide,
                    () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS)
                +" \r\n                "
                +SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.VendedorDR.TABLE_ALIAS,
                    () => db.tbl.Vendedor__Ide,
                    () => db.tbl.VendedorDR.Ide)
                +"\r\n                "
                +SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.CaixaDR.TABLE_ALIAS,
                    () => db.tbl.Caixa__Codigo,
                    () => db.tbl.CaixaDR.Codigo)
                +"\r\n                "
                +SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.FilialDR.TABLE_ALIAS,
                    () => db.tbl.Filial__Codigo,
                    () => db.tbl.FilialDR.Codigo)
                +"\r\n                "
                +SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.PlanoConta1DR.TABLE_ALIAS,
                    () => db.tbl.Plano_Conta__Codigo,
                    () => db.tbl.PlanoConta1DR.Codigo)
                +"\r\n                "
                +SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.AdministradoraCartaoDR.TABLE_ALIAS,
                    () => db.tbl.AdministradoraCartao__Codigo,
                    () => db.tbl.AdministradoraCartaoDR.Codigo)
                +"\r\n                "
                +SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT,
                    db.tbl.Funcionario_AlteracaoObjDR.TABLE_ALIAS,
                    () => db.tbl.Funcionario_Alteracao__Ide,
                    () => db.tbl.Funcionario_AlteracaoObjDR.Ide, alias: "alteracao")
                +"\r\n                ";

            // The list is created here, after the where clause, and every later step appends to it
            // with Add. This assignment must therefore come before any of them.
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.DESATIVADO.toInt())
                };

            // The "IN" and "FN" suffixes give the two bounds distinct parameter names. The two Add
            // calls that follow must use the same suffixes.
            db.where += " AND ("+ SqlFilter.between(() => db.tbl.Quitacao, "IN", "FN")+")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
            // The start date is bound as given, while the end date is first passed through
            // endOfDay().
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));

            db.where += " AND ("+SqlFilter.equal(() => db.tbl.Pagar_Receber)+")";
            // The kind is compared as the RECEBER enum's description text, not its numeric value.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), System.Data.SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()));

            // An empty Situacao means no filter on situation.
            if (parameter.Situacao.isNotEmpty()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.Situacao)+")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), System.Data.SqlDbType.VarChar, parameter.Situacao));
            }

            // The condition built depends on Tipo. PR adds a grouped type and instalment-kind
            // condition. CR with a card filter other than ALL adds card conditions. Any other
            // type, including CR with ALL, falls through to a plain equality on Tipo.
            if (parameter.Tipo.isNotEmpty()) {
                if (parameter.Tipo.Equals(Entity.Movimento_Financeiro.TIPO.PR.toStringDescription())) {
                    // The parenthesis opened here is closed after the optional instalment-kind
                    // condition. This keeps both inside one AND group.
                    db.where += "AND (("+SqlFilter.equal(() => db.tbl.Tipo)+")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, parameter.Tipo));
                    // The Tipo_Conta values go into the SQL through inForString, and no parameter
                    // is added for them here.
                    if (parameter.TiposParcelamento.Count.isNotZero()) db.where += "AND ("+SqlFilter.inForString(() => db.tbl.Tipo_Conta, parameter.TiposParcelamento)+")";
                    db.where += ")";
                } else if (parameter.Tipo.Equals(Entity.Movimento_Financeiro.TIPO.CR.toStringDescription()) && !parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.ALL)) {
                    db.where += " AND ("+SqlFilter.equal(() => db.tbl.Tipo)+")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, parameter.Tipo));
                    // INDIVIDUAL with an operator code of 0 matches neither branch, so it filters
                    // only on Tipo.
                    if (parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.INDIVIDUAL) && parameter.AdminCartao.Codigo.isNotZero()) {
                        db.where += " AND ("+SqlFilter.equal(() => db.tbl.AdministradoraCartao__Codigo)+")";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartao__Codigo), System.Data.SqlDbType.Int, parameter.AdminCartao.Codigo));
                    } else if (!parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.INDIVIDUAL)) {
                        // Maps CARTAO_CREDITO or CARTAO_DEBITO to the card-type description stored
                        // on the card operator.
                        string tipoCartao = string.Empty;
                        switch (parameter.TipoCartao) {
                            case Financeiro_Conta.FILTRO_CARTAO.CARTAO_CREDITO: tipoCartao = AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription(); break;
                            case Financeiro_Conta.FILTRO_CARTAO.CARTAO_DEBITO: tipoCartao = AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription(); break;
                        }
                        // This filter tests a column of the LEFT-joined card operator. Rows with
                        // no operator have NULL there and are dropped once the filter is applied.
                        db.where += " AND ("+SqlFilter.equal(() => db.tbl.AdministradoraCartaoDR.Tipo)+")";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartaoDR.Tipo), System.Data.SqlDbType.VarChar, tipoCartao));
                    }
                } else {
                    db.where += " AND ("+SqlFilter.equal(() => db.tbl.Tipo)+")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, parameter.Tipo));
                }
            }

            // A branch code of 0 means all branches.
            if (parameter.ReportBase.Filial.Codigo.isNotZero()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.Filial__Codigo)+")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // Cliente.Ide is bound as a UniqueIdentifier, so a non-empty value must be a GUID.
            if (parameter.Cliente.Ide.isNotEmpty()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.Cli_For__Ide)+")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            // Cidade.Id only decides whether to filter. The match itself is on the joined
            // customer's city name and UF. Receivables with no customer drop out because those
            // columns are NULL.
            if (parameter.Cidade.Id.isNotZero()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.ClienteDR.Cidade)+") AND ("+SqlFilter.equal(() => db.tbl.ClienteDR.UF)+")";
                db.param.AddRange(new List<System.Data.SqlClient.SqlParameter> {
                        SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ClienteDR.Cidade),System.Data.SqlDbType.VarChar,parameter.Cidade.Cidade),
                        SqlDbParameter.create(SqlFilter.get(()=>db.tbl.ClienteDR.UF), System.Data.SqlDbType.VarChar, parameter.Cidade.UF)
                    });
            }

            // Filters by the salesperson stored on the account, not by any field of the joined
            // salesperson row.
            if (parameter.Vendedor.Ide.isNotEmpty()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.Vendedor__Ide)+")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // A null or zero-coded account plan adds no filter.
            if (parameter.PlanoConta != null && parameter.PlanoConta.Codigo.isNotZero()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.Plano_Conta__Codigo)+")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Plano_Conta__Codigo), System.Data.SqlDbType.Int, parameter.PlanoConta.Codigo));
            }

            // Centro_Custo__Ide is filtered on the account row only; no cost-centre table is
            // joined.
            if (parameter.CentroCusto != null && parameter.CentroCusto.Ide.isNotEmpty()) {
                db.where += " AND ("+SqlFilter.equal(() => db.tbl.Centro_Custo__Ide)+")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), System.Data.SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            // Keeps only receivables settled after their due date. Both values are cast to DATE,
            // so times are ignored. A receivable due on the 10th and paid on the 10th at 18:00 is
            // excluded, while one paid on the 11th is included. This clause binds no parameter.
            if (parameter.FiltrarVencidos) {
                db.where += " AND CAST (" + SqlField.tableAndField(() => db.tbl.Quitacao) + " AS DATE) > CAST (" + SqlField.tableAndField(() => db.tbl.Vencimento) + " AS DATE)";
            }

            // Rows come back ordered by the account's last-change timestamp.
            db.orderby = SqlField.tableAndField(() => db.tbl.Data_Alteracao) ?? "";

            // listJoin runs the assembled select, joins, where clause and parameters, and its list
            // is returned unchanged.
            var lstRetorno = db.listJoin();
            
            return lstRetorno;
        }

    }
}
