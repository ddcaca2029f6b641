/*
 * Builds the open-receivables report query on one fresh DAL object and returns the rows it lists.
 * The select, join, where, param and orderby members of that object are filled step by step, and
 * listJoinOrderBy runs the result. Each filter adds a where fragment and a matching SqlParameter
 * together. Both are built from the same field selector and suffix, so a placeholder and its value
 * pair up by name. The where clause starts with the status test, so every later fragment joins on
 * with AND.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using Entity;
using DAL;
using System;
using System.Data;
using Util.Enumerators;
using Util.Extensions;
using DAL.DataRecords;
using Entity.Parameters.Reports.Financeiro;
using DALCore.Databases.SqlRecords;

namespace BLL.Reports
{
    /// <summary>
    /// Holds no state. Each call builds its own DAL object, so separate report requests share
    /// nothing.
    /// </summary>
    public class RelRecebiveisAbertoBLL
    {
        /// <summary>
        /// Builds one parameterized query over financial accounts joined to customer, seller, cash
        /// register, branch, account plan and card issuer, then narrows it by each filter that is
        /// set. The joins are INNER, so an account missing any of these references is not listed;
        /// only the last editor is a LEFT join, read under its "alteracao" alias.
        /// </summary>
        public static List<Financeiro_Conta> listRelRecebivelAberto(RecebivelAbertoRelatorioParameter parameter)
        {
            var db = new Financeiro_ContaDAL();
            db.select = db.tbl.allFields() + @", 
                           " + db.tbl.ClienteDR.allFields() + @", 
                           " + db.tbl.VendedorDR.allFields() + @", 
                           " + db.tbl.FilialDR.allFields() + @", 
                           " + db.tbl.CaixaDR.allFields() + @", 
                           " + db.tbl.PlanoConta1DR.allFields() + @", 
                           " + db.tbl.AdministradoraCartaoDR.allFields() + @", 
                           " + db.tbl.Funcionario_AlteracaoObjDR.allFields("alteracao");

            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS) + @" 
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Vendedor__Ide, () => db.tbl.VendedorDR.Ide) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.CaixaDR.TABLE_ALIAS, () => db.tbl.Caixa__Codigo, () => db.tbl.CaixaDR.Codigo) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.Filial__Codigo, () => db.tbl.FilialDR.Codigo) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PlanoConta1DR.TABLE_ALIAS, () => db.tbl.Plano_Conta__Codigo, () => db.tbl.PlanoConta1DR.Codigo) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Funcionario_AlteracaoObjDR.TABLE_ALIAS, () => db.tbl.Funcionario_Alteracao__Ide, () => db.tbl.Funcionario_AlteracaoObjDR.Ide, alias: "alteracao") + @"
                        ";

            // The list is created here with the status value. Every later filter appends to it
            // rather than replacing it.
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.REMOVIDO.toInt()) };

            // Under due-date grouping, the report date range is not applied at all; only the
            // customer base-day range can narrow the rows. Under any other grouping, the date
            // range bounds emission or due date instead.
            if (!parameter.Agrupamento.Equals(RecebivelAbertoRelatorioParameter.REL_AGRUPAMENTO.VENCIMENTO.toInt()))
            {
                // This compares Agrupamento with the emission report's menu code, not with a
                // REL_AGRUPAMENTO value. Any other non-due-date grouping filters on the due date.
                if (parameter.Agrupamento.Equals(Entity.Reports.MenuReportItem.RecebiveisAbertoPorEmissao.Codigo))
                {
                    db.where += $" AND ({SqlFilter.between(() => db.tbl.Emissao)})";
                    // The "IN" and "FN" suffixes give the start and end bounds distinct parameter
                    // names for the same column.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
                }
                else
                {
                    db.where += $" AND ({SqlFilter.between(() => db.tbl.Vencimento)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate));
                }
            }
            else
            {
                // A bound counts only when it is above zero. For example, StartInt 5 and EndInt 0
                // give Dia_Base >= 5. Both zero add no filter.
                if (parameter.DiaBase.StartInt.isGreaterThanZero() && parameter.DiaBase.EndInt.isGreaterThanZero())
                {
                    db.where += $" AND ({SqlFilter.between(() => db.tbl.ClienteDR.Dia_Base)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Dia_Base, "IN"), SqlDbType.Int, parameter.DiaBase.StartInt));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Dia_Base, "FN"), SqlDbType.Int, parameter.DiaBase.EndInt));
                }
                else if (parameter.DiaBase.StartInt.isGreaterThanZero())
                {
                    db.where += $" AND ({SqlFilter.greaterEqual(() => db.tbl.ClienteDR.Dia_Base)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Dia_Base), SqlDbType.Int, parameter.DiaBase.StartInt));
                }
                else if (parameter.DiaBase.EndInt.isGreaterThanZero())
                {
                    db.where += $" AND ({SqlFilter.lessEqual(() => db.tbl.ClienteDR.Dia_Base)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Dia_Base), SqlDbType.Int, parameter.DiaBase.EndInt));
                }
            }

            // Added unconditionally, so only receivable accounts are listed whatever the
            // parameters hold. The value is the description string of RECEBER.
            db.where += $" AND ({SqlFilter.equal(() => db.tbl.Pagar_Receber)})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()));

            // An empty Situacao means any situation is listed.
            if (parameter.Situacao.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Situacao)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, parameter.Situacao));
            }

            if (parameter.Tipo.isNotEmpty())
            {
                if (parameter.Tipo.Equals(Movimento_Financeiro.TIPO.PARCELAMENTO.toStringDescription()))
                {
                    // Opens two parentheses and closes only one of them. The outer one is closed
                    // either at the end of the Tipo_Conta fragment or by the lone ")" below, so
                    // both branches must keep the count balanced.
                    db.where += $"AND (({SqlFilter.equal(() => db.tbl.Tipo)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.Tipo));

                    // With no instalment kinds chosen, only the Tipo test applies. Otherwise
                    // Tipo_Conta must be one of the listed strings.
                    if (parameter.TiposParcelamento.Count.isNotZero())
                        db.where += $"AND ({SqlFilter.inForString(() => db.tbl.Tipo_Conta, parameter.TiposParcelamento)}))";
                    else
                        db.where += ")";
                }
                else if (parameter.Tipo.Equals(Movimento_Financeiro.TIPO.CARTAO.toStringDescription()) && !parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.NENHUM.toInt()))
                {
                    db.where += $" AND ({SqlFilter.equal(() => db.tbl.Tipo)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.Tipo));

                    // Choosing by issuer with issuer code zero matches neither inner branch, so
                    // only the Tipo test is added.
                    if (parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.POR_ADMINISTRADORA.toInt()) && parameter.AdministradoraCartao.Codigo.isNotZero())
                    {
                        db.where += $" AND ({SqlFilter.equal(() => db.tbl.AdministradoraCartao__Codigo)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartao__Codigo), SqlDbType.Int, parameter.AdministradoraCartao.Codigo));
                    }
                    else if (!parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.POR_ADMINISTRADORA.toInt()))
                    {
                        var tipoAdministradora = string.Empty;

                        // Maps the debit and credit filter options to the matching issuer type
                        // descriptions.
                        if (parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.POR_DEBITO.toInt())) tipoAdministradora = AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription();
                        else if (parameter.TipoCartao.Equals(Financeiro_Conta.FILTRO_CARTAO.POR_CREDITO.toInt())) tipoAdministradora = AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription();

                        // Filters on the joined issuer's Tipo column, which is reachable through
                        // the INNER join on the card issuer.
                        db.where += $" AND ({SqlFilter.equal(() => db.tbl.AdministradoraCartaoDR.Tipo)})";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartaoDR.Tipo), SqlDbType.VarChar, tipoAdministradora));
                    }
                }
                else
                {
                    db.where += $" AND ({SqlFilter.equal(() => db.tbl.Tipo)})";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, parameter.Tipo));
                }
            }

            // Branch code zero means every branch is listed.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Filial__Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo));
            }

            // The customer is chosen by its identifier, sent as a UniqueIdentifier parameter.
            if (parameter.Cliente.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Cli_For__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, parameter.Cliente.Ide));
            }

            // The city is chosen by Id but matched on the customer's city name and UF text
            // columns. Both must match, so a same-named city in another state is excluded.
            if (parameter.Cidade.Id.isNotZero())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ClienteDR.Cidade)}) AND ({SqlFilter.equal(() => db.tbl.ClienteDR.UF)})";
                db.param.AddRange(
                    new List<SqlParameter>() {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Cidade), SqlDbType.VarChar, parameter.Cidade.Cidade),
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.UF), SqlDbType.VarChar, parameter.Cidade.UF)
                    }
                );
            }

            if (parameter.Vendedor.Ide.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Vendedor__Ide)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, parameter.Vendedor.Ide));
            }

            // The value sent is IncluiInativo itself, which is false inside this block. So only
            // customers whose Inativo is false remain. When inactive customers are included, no
            // test is added.
            if (!parameter.IncluiInativo)
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ClienteDR.Inativo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.Inativo), SqlDbType.Bit, parameter.IncluiInativo));
            }

            if (parameter.PlanoConta.Codigo.isNotZero())
            {
                // The "filtro" suffix must be the same in the fragment and in the parameter on the
                // next line, or the placeholder will not find its value.
                db.where += $" AND {SqlFilter.equal(() => db.tbl.Plano_Conta__Codigo, "filtro")}";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Plano_Conta__Codigo, "filtro"), SqlDbType.Int, parameter.PlanoConta.Codigo));
            }

            if (parameter.GrupoCliente.Codigo.isNotZero())
            {
                // The group join is added only when a group is chosen. Because the where tests the
                // group columns, customers without a matching group row drop out despite the LEFT
                // join.
                db.join += SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.ClienteDR.GruposMalaDiretaDR.TABLE_ALIAS, () => db.tbl.ClienteDR.Ide, () => db.tbl.ClienteDR.GruposMalaDiretaDR.Cli_For__Ide);
                // Group links marked removed do not count toward membership.
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Grupo_Mala_Direta)}) AND ({SqlFilter.notEqual(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Status)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Grupo_Mala_Direta), SqlDbType.Int, parameter.GrupoCliente.Codigo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClienteDR.GruposMalaDiretaDR.Status), SqlDbType.Int, Registro.Status.REMOVIDO.toInt()));
            }

            // Invoice order sorts by NFe first and then by NFCe, both ascending.
            if (parameter.Ordem.Equals(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.ORDEM_NOTA_FISCAL))
            {
                db.orderby += SqlOrderBy.ascending(() => db.tbl.NFe) + @",
                                 " + SqlOrderBy.ascending(() => db.tbl.NFCe);
            }
            else if (parameter.Ordem.Equals(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.ORDEM_EMISSAO))
            {
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Emissao);
            }
            else if (parameter.Ordem.Equals(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.ORDEM_VENCIMENTO))
            {
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Vencimento);
            }
            else if (parameter.Ordem.Equals(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.ORDEM_COD_CLIENTE))
            {
                db.orderby += SqlOrderBy.ascending(() => db.tbl.Cliente__Codigo);
            }
            else if (parameter.Ordem.Equals(RecebivelAbertoRelatorioParameter.ORDEM_RECEBIVEIS_ABERTO.ORDEM_NOME_CLIENTE))
            {
                // Customer-name order and the fallback for any other Ordem value produce the same
                // sort.
                db.orderby += SqlOrderBy.ascending(() => db.tbl.ClienteDR.Nome);
            }
            else
            {
                db.orderby += SqlOrderBy.ascending(() => db.tbl.ClienteDR.Nome);
            }

            // Runs the assembled select, joins, filters and ordering with the collected
            // parameters, and returns the rows as Financeiro_Conta objects.
            return db.listJoinOrderBy();
        }
    }
}
