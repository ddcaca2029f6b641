using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Extensions;
using static Entity.Financeiro_Conta;

namespace BLL
{
    /// <summary>
    /// Saving, reading and settling of accounts as the other BLL classes call them.
    /// </summary>
    public partial class Financeiro_ContaBLL
    {
        public static bool valNotExists(Guid ide)
        {
            var db = new Financeiro_ContaDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        /// <summary>
        /// Inserts or updates the account and then writes its links whose both sides are known. A
        /// change to a row locked in bridge mode throws unless gravaRegistroBloqueado is set.
        /// </summary>
        public static void save(Financeiro_Conta obj, bool gravaRegistroBloqueado)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            obj.setSaveProperties(gravaRegistroBloqueado);

            var db = new Financeiro_ContaDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);

            foreach (Financeiro_Caixa_Link link in obj.Link.Where(i => i.Ide_Pai.isNotEmpty() && i.Ide_Filho.isNotEmpty()))
                Financeiro_Caixa_LinkBLL.save(link);
        }

        /// <summary>
        /// Writes the local copy to the bridge server as it is, without touching the save metadata.
        /// </summary>
        public static void saveToBridge(Financeiro_Conta local, Financeiro_Conta servidor)
        {
            var db = new Financeiro_ContaDAL();
            if (servidor == null || servidor.Ide.isEmpty())
                db.insert(local);
            else
                db.update(local);
        }

