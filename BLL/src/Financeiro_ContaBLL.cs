/*
 * Builds and runs a filtered query for financial account entries (Financeiro_Conta) of one branch
 * whose due date falls within a given period, with joined client and chart-of-accounts data. A
 * single DAL object collects the select list, joins, a WHERE string and a parameter list, then
 * executes them. Each optional argument appends its own clause plus a matching named parameter
 * only when it carries a value. Results come back ordered by due date.
 */
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public partial class Financeiro_ContaBLL
    {
        public static System.Collections.Generic.List<Financeiro_Conta> listAllFinanceiro
        (int filial, Util.Collections.DateRange periodo, Financeiro_Conta.PAGAR_RECEBER pagarReceber, System.Collections.Generic.List<string> situacao, System.Guid cliente = new System.Guid(), string tipo = "", System.DateTime emissao = new System.DateTime(), System.DateTime entrada = new System.DateTime(),
        int cfop = 0, int nota = 0, int fatura = 0, int plano = 0, int controle = 0, int caixa = 0, CentroCusto centroCusto = null)
        {
            // The DAL instance holds all query pieces until the final list call, so a new instance
            // is created per call and not shared.
            var db = new DAL.Financeiro_ContaDAL();

            // Client and plan fields are selected alongside the entry's own fields so the joined
            // records can be filled from a single query.
            db.select = $@"{db.tbl.allFields()}, 
                           {db.tbl.ClienteDR.allFields()},
                           {db.tbl.PlanoConta1DR.allFields()}";

            db.join = $@"{db.tbl.joinCliente()}
                         {db.tbl.joinPlanoConta()}";

            // Base filters: status must differ from the Excluido value bound below, the branch
            // must match, and Vencimento must lie between the "IN" and "FN" bounds.
            db.where = $@"{SqlFilter.notEqual(() => db.tbl.Status)} AND 
                          {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND 
                          {SqlFilter.betweenOnlyDate(() => db.tbl.Vencimento, null, "IN", "FN")}";

            // Parameter names come from SqlFilter.get with the same property and suffix used in
            // the WHERE fragments, so each placeholder finds its value; changing a suffix on one
            // side only breaks the binding.
            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "IN"), System.Data.SqlDbType.DateTime, periodo.StartDate.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "FN"), System.Data.SqlDbType.DateTime, periodo.EndDate.Date)
            };

            // The pay/receive filter is added only when the enum value has a non-empty
            // description.
            if (pagarReceber.toStringDescription().isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Pagar_Receber);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), System.Data.SqlDbType.VarChar, pagarReceber.toStringDescription()));
            }
            if (tipo.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Tipo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, tipo));
            }

            // Situacao is filtered through inForString, which adds no entry to the parameter list.
            if (situacao != null && situacao.isNotEmpty())
                db.where += " AND " + SqlFilter.inForString(() => db.tbl.Situacao, situacao);
            // The default Guid (all zeros) for cliente leaves the client filter out.
            if (cliente.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, cliente));
            }
            // Each numeric filter uses zero as "not given", so a real code of 0 cannot be searched
            // for.
            if (plano.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Plano_Conta__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Plano_Conta__Codigo), System.Data.SqlDbType.Int, plano));
            }
            if (controle.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Controle);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Controle), System.Data.SqlDbType.Int, controle));
            }
            if (cfop.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.CfopDfe);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CfopDfe), System.Data.SqlDbType.Int, cfop));
            }
            if (nota.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.NotaEntrada);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.NotaEntrada), System.Data.SqlDbType.Int, nota));
            }
            if (fatura.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Fatura);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Fatura), System.Data.SqlDbType.VarChar, fatura));
            }
            // Emissao and entrada are filtered only when isNotDefaultDateCompile accepts them, so
            // leaving the parameter at its default skips the filter; a match is on the exact
            // DateTime bound.
            if (emissao.isNotDefaultDateCompile())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Emissao);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao), System.Data.SqlDbType.DateTime, emissao));
            }
            if (entrada.isNotDefaultDateCompile())
            {
                db.where += $@" AND ({SqlFilter.equal(() => db.tbl.DataHoraEntradaDfe)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataHoraEntradaDfe), System.Data.SqlDbType.DateTime, entrada));
            }
            if (caixa.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Caixa__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo), System.Data.SqlDbType.Int, caixa));
            }
            // A null centroCusto, or one whose Ide is empty, adds no cost-centre filter.
            if (centroCusto != null && centroCusto.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Centro_Custo__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), System.Data.SqlDbType.UniqueIdentifier, centroCusto.Ide));
            }

            // Falls back to an empty string so orderby is never null.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Vencimento) ?? "";
            // Runs the assembled select, joins, filters and ordering, and returns the resulting
            // list.
            return db.listJoinClientePlanoOrderBy();
        }
    }
}
