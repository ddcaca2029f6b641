using DAL;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using System.Collections.Generic;
using System.Data.SqlClient;
using Util;
using Util.Enumerators;
using Util.Extensions;
using DALCore;
using DALCore.Databases;
using static Entity.Financeiro_Conta;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using System.Data;
using DALCore.DataRecords;

namespace BLL.Reports
{
    public class RelContasPagarBLL
    {
        /// <summary>
        /// Monta uma lista de dados do Contas a Pagar
        /// </summary>
        public static List<Financeiro_Conta> listContaRelatorio(RelContaParameter parameter)
        {
            DbRepository<Financeiro_Conta, DAL.DataRecords.Financeiro_ContaDR> db = new Financeiro_ContaDAL();

            // The joined tables' columns are all selected so each entry comes back with its
            // client, seller, branch, cash register, chart of accounts, card operator and last
            // editor data. Each alias here needs a matching join below.
            db.select = db.tbl.allFields() + ", " + db.tbl.ClienteDR.allFields() + ", " +  db.tbl.VendedorDR.allFields() + ", "+ db.tbl.FilialDR.allFields() + ", " + db.tbl.CaixaDR.allFields() + ", " + db.tbl.PlanoConta1DR.allFields() + ", " + db.tbl.AdministradoraCartaoDR.allFields() + ", " + db.tbl.Funcionario_AlteracaoObjDR.allFields("alteracao");

            // The parameter list starts with the deleted status, which matches this first
            // condition. Every later filter appends one condition to where and adds its values to
            // param, so the two must stay in step.
            db.where = $"({SqlFilter.notEqual(() => db.tbl.Status)})";

            // All base joins are LEFT OUTER so that entries lacking a client, seller, cash
            // register, branch, chart of accounts, card operator or last editor are still listed.
            db.join = SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, $"{db.tbl.TABLE_ALIAS}") +
            $" \r\n                {SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Vendedor__Ide, () => db.tbl.VendedorDR.Ide)}" +
            $"\r\n                {SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.Caixa__Codigo, () => db.tbl.CaixaDR.Codigo)}" +
            $"\r\n                {SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.Filial__Codigo, () => db.tbl.FilialDR.Codigo)}" +
            $"\r\n                {SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.PlanoConta1DR.TABLE_ALIAS, () => db.tbl.Plano_Conta__Codigo, () => db.tbl.PlanoConta1DR.Codigo)}" +
            $"\r\n                {SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo)}" +
            $"\r\n                {SqlJoin.join(TIPO_JOIN.LEFT_OUTER, db.tbl.Funcionario_AlteracaoObjDR.TABLE_ALIAS, () => db.tbl.Funcionario_Alteracao__Ide, () => db.tbl.Funcionario_AlteracaoObjDR.Ide, alias: "alteracao")}" +
            $"\r\n                ";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            // Only one date kind filters the range. Any value not matched below falls back to the
            // issue date.
            if (parameter.TipoFiltroData.Equals(RelContaParameter.FILTRO_DATA.Vencimento))
            {
                db.where += $" AND ({SqlFilter.between(() => db.tbl.Vencimento)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                // The end date is moved to the end of its day so that entries timestamped later
                // that day are still included. For example, an end date of 31 March includes an
                // entry at 31 March 18:00.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoFiltroData.Equals(RelContaParameter.FILTRO_DATA.Pagamento))
            {
                db.where += $" AND ({SqlFilter.between(() => db.tbl.Quitacao)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Quitacao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoFiltroData.Equals(RelContaParameter.FILTRO_DATA.DiaBaseCredito))
            {
                // The day-base filter reads a column from the left-joined client, so entries
                // without a client drop out when this date kind is chosen.
                db.where += $" AND ({SqlFilter.between(() => db.tbl.ClienteDR.Dia_Base)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Dia_Base, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Dia_Base, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else if (parameter.TipoFiltroData.Equals(RelContaParameter.FILTRO_DATA.Competencia))
            {
                db.where += $" AND ({SqlFilter.between(() => db.tbl.DataCompetencia)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataCompetencia, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataCompetencia, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }
            else
            {
                db.where += $" AND ({SqlFilter.between(() => db.tbl.Emissao)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()));
            }

            // Only ContasPagar restricts to open payables; every other TIPO value, including
            // ParcelamentoAberto and OperadoraCartaoAberto, falls through to open receivables.
            if (parameter.TipoFinanceiroConta.Equals(TIPO.ContasPagar))
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Pagar_Receber)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.PagarAberto.toStringDescription()));
            }
            else
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Pagar_Receber)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.ReceberAberto.toStringDescription()));
            }

            // An empty Situacao means any status is accepted.
            if (parameter.Situacao.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Situacao)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }

            if (parameter.TipoFinanceiroConta.Equals(TIPO.ParcelamentoAberto) && parameter.Parcelamento.isNotEmpty())
            {
                // This fragment has no leading space, so it relies on the previous fragment ending
                // in a closing parenthesis to keep the SQL valid.
                db.where += $"AND (({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.equal(() => db.tbl.Tipo_Conta)}))";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.TipoFinanceiroConta.toStringDescription()));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Conta), SqlDbType.VarChar, parameter.Parcelamento));
            }
            else if (parameter.TipoFinanceiroConta.Equals(TIPO.OperadoraCartaoAberto) && parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.Todas).Equals(false))
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Tipo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.TipoFinanceiroConta.toStringDescription()));

                // Choosing EspecificoAdmCartao with a zero operator code matches neither this
                // branch nor the next one, so only the Tipo filter applies and every card operator
                // is listed.
                if (parameter.TipoCartao.Equals(FILTRO_CARTAO.EspecificoAdmCartao) && parameter.AdminCartao.Codigo.isNotZero())
                {
                    db.where += $" AND ({SqlFilter.equal(() => db.tbl.AdministradoraCartao__Codigo)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartao__Codigo), SqlDbType.Int, parameter.AdminCartao.Codigo));
                }
                else if (parameter.TipoCartao.Equals(FILTRO_CARTAO.EspecificoAdmCartao).Equals(false))
                {
                    // Only Credito and Debito set a value here; any other FILTRO_CARTAO value that
                    // reaches this point leaves tipo empty and still adds an equality filter on
                    // the operator's Tipo.
                    string tipo = string.Empty;
                    switch (parameter.TipoCartao)
                    {
                        case FILTRO_CARTAO.Credito:
                            tipo = AdministradoraCartao.TIPO_CARTAO.Credito.toStringDescription();
                            break;
                        case FILTRO_CARTAO.Debito:
                            tipo = AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription();
                            break;
                    }

                    db.where += $" AND ({SqlFilter.equal(() => db.tbl.AdministradoraCartaoDR.Tipo)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartaoDR.Tipo), SqlDbType.VarChar, tipo));
                }
            }
            else
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Tipo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.TipoFinanceiroConta.toStringDescription()));
            }

            // A branch code of zero means all branches.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Filial__Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // The supplier filter is applied to Cli_For__Ide, the same column the client join
            // uses, so it works for both payables and receivables.
            if (parameter.Fornecedor.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Cli_For__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Fornecedor.Ide));
            }

            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Vendedor__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // PlanoConta and CentroCusto are checked for null before use, but Fornecedor,
            // Vendedor, Cfop, GrupoCliente and ReportBase.Filial are dereferenced directly.
            if (parameter.PlanoConta != null && parameter.PlanoConta.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Plano_Conta__Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Plano_Conta__Codigo), SqlDbType.Int, parameter.PlanoConta.Codigo));
            }

            if (parameter.CentroCusto != null && parameter.CentroCusto.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Centro_Custo__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, parameter.CentroCusto.Ide));
            }

            if (parameter.SituacaoEntrega.Equals(RelContaParameter.EntregueNaoEntregue.Todos).Equals(false))
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ConfirmacaoEntregue)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ConfirmacaoEntregue), SqlDbType.Bit, parameter.SituacaoEntrega.Equals(RelContaParameter.EntregueNaoEntregue.EntreguesNaoCobradas)));
            }

            if (parameter.ModeloDfe.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ModeloDfe)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ModeloDfe), SqlDbType.Int, parameter.ModeloDfe));
            }

            if (parameter.Cfop.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.CfopDfe)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.CfopDfe), SqlDbType.Int, parameter.Cfop.Codigo));
            }

            if (parameter.GrupoCliente.Codigo.isNotZero())
            {
                // The group join is INNER and is added last, so when a client group is chosen only
                // entries whose client belongs to that group remain. The join condition refers to
                // the client alias, so it must follow the client left join already in db.join.
                db.join += SqlJoin.join(TIPO_JOIN.INNER, db.tbl.ClienteDR.GruposMalaDiretaDR.TABLE_ALIAS, () => db.tbl.ClienteDR.Ide, () => db.tbl.ClienteDR.GruposMalaDiretaDR.Cli_For__Ide, "");
                // Group memberships marked as deleted are excluded the same way deleted entries
                // are excluded.
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Grupo_Mala_Direta)}) AND ({SqlFilter.notEqual(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Status)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Grupo_Mala_Direta), SqlDbType.Int, parameter.GrupoCliente.Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()));
            }

            // Rows are sorted by their last-change time.
            db.orderby = SqlField.tableAndField(() => db.tbl.Data_Alteracao) + "";

            return db.listJoinOrderBy();
        }
    }
}