        /// <summary>
        /// The account with this Ide that is not deleted; an empty account when there is none.
        /// </summary>
        public static Financeiro_Conta get(Guid ide)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.get() ?? new Financeiro_Conta();
        }

        /// <summary>
        /// The account generated for one instalment of a movement: the instalment's line is the
        /// account's Parcela_Numero and its instalment kind the account's Tipo_Conta.
        /// </summary>
        public static Financeiro_Conta get(Guid movimentoIde, int linha, string tipoParcelamento)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Movimento__Ide)}) AND ({SqlFilter.equal(() => db.tbl.Parcela_Numero)}) AND
                          ({SqlFilter.equal(() => db.tbl.Tipo_Conta)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, movimentoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Parcela_Numero), SqlDbType.Int, linha),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Conta), SqlDbType.VarChar, tipoParcelamento),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.get() ?? new Financeiro_Conta();
        }

        public static List<Financeiro_Conta> listByMovimentoOrigem(Guid movimentoIde)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide_Origem)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide_Origem), SqlDbType.UniqueIdentifier, movimentoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.list();
        }

        /// <summary>
        /// The movement's carnet instalments, in instalment order, with their clients.
        /// </summary>
        public static List<Financeiro_Conta> listByMovimentoCarne(Guid movimentoIde)
        {
            var db = new Financeiro_ContaDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.ClienteDR.allFields()}";
            db.join = db.tbl.joinCliente();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Movimento__Ide)}) AND ({SqlFilter.equal(() => db.tbl.Tipo_Conta)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, movimentoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Conta), SqlDbType.VarChar, TIPO_CONTA.CARNET.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Parcela_Numero);
            return db.listJoinClienteOrderBy();
        }

        public static int countFinanceiroContas()
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.Data_Alteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        /// <summary>
        /// One page (BridgeBLL.SKIP, BridgeBLL.TAKE) of the accounts changed in the sync range.
        /// </summary>
        public static List<Financeiro_Conta> listByBridge()
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.between(() => db.tbl.Data_Alteracao)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Id) ?? "";
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }

        /// <summary>
        /// True when the client has an open receivable whose due date has passed.
        /// </summary>
        public static bool checkClienteContaAtraso(Guid cliente)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Cli_For__Ide)}) AND ({SqlFilter.equal(() => db.tbl.Pagar_Receber)}) AND
                          ({SqlFilter.equal(() => db.tbl.Situacao)}) AND ({SqlFilter.less(() => db.tbl.Vencimento)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.RECEBER.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, SITUACAO.ABERTA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento), SqlDbType.DateTime, DateTime.Now.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// What the client still owes: the open part (final value less the amount settled) of the
        /// client's open receivables, of one account type when tipo is given.
        /// </summary>
        public static decimal getTotalDebitoServer(Cli_For cliente, string tipo = "")
        {
            var db = new Financeiro_ContaDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Cli_For__Ide)}) AND ({SqlFilter.equal(() => db.tbl.Pagar_Receber)}) AND
                          ({SqlFilter.equal(() => db.tbl.Situacao)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.RECEBER.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, SITUACAO.ABERTA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            if (tipo.isNotEmpty())
            {
                db.where += $" AND ({SqlFilter.equal(() => db.tbl.Tipo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo));
            }
            return db.list().Sum(i => i.Valor_Final - i.Valor_Quitado);
        }

        /// <summary>
        /// The client's unused credit: the open part of the client's open credit entries. With
        /// conexaoLocal false (bridge mode) it is read from the bridge server.
        /// </summary>
        public static decimal getTotalCreditoServer(Cli_For cliente, bool conexaoLocal)
        {
            if (!conexaoLocal) Connection.Instance.changeToBridge();
            try
            {
                var db = new Financeiro_ContaDAL();
                db.where = $@"({SqlFilter.equal(() => db.tbl.Cli_For__Ide)}) AND ({SqlFilter.equal(() => db.tbl.Pagar_Receber)}) AND
                              ({SqlFilter.equal(() => db.tbl.Situacao)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.CREDITO.toStringDescription()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, SITUACAO.ABERTA.toStringDescription()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
                };
                return db.list().Sum(i => i.Valor_Final - i.Valor_Quitado);
            }
            finally
            {
                if (!conexaoLocal) Connection.Instance.changeToLocal();
            }
        }

        [Obsolete("Método substituído pelo getTotalCreditoServer(). Necessita refatorar as referências.", false)]
        public static decimal old_getTotalCredito(Cli_For cliente, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            return getTotalCreditoServer(cliente, true);
        }

        /// <summary>
        /// Ides of the open receivables of the given type (cheques or cards) held in a till.
        /// </summary>
        public static List<Guid> listIdeRecebiveisSQL(int filial, int caixa, string tipo)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND ({SqlFilter.equal(() => db.tbl.Caixa__Codigo)}) AND
                          ({SqlFilter.equal(() => db.tbl.Tipo)}) AND ({SqlFilter.equal(() => db.tbl.Situacao)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo), SqlDbType.Int, caixa),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, SITUACAO.ABERTA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.listOnlyIdes().Select(i => i.Ide).ToList();
        }

        public static List<Guid> listIdeRecebiveis(int filial, int caixa, string Tipo) => listIdeRecebiveisSQL(filial, caixa, Tipo);

        /// <summary>
        /// Moves the open receivables of the given type from one till to another.
        /// </summary>
        public static void upCaixaRecebiveis(int filialOrigem, int caixaOrigem, int filialDestino, int caixaDestino, string Tipo)
        {
            var db = new Financeiro_ContaDAL();
            db.field = $"{SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo, "destino")}, {SqlFilter.equalOnlyField(() => db.tbl.Caixa__Codigo, "destino")}";
            db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo)}) AND ({SqlFilter.equalOnlyField(() => db.tbl.Caixa__Codigo)}) AND
                          ({SqlFilter.equalOnlyField(() => db.tbl.Tipo)}) AND ({SqlFilter.equalOnlyField(() => db.tbl.Situacao)}) AND ({SqlFilter.notEqualOnlyField(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo, "destino"), SqlDbType.Int, filialDestino),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo, "destino"), SqlDbType.Int, caixaDestino),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filialOrigem),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo), SqlDbType.Int, caixaOrigem),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Tipo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, SITUACAO.ABERTA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.updateField();
        }

        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateIde(db => () => db.tbl.Vendedor__Ide, ideAntigo, ideNovo);
            updateIde(db => () => db.tbl.Funcionario_Alteracao__Ide, ideAntigo, ideNovo);
            updateIde(db => () => db.tbl.FuncionarioQuitacao__Ide, ideAntigo, ideNovo);
        }

        private static void updateIde(Func<Financeiro_ContaDAL, System.Linq.Expressions.Expression<Func<int>>> campo, Guid ideAntigo, Guid ideNovo)
        {
            var db = new Financeiro_ContaDAL();
            var field = campo(db);
            db.field = SqlFilter.equalOnlyField(field);
            db.where = $"({SqlFilter.equalOnlyField(field, "old")})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(field), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(field, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        private static bool existsNotDeleted(Financeiro_ContaDAL db, SqlParameter filtro)
        {
            db.where += $" AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> { filtro, SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };
            return db.exists();
        }

        public static bool verifAnyByCaixa(int caixa)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Caixa__Codigo)})";
            return existsNotDeleted(db, SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo), SqlDbType.Int, caixa));
        }

        public static bool verifAnyByCentroCusto(Guid centroCusto)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Centro_Custo__Ide)})";
            return existsNotDeleted(db, SqlDbParameter.create(SqlFilter.get(() => db.tbl.Centro_Custo__Ide), SqlDbType.UniqueIdentifier, centroCusto));
        }

        public static bool verifAnyByPlanoConta(int planoConta)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Plano_Conta__Codigo)})";
            return existsNotDeleted(db, SqlDbParameter.create(SqlFilter.get(() => db.tbl.Plano_Conta__Codigo), SqlDbType.Int, planoConta));
        }

        public static bool valExisteFinanceiroContaByContaBancariaCarteira(Guid carteira)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Conta_Corrente_Carteira__Ide)})";
            return existsNotDeleted(db, SqlDbParameter.create(SqlFilter.get(() => db.tbl.Conta_Corrente_Carteira__Ide), SqlDbType.UniqueIdentifier, carteira));
        }

        /// <summary>
        /// True when an account still uses the card administrator, so it may not be deleted.
        /// </summary>
        public static bool validDeleteByAdministradoraCartao(int administradora)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.AdministradoraCartao__Codigo)})";
            return existsNotDeleted(db, SqlDbParameter.create(SqlFilter.get(() => db.tbl.AdministradoraCartao__Codigo), SqlDbType.Int, administradora));
        }

        /// <summary>
        /// Marks the account settled by the bank-account movement, on the movement's date and for
        /// its whole final value. The caller saves it.
        /// </summary>
        public static void efetivaQuitacaoForContaBancaria(Financeiro_Conta conta, ContaBancariaMov contaBancariaMov)
        {
            conta.Situacao = SITUACAO.QUITADA.toStringDescription();
            conta.Quitacao = contaBancariaMov.Data;
            conta.Quitacao_Original = contaBancariaMov.Data;
            conta.Valor_Quitado = conta.Valor_Final;
            conta.Tipo_Recebimento = TIPO.CONTA_BANCARIA.toStringDescription();
            conta.Tela_Destino = TELA_LINK.CONTA_BANCARIA_MOV.ToString();
            conta.Ide_Destino = contaBancariaMov.Ide;
            conta.Quitacao_Filial__Codigo = Login.get.Filial.Codigo;
        }

        /// <summary>
        /// Reopens an account settled by a bank-account movement and saves it.
        /// </summary>
        public static void desefetivaQuitacaoForContaBancaria(Financeiro_Conta conta)
        {
            conta.Situacao = SITUACAO.ABERTA.toStringDescription();
            conta.Quitacao = Util.Tool.getDefaultDateTime();
            conta.Quitacao_Original = Util.Tool.getDefaultDateTime();
            conta.Valor_Quitado = 0;
            conta.Tipo_Recebimento = string.Empty;
            conta.Tela_Destino = string.Empty;
            conta.Ide_Destino = Guid.Empty;
            conta.Quitacao_Filial__Codigo = 0;
            save(conta, false);
        }

        /// <summary>
        /// A payable settled in cash out of the till entry fin: to the supplier, on the account
        /// plan, for valor, linked to the till entry.
        /// </summary>
        public static Financeiro_Conta genContaDinheiro(Financeiro_Caixa fin, Caixa caixa, Cli_For fornecedor, PlanoConta1 planoConta, string descricao, decimal valor)
        {
            Guid ide = Guid.NewGuid();
            DateTime agora = DateTime.Now;
            return new Financeiro_Conta
            {
                Ide = ide,
                Filial = Login.get.copyFilial,
                Caixa = caixa,
                Cliente = fornecedor,
                Plano_Conta = planoConta,
                Pagar_Receber = PAGAR_RECEBER.PAGAR.toStringDescription(),
                Tipo = TIPO.DINHEIRO.toStringDescription(),
                Tipo_Conta = TIPO_CONTA.DINHEIRO.toStringDescription(),
                Tipo_Recebimento = TIPO.DINHEIRO.toStringDescription(),
                Situacao = SITUACAO.QUITADA.toStringDescription(),
                Descricao = descricao,
                Emissao = agora,
                Vencimento = agora,
                Vencimento_Original = agora,
                Quitacao = agora,
                Quitacao_Original = agora,
                Valor = valor,
                Valor_Final = valor,
                Valor_Quitado = valor,
                Tela_Origem = TELA_LINK.Caixa.ToString(),
                Ide_Origem = fin.Ide,
                Tela_Destino = TELA_LINK.Caixa.ToString(),
                Ide_Destino = fin.Ide,
                Link = new List<Financeiro_Caixa_Link> { new Financeiro_Caixa_Link { Ide = Guid.NewGuid(), Ide_Pai = ide, Ide_Filho = fin.Ide } }
            };
        }

        /// <summary>
        /// Turns the payment's account into open credit for the movement's client, linked to the
        /// till entry that received the money.
        /// </summary>
        public static Financeiro_Conta gerarFinanceiroContaCreditoCliente(Financeiro_Conta financeiroConta, Movimento_Financeiro movimentoFinanceiro, Guid financeiroCaixaIde, Movimento movimento)
        {
            financeiroConta.Pagar_Receber = PAGAR_RECEBER.CREDITO.toStringDescription();
            financeiroConta.Tipo = TIPO.GERAR_CREDITO.toStringDescription();
            financeiroConta.Situacao = SITUACAO.ABERTA.toStringDescription();
            financeiroConta.Cliente = movimento.Cli_For;
            financeiroConta.Descricao = "Crédito gerado - " + movimento.getSeqOrIde + (movimentoFinanceiro.Descricao.isNotEmpty() ? ". " + movimentoFinanceiro.Descricao : string.Empty);
            if (financeiroCaixaIde.isNotEmpty())
                financeiroConta.Link.Add(new Financeiro_Caixa_Link { Ide = Guid.NewGuid(), Ide_Pai = financeiroConta.Ide, Ide_Filho = financeiroCaixaIde });
            return financeiroConta;
        }

        /// <summary>
        /// Gives the bank slip the next "nosso número" of its wallet and stores the number on both.
        /// </summary>
        public static void gerarNossoNumero(Financeiro_Conta financeiroConta)
        {
            ContaBancariaCarteira carteira = ContaBancariaCarteiraBLL.get(financeiroConta.Conta_Corrente_Carteira__Ide);
            string nossoNumero = (carteira.NossoNumero.toLong() + 1).ToString();

            var dbCarteira = new ContaBancariaCarteiraDAL();
            dbCarteira.field = SqlFilter.equalOnlyField(() => dbCarteira.tbl.NossoNumero);
            dbCarteira.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => dbCarteira.tbl.Ide));
            dbCarteira.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => dbCarteira.tbl.NossoNumero), SqlDbType.VarChar, nossoNumero),
                SqlDbParameter.create(SqlFilter.get(() => dbCarteira.tbl.Ide), SqlDbType.UniqueIdentifier, carteira.Ide)
            };
            dbCarteira.updateField();

            financeiroConta.Nosso_Numero = nossoNumero;
            var db = new Financeiro_ContaDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Nosso_Numero);
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nosso_Numero), SqlDbType.VarChar, nossoNumero),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, financeiroConta.Ide)
            };
            db.updateField();
        }
    }
}
