using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Financeiro_Conta;

namespace BLL
{
    /// <summary>
    /// Saving, reading and settling of accounts as the other BLL classes and the programs call them.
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

        private static Financeiro_ContaRepository linq = new Financeiro_ContaRepository();

        #region recebiveis do caixa

        /// <summary>
        /// True when any receivable is registered (deleted ones aside).
        /// </summary>
        public static bool verifyAny()
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Pagar_Receber)})";
            return existsNotDeleted(db, SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.RECEBER.toStringDescription()));
        }

        /// <summary>
        /// How many open receivables of the type (cheques or cards) the till holds.
        /// </summary>
        public static int countCheques(int filial, int caixa, string tipo) => listIdeRecebiveisSQL(filial, caixa, tipo).Count;

        /// <summary>
        /// The open receivables of the type held in a till, with their clients and card
        /// administrators (an account without administrator keeps an empty one).
        /// </summary>
        private static List<Financeiro_Conta> listRecebiveisCaixa(int filial, int caixa, string tipo)
        {
            var db = new Financeiro_ContaDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.ClienteDR.allFields()}, {db.tbl.AdministradoraCartaoDR.allFields()}";
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo)}";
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
            return db.listJoinClienteAdmCartao();
        }

        /// <summary>
        /// The accounts with those ides and their card administrators.
        /// </summary>
        private static List<Financeiro_Conta> listWithAdministradoraCartao(List<Guid> ides)
        {
            if (ides == null || !ides.Any()) return new List<Financeiro_Conta>();
            var db = new Financeiro_ContaDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.AdministradoraCartaoDR.allFields()}";
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";
            db.where = SqlFilter.inForGuid(() => db.tbl.Ide, ides.Distinct());
            return db.listJoinOnlyAdministradoraCartao();
        }

        private static bool isTipoCartao(Financeiro_Conta conta, AdministradoraCartao.TIPO_CARTAO tipoCartao) =>
            conta.AdministradoraCartao != null && (conta.AdministradoraCartao.Tipo ?? string.Empty).Equals(tipoCartao.toStringDescription());

        /// <summary>
        /// Total value of the open receivables of the type held in a till.
        /// </summary>
        public static decimal calcValorRecebiveis(int filial, int caixa, string tipo) => listRecebiveisCaixa(filial, caixa, tipo).Sum(i => i.Valor);

        /// <summary>
        /// Total value of the picked receivables.
        /// </summary>
        public static decimal calcValorRecebiveis(List<Guid> ides) => listOnlyFinanceiroConta(ides).Where(i => i.Status != Registro.Status.Excluido.toInt()).Sum(i => i.Valor);

        /// <summary>
        /// What the till's open receivables of the type add up to, the balance the till's stored
        /// balance is adjusted to.
        /// </summary>
        public static decimal calcRecebiveisByCaixa(int filial, int caixa, string tipo) => calcValorRecebiveis(filial, caixa, tipo);

        /// <summary>
        /// Total value of the picked card receivables whose administrator is of the card type
        /// (credit or debit).
        /// </summary>
        public static decimal calcValorRecebiveisCartao(List<Guid> ides, AdministradoraCartao.TIPO_CARTAO tipoCartao) =>
            listWithAdministradoraCartao(ides).Where(i => i.Status != Registro.Status.Excluido.toInt() && isTipoCartao(i, tipoCartao)).Sum(i => i.Valor);

        /// <summary>
        /// Total value of the till's open card receivables whose administrator is of the card type.
        /// </summary>
        public static decimal calcValorRecebiveisCartao(int filial, int caixa, string tipo, AdministradoraCartao.TIPO_CARTAO tipoCartao) =>
            listRecebiveisCaixa(filial, caixa, tipo).Where(i => isTipoCartao(i, tipoCartao)).Sum(i => i.Valor);

        /// <summary>
        /// Net value (after the administrator's fee) of the picked receivables, what the bank gets.
        /// </summary>
        public static decimal calcValorLiquidoRecebiveis(List<Guid> ides)
        {
            if (ides == null || !ides.Any()) return decimal.Zero;
            var db = new Financeiro_ContaDAL();
            db.select = $"ISNULL(SUM({SqlFilter.get(() => db.tbl.ValorLiquido)}), 0)";
            db.where = $"({SqlFilter.inForGuid(() => db.tbl.Ide, ides.Distinct())}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };
            return db.calcTotalValorLiquidoRecebiveis();
        }

        /// <summary>
        /// The till's open receivables of the type, for picking which ones leave the till.
        /// </summary>
        public static List<Financeiro_ContaWrapper> listCartoesRetiradaCaixa(int filial, int caixa, string tipo) =>
            listRecebiveisCaixa(filial, caixa, tipo).Select(i => new Financeiro_ContaWrapper { Ide = i.Ide, FC = i }).ToList();

        /// <summary>
        /// True when the account is no longer open (settled or renegotiated).
        /// </summary>
        public static bool verifContaJaBaixada(Guid ide)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Situacao)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, SITUACAO.ABERTA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.exists();
        }

        #endregion

        #region leitura

        /// <summary>
        /// The next control number for a new payable: the highest one given so far plus one.
        /// </summary>
        public static int nextCodigoControle()
        {
            var db = new Financeiro_ContaDAL();
            db.field = SqlFilter.get(() => db.tbl.Controle);
            return db.getLastAll() + 1;
        }

        /// <summary>
        /// The bank slip of the wallet with that "nosso número", with its client; an empty account
        /// when there is none.
        /// </summary>
        public static Financeiro_Conta getByBoleto(Guid carteira, string nossoNumero)
        {
            var db = new Financeiro_ContaDAL();
            db.select = db.tbl.selectJoinCliente();
            db.join = db.tbl.joinCliente();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Conta_Corrente_Carteira__Ide)}) AND ({SqlFilter.equal(() => db.tbl.Nosso_Numero)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Conta_Corrente_Carteira__Ide), SqlDbType.UniqueIdentifier, carteira),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nosso_Numero), SqlDbType.VarChar, nossoNumero),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Vencimento) ?? "";
            return db.listJoinClienteOrderBy().FirstOrDefault() ?? new Financeiro_Conta();
        }

        /// <summary>
        /// The wallet's bank slips issued in the period that were given a "nosso número", with
        /// their clients, for the remittance file.
        /// </summary>
        public static List<Financeiro_Conta> listBoletasProcessadas(Guid carteira, DateTime dataIn, DateTime dataFn)
        {
            var db = new Financeiro_ContaDAL();
            db.select = db.tbl.selectJoinCliente();
            db.join = db.tbl.joinCliente();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Conta_Corrente_Carteira__Ide)}) AND ({SqlFilter.betweenOnlyDate(() => db.tbl.Emissao, "IN", "FN")}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Nosso_Numero)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Conta_Corrente_Carteira__Ide), SqlDbType.UniqueIdentifier, carteira),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao, "IN"), SqlDbType.DateTime, dataIn.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Emissao, "FN"), SqlDbType.DateTime, dataFn.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nosso_Numero), SqlDbType.VarChar, string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = $"{SqlOrderBy.ascending(() => db.tbl.Emissao)}, {SqlOrderBy.ascending(() => db.tbl.Nosso_Numero)}";
            return db.listJoinClienteOrderBy();
        }

        /// <summary>
        /// The account with its client and account plan, for the edit and link windows; an empty
        /// account when there is none.
        /// </summary>
        public static Financeiro_Conta old_get(Guid ide)
        {
            var db = new Financeiro_ContaDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.ClienteDR.allFields()}, {db.tbl.PlanoConta1DR.allFields()}";
            db.join = $@"{db.tbl.joinCliente()}
                         {db.tbl.joinPlanoConta()}";
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Vencimento) ?? "";
            return db.listJoinClientePlanoOrderBy().FirstOrDefault() ?? get(ide);
        }

        #endregion

        #region listas

        /// <summary>
        /// The branch's receivables, with their clients and card administrators, ordered by due
        /// date. Each filter applies only when given: a default date, an empty type or situation,
        /// an empty Guid or a zero code leaves it out.
        /// </summary>
        public static List<Financeiro_Conta> listRecebiveisByTipo(DateTime dataIn, DateTime dataFn, List<string> tipos, Guid cliente, int filial, List<string> situacao = null,
            int plano = 0, string boleto = "", int administradoraCartao = 0, int caixa = 0)
        {
            var db = new Financeiro_ContaDAL();
            db.select = $"{db.tbl.allFields()}, {db.tbl.ClienteDR.allFields()}, {db.tbl.AdministradoraCartaoDR.allFields()}";
            db.join = $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo)}";
            db.where = $"({SqlFilter.equal(() => db.tbl.Pagar_Receber)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, PAGAR_RECEBER.RECEBER.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            if (dataIn.isNotDefaultDate())
            {
                db.where += $" AND ({SqlFilter.greaterEqual(() => db.tbl.Vencimento, IN: "IN")})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, IN: "IN"), SqlDbType.DateTime, dataIn.Date));
            }
            if (dataFn.isNotDefaultDate())
            {
                db.where += $" AND ({SqlFilter.lessEqual(() => db.tbl.Vencimento, IN: "FN")})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Vencimento, IN: "FN"), SqlDbType.DateTime, dataFn.endOfDay()));
            }
            List<string> tiposInformados = (tipos ?? new List<string>()).Where(i => i.isNotEmpty()).ToList();
            if (tiposInformados.Any())
                db.where += $" AND ({SqlFilter.inForString(() => db.tbl.Tipo, tiposInformados)})";
            List<string> situacoesInformadas = (situacao ?? new List<string>()).Where(i => i.isNotEmpty()).ToList();
            if (situacoesInformadas.Any())
                db.where += $" AND ({SqlFilter.inForString(() => db.tbl.Situacao, situacoesInformadas)})";
            if (cliente.isNotEmpty())
                andEqual(db, () => db.tbl.Cli_For__Ide, SqlDbType.UniqueIdentifier, cliente);
            if (filial.isNotZero())
                andEqual(db, () => db.tbl.Filial__Codigo, SqlDbType.Int, filial);
            if (plano.isNotZero())
                andEqual(db, () => db.tbl.Plano_Conta__Codigo, SqlDbType.Int, plano);
            if (boleto.isNotEmpty())
                andEqual(db, () => db.tbl.Nosso_Numero, SqlDbType.VarChar, boleto);
            if (administradoraCartao.isNotZero())
                andEqual(db, () => db.tbl.AdministradoraCartao__Codigo, SqlDbType.Int, administradoraCartao);
            if (caixa.isNotZero())
                andEqual(db, () => db.tbl.Caixa__Codigo, SqlDbType.Int, caixa);

            return db.listJoinClienteAdmCartao().OrderBy(i => i.Vencimento).ToList();
        }

        /// <summary>
        /// Adds to the query the condition that the field equals the value, which travels as a parameter.
        /// </summary>
        private static void andEqual<T>(Financeiro_ContaDAL db, System.Linq.Expressions.Expression<Func<T>> campo, SqlDbType tipo, object valor)
        {
            db.where += $" AND ({SqlFilter.equal(campo)})";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(campo), tipo, valor));
        }

        /// <summary>
        /// The branch's client credits due in the period (of one client when given), as a query
        /// the credit grid pages through.
        /// </summary>
        public static IQueryable<Financeiro_ContaWrapper> listByCredito(int filial, DateTime dataIn, DateTime dataFn, Guid cliente)
        {
            string credito = PAGAR_RECEBER.CREDITO.toStringDescription();
            int excluido = Registro.Status.Excluido.toInt();
            DateTime inicio = dataIn.Date;
            DateTime fim = dataFn.Date.AddDays(1);
            bool todosClientes = cliente.isEmpty();

            var repository = new Financeiro_ContaRepository();
            return repository.list(i => i.FC.Filial__Codigo == filial && i.FC.Pagar_Receber == credito && i.FC.Status != excluido &&
                                        i.FC.Vencimento >= inicio && i.FC.Vencimento < fim &&
                                        (todosClientes || i.FC.Cli_For__Ide == cliente));
        }

        #endregion

        #region save

        /// <summary>
        /// Due date and a value above zero are required of every account typed in.
        /// </summary>
        private static void isValidLancamento(Financeiro_Conta obj)
        {
            if (obj.Vencimento.isDefaultDate()) throw new ExceptionFP("Informe o vencimento.");
            if (obj.Valor.isLessThanEqualToZero()) throw new ExceptionFP("Preencha um valor válido.");
        }

        /// <summary>
        /// Saves a receivable typed in; a bank slip of a wallet gets its "nosso número" on its
        /// first save.
        /// </summary>
        public static Financeiro_Conta saveLancamento(Financeiro_Conta obj)
        {
            isValidLancamento(obj);
            if (obj.Valor_Final.isZero()) obj.Valor_Final = obj.Valor - obj.Desconto + obj.Juros + obj.Multa;
            if (obj.Vencimento_Original.isDefaultDate()) obj.Vencimento_Original = obj.Vencimento;

            save(obj, false);

            if (obj.isBoleto() && obj.Conta_Corrente_Carteira__Ide.isNotEmpty() && obj.Nosso_Numero.isEmpty())
                gerarNossoNumero(obj);

            return obj;
        }

        public static Financeiro_Conta saveLancamentoTransaction(Financeiro_Conta obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                saveLancamento(obj);
                DbHelper.get.Commit();
                return obj;
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Saves one payable in its own transaction.
        /// </summary>
        public static void saveContaPagar(Financeiro_Conta obj) => saveTransactionContaPagar(new List<Financeiro_Conta> { obj });

        /// <summary>
        /// Saves the payables together: all of them or none.
        /// </summary>
        public static void saveTransactionContaPagar(List<Financeiro_Conta> contas)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                foreach (Financeiro_Conta conta in contas)
                {
                    isValidLancamento(conta);
                    if (conta.Vencimento_Original.isDefaultDate()) conta.Vencimento_Original = conta.Vencimento;
                    save(conta, false);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The instalments of a payable, not yet saved (empty Ide): DIVIDIR splits the value over
        /// qtde instalments (the rounding rest goes to the first), REPETIR repeats it; each due date
        /// is intervalo months or days after the one before.
        /// </summary>
        public static List<Financeiro_Conta> genContasPagar(Financeiro_Conta financeiro, TIPO_LANCAMENTO tipoLancamento, TIPO_INTERVALO tipoIntervalo, int intervalo, int qtde)
        {
            if (qtde <= 0) throw new ExceptionFP("Informe a quantidade de parcelas.");
            if (financeiro.Valor.isLessThanEqualToZero()) throw new ExceptionFP("Preencha um valor válido.");

            decimal valorParcela = tipoLancamento == TIPO_LANCAMENTO.DIVIDIR ? Math.Round(financeiro.Valor / qtde, 2) : financeiro.Valor;
            decimal resto = tipoLancamento == TIPO_LANCAMENTO.DIVIDIR ? financeiro.Valor - (valorParcela * qtde) : decimal.Zero;

            var contas = new List<Financeiro_Conta>();
            for (int parcela = 1; parcela <= qtde; parcela++)
            {
                Financeiro_Conta conta = (Financeiro_Conta)financeiro.Clone();
                conta.Ide = Guid.Empty;
                conta.Parcela_Numero = parcela;
                conta.Parcela_Descricao = parcela + "/" + qtde;
                conta.Valor = conta.Valor_Final = valorParcela + (parcela == 1 ? resto : decimal.Zero);
                int deslocamento = intervalo * (parcela - 1);
                conta.Vencimento = conta.Vencimento_Original = tipoIntervalo == TIPO_INTERVALO.DIA ? financeiro.Vencimento.AddDays(deslocamento) : financeiro.Vencimento.AddMonths(deslocamento);
                contas.Add(conta);
            }
            return contas;
        }

        /// <summary>
        /// Writes the movement's document number (NF-e or NFC-e; the table keeps no CF-e column) on
        /// the movement's accounts.
        /// </summary>
        public static void updateNumeroNFeInFinanceiroConnta(Movimento movimento)
        {
            if (movimento.Ide.isEmpty() || movimento.Dados_NFe == null) return;

            var db = new Financeiro_ContaDAL();
            System.Linq.Expressions.Expression<Func<int>> campo;
            if (movimento.Dados_NFe.isNfe()) campo = () => db.tbl.NFe;
            else if (movimento.Dados_NFe.isNfce()) campo = () => db.tbl.NFCe;
            else return;

            db.field = SqlFilter.equalOnlyField(campo);
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Movimento__Ide)}) AND ({SqlFilter.notEqualOnlyField(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(campo), SqlDbType.Int, movimento.Dados_NFe.Numero_Nota),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, movimento.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            db.updateField();
        }

        #endregion

        #region desconto e juros

        /// <summary>
        /// Spreads a discount (eDesconto) or an addition over the accounts: each takes perc percent
        /// of its value, rounded to cents, and the last one takes what the rounding left.
        /// </summary>
        public static void diluirDesconto(List<Financeiro_Conta> contas, decimal perc, decimal valor, bool eDesconto)
        {
            decimal rateadoTotal = decimal.Zero;
            foreach (Financeiro_Conta conta in contas)
            {
                decimal rateado = Math.Round((perc / 100) * conta.Valor, 2);
                rateadoTotal += rateado;
                aplicarDescontoJuros(conta, rateado, eDesconto);
            }

            decimal diferenca = valor - rateadoTotal;
            if (diferenca != decimal.Zero && contas.Any())
            {
                Financeiro_Conta ultima = contas.Last();
                aplicarDescontoJuros(ultima, (eDesconto ? ultima.Desconto : ultima.Juros) + diferenca, eDesconto);
            }
        }

        private static void aplicarDescontoJuros(Financeiro_Conta conta, decimal valor, bool eDesconto)
        {
            if (eDesconto)
            {
                conta.Desconto = valor;
                conta.Desc_Alterado_Manualmente = true;
            }
            else
            {
                conta.Juros = valor;
                conta.Juros_Alterados_Manualmente = true;
            }
            conta.Valor_Final = conta.Valor - conta.Desconto + conta.Juros + conta.Multa;
        }

        /// <summary>
        /// Tries the spread on copies: every account must still be worth at least R$0,01.
        /// </summary>
        public static void validDiluirDesconto(List<Financeiro_Conta> contas, decimal perc, decimal diferenca, bool eDesconto)
        {
            List<Financeiro_Conta> copias = contas.Select(i => (Financeiro_Conta)i.Clone()).ToList();
            diluirDesconto(copias, perc, Math.Abs(diferenca), eDesconto);

            Financeiro_Conta invalida = copias.FirstOrDefault(i => i.Valor_Final.isLessThanEqualToZero());
            if (invalida != null)
                throw new ExceptionFP("Valor da conta deve ser ao menos R$0,01. Vencimento: " + invalida.Vencimento.ToShortDateString());
        }

        /// <summary>
        /// By how many percent the accounts' final value (discounts and interest as they stand)
        /// differs from their value: negative for a discount.
        /// </summary>
        public static decimal calcularPercJurosContas(List<Financeiro_Conta> contas)
        {
            decimal valor = contas.Sum(i => i.Valor);
            if (valor.isZero()) return decimal.Zero;
            return Math.Round((contas.Sum(i => i.getValorFinalCalculadoJurosDesconto()) - valor) / valor * 100, 2);
        }

        /// <summary>
        /// Sets the accounts' discount or interest by hand. With a final total the amount is its
        /// distance from the accounts' value; otherwise valor is the amount. It is spread in
        /// proportion to each value (the rounding rest goes to the last account) and the other
        /// kind of charge is zeroed, so each final value is its value less the discount or plus
        /// the interest.
        /// </summary>
        public static void recalculaValorContas(List<Financeiro_Conta> contas, decimal novoTotalFinal, decimal valor, Entity.Enumerators.FinanceiroContaEnumerators.TipoCalculo tipoCalculo)
        {
            bool juros = tipoCalculo == Entity.Enumerators.FinanceiroContaEnumerators.TipoCalculo.Juros;
            decimal totalValor = contas.Sum(i => i.Valor);
            decimal montante = novoTotalFinal.isGreaterThanZero() ? novoTotalFinal - totalValor : valor;
            if (!juros) montante = Math.Abs(montante);

            decimal rateadoTotal = decimal.Zero;
            for (int i = 0; i < contas.Count; i++)
            {
                Financeiro_Conta conta = contas[i];
                decimal rateado = i == contas.Count - 1 ? montante - rateadoTotal
                                                        : (totalValor.isZero() ? decimal.Zero : Math.Round(montante * conta.Valor / totalValor, 2));
                rateadoTotal += rateado;

                conta.Desc_Cancelado = conta.Juros_Cancelados = false;
                conta.Desc_Alterado_Manualmente = conta.Juros_Alterados_Manualmente = true;
                conta.Desconto = juros ? decimal.Zero : rateado;
                conta.Juros = juros ? rateado : decimal.Zero;
                conta.Multa = decimal.Zero;
                conta.calcValorFinal();
            }
        }

        /// <summary>
        /// Puts back on the accounts, in the same order, the discounts and interest of the copies
        /// taken before they were changed.
        /// </summary>
        public static void resetValoresFinanceiroContaDescontoJuros(List<Financeiro_Conta> copias, List<Financeiro_Conta> contas)
        {
            for (int i = 0; i < contas.Count && i < copias.Count; i++)
            {
                contas[i].Desconto = copias[i].Desconto;
                contas[i].Juros = copias[i].Juros;
                contas[i].Multa = copias[i].Multa;
                contas[i].Valor_Final = copias[i].Valor_Final;
                contas[i].Desc_Cancelado = copias[i].Desc_Cancelado;
                contas[i].Juros_Cancelados = copias[i].Juros_Cancelados;
                contas[i].Desc_Alterado_Manualmente = copias[i].Desc_Alterado_Manualmente;
                contas[i].Juros_Alterados_Manualmente = copias[i].Juros_Alterados_Manualmente;
            }
        }

        /// <summary>
        /// Drops the discounts, interest and fines of the accounts: each is worth its value again.
        /// </summary>
        public static void cancelarJurosEDescontos(List<Financeiro_Conta> contas)
        {
            foreach (Financeiro_Conta conta in contas)
            {
                conta.Desc_Cancelado = conta.Juros_Cancelados = true;
                conta.Desconto = conta.Juros = conta.Multa = decimal.Zero;
                conta.calcValorFinal();
            }
        }

        #endregion

        #region carne

        /// <summary>
        /// The accounts read again with their clients and branch, in due-date order, for printing
        /// the carnet.
        /// </summary>
        public static List<Financeiro_Conta> fillList(List<Financeiro_Conta> contas)
        {
            List<Guid> ides = contas.Select(i => i.Ide).Where(i => i.isNotEmpty()).Distinct().ToList();
            if (!ides.Any()) return contas;

            var db = new Financeiro_ContaDAL();
            db.select = db.tbl.selectJoinCliente();
            db.join = db.tbl.joinCliente();
            db.where = SqlFilter.inForGuid(() => db.tbl.Ide, ides);
            db.orderby = $"{SqlOrderBy.ascending(() => db.tbl.Vencimento)}, {SqlOrderBy.ascending(() => db.tbl.Parcela_Numero)}";
            List<Financeiro_Conta> result = db.listJoinClienteOrderBy();

            var filiais = new Dictionary<int, Filial>();
            foreach (Financeiro_Conta conta in result)
            {
                if (!filiais.ContainsKey(conta.Filial__Codigo)) filiais[conta.Filial__Codigo] = FilialBLL.get(conta.Filial__Codigo);
                conta.Filial = filiais[conta.Filial__Codigo];
            }
            return result;
        }

        /// <summary>
        /// Sample carnet instalments of a sample client of the logged branch, to preview a carnet
        /// layout in the designer. The dates are fixed so the preview stays the same.
        /// </summary>
        public static List<Financeiro_Conta> financeiroMocadoCarne(int length)
        {
            var clienteMocado = new Cli_For
            {
                Nome = "Fulano de Tal",
                Endereco = "Rua Exemplo",
                Numero = "129",
                Bairro = "Centro",
                Cidade = "São Paulo",
                UF = "SP",
                CEP = "12.345-789",
                Fone1 = "30000000",
                Email = "fulano@mail.example"
            };

            var retorno = new List<Financeiro_Conta>();
            for (int i = 1; i <= length; i++)
            {
                retorno.Add(new Financeiro_Conta
                {
                    Filial = Login.get.copyFilial,
                    Cliente = clienteMocado,
                    Pagar_Receber = PAGAR_RECEBER.RECEBER.toStringDescription(),
                    Tipo = TIPO.PARCELAMENTO.toStringDescription(),
                    Tipo_Conta = TIPO_CONTA.CARNET.toStringDescription(),
                    Situacao = SITUACAO.ABERTA.toStringDescription(),
                    Sequencia = 123456,
                    Parcela_Numero = i,
                    Parcela_Descricao = i + "/" + length,
                    Emissao = new DateTime(2020, 1, 1),
                    Vencimento = new DateTime(2020, 1, 1).AddMonths(i),
                    Vencimento_Original = new DateTime(2020, 1, 1).AddMonths(i),
                    Valor = 100.00M,
                    Valor_Final = 100.00M
                });
            }
            return retorno;
        }

        #endregion

        #region credito do cliente

        /// <summary>
        /// The client leaves money in the till as credit: a cash entry of the value in the open
        /// till session and an open credit account of the client, linked to it. With a unit of
        /// work both are saved in it (the caller commits); otherwise in a transaction of their own.
        /// The receipt is printed when asked.
        /// </summary>
        public static Financeiro_Conta gerarCreditoCliente(Funcionario func, decimal valor, Cli_For cliente, Caixa caixa, Financeiro_Caixa_Mov caixaMov, bool imprimir,
            UnitOfWork unitOfWork = null, string descricao = "")
        {
            var conta = new Financeiro_Conta
            {
                Valor = valor,
                Vendedor = func,
                Cliente = cliente,
                Caixa = caixa
            };
            genCreditoCliente(conta, caixaMov, unitOfWork, descricao);

            if (imprimir)
                TicketBLL.printTermica_ComprovanteCreditoCliente(conta, caixaMov, unitOfWork, descricao);

            return conta;
        }

        /// <summary>
        /// Completes the credit account the caller filled (value, employee, client, till) and
        /// saves it with its cash entry, as gerarCreditoCliente does.
        /// </summary>
        public static void generateCreditoCliente(Financeiro_Conta conta, Financeiro_Caixa_Mov caixaMov) => genCreditoCliente(conta, caixaMov, null, "");

        private static void genCreditoCliente(Financeiro_Conta conta, Financeiro_Caixa_Mov caixaMov, UnitOfWork unitOfWork, string descricao)
        {
            if (conta.Valor.isLessThanEqualToZero()) throw new ExceptionFP("Valor de crédito inválido");
            if (conta.Cliente == null || conta.Cliente.Ide.isEmpty()) throw new ExceptionFP("Informe o cliente.");

            string historico = descricao.isNotEmpty() ? descricao : "Crédito cliente " + conta.Cliente.Nome;

            var fin = new Financeiro_Caixa();
            fin.Ide = Guid.NewGuid();
            fin.Filial.Codigo = caixaMov.Filial;
            fin.Caixa.Codigo = caixaMov.CaixaObj.Codigo;
            fin.Usuario_Caixa = conta.Vendedor;
            fin.Movimento_Filial = 0;
            fin.Movimento_Sequencia = 0;
            fin.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.MOVIMENTACAO_MANUAL.toStringDescription();
            fin.Data = DateTime.Now;
            fin.Descricao = historico;
            fin.Dinheiro = conta.Valor.toPositiveValue();
            fin.Caixa_MovIde = caixaMov.Ide;

            DateTime agora = DateTime.Now;
            conta.Ide = conta.Ide.genGuidIfEmpty();
            conta.Filial = Login.get.copyFilial;
            if (conta.Caixa == null || conta.Caixa.Codigo.isZero()) conta.Caixa = caixaMov.CaixaObj;
            conta.Pagar_Receber = PAGAR_RECEBER.CREDITO.toStringDescription();
            conta.Tipo = TIPO.GERAR_CREDITO.toStringDescription();
            conta.Tipo_Conta = TIPO_CONTA.DINHEIRO.toStringDescription();
            conta.Situacao = SITUACAO.ABERTA.toStringDescription();
            conta.Descricao = historico;
            conta.Emissao = conta.Vencimento = conta.Vencimento_Original = agora;
            conta.Valor_Final = conta.Valor;
            conta.Tela_Origem = TELA_LINK.Caixa.ToString();
            conta.Ide_Origem = fin.Ide;
            fin.Financeiro_Conta__Pais.Add(conta.Ide);

            if (unitOfWork != null)
            {
                Financeiro_CaixaBLL.old_save(fin, unitOfWork);
                oldSave(conta, unitOfWork, false);
                return;
            }

            try
            {
                DbHelper.get.BeginTransaction();
                save(conta, false);
                Financeiro_CaixaBLL.save(fin);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Prints again the receipt of a saved client credit (no till session).
        /// </summary>
        public static void imprimirCreditoCliente(Financeiro_Conta creditoCliente)
        {
            if (creditoCliente.Ide.isEmpty()) throw new ExceptionFP("Grave o crédito antes de imprimir.");
            TicketBLL.printTermica_ComprovanteCreditoCliente(creditoCliente, new Financeiro_Caixa_Mov(), null, creditoCliente.Descricao);
        }

        /// <summary>
        /// The client credit used to pay the movement: a read credit barcode must be valid and
        /// unused (codes are checked as they are read, so not again on confirming); a typed value
        /// must be covered by the client's credit balance, as a credit receipt of the movement.
        /// </summary>
        public static void isValidRecebimentoCreditoValor(Movimento movimento, decimal valorCredito, bool codigoBarras, string textoCredito, List<string> historicoCodigos, bool creditoViaConfirmar)
        {
            if (codigoBarras)
            {
                if (!creditoViaConfirmar)
                    Financeiro_Conta.validCreditoClienteDuplicidadeCodigoBarra(textoCredito, movimento.Cli_For, historicoCodigos, valorCredito, false);
                return;
            }

            MovimentoBLL.isValidRecebCredito(movimento, valorCredito);
        }

        #endregion

        #region manutencao

        /// <summary>
        /// The accounts picked for settling: at least one, all still open, all on the same side
        /// (payables or receivables).
        /// </summary>
        public static void isValidContasParaManutencao(List<Financeiro_Conta> contas)
        {
            if (contas == null || !contas.Any()) throw new ExceptionFP("Selecione ao menos uma conta.");

            Financeiro_Conta naoAberta = contas.FirstOrDefault(i => !i.isAberta());
            if (naoAberta != null)
                throw new ExceptionFP("A conta com vencimento em " + naoAberta.Vencimento.ToShortDateString() + " e valor R$ " + naoAberta.Valor.ToString("n") + " não está em aberto.");

            if (contas.Select(i => i.Pagar_Receber).Distinct().Count() > 1)
                throw new ExceptionFP("Selecione somente contas a pagar ou somente contas a receber.");
        }


        /// <summary>
        /// Pays the payables in one transaction: the discount, fine and interest totals are spread
        /// over them by value; each is settled on the payment date against one till entry that
        /// takes the cash (and the third-party cheques handed to the supplier, settled as such);
        /// the part paid from the bank account becomes a debit there; the new instalments become
        /// open payables of the supplier on the account plan.
        /// </summary>
        public static void efetivaPagamentoContaPagarTransaction(List<Financeiro_Conta> contas, ContaBancaria contaCorrente, decimal contaValor, DateTime contaData,
            List<Financeiro_Conta> cheques, List<Movimento_Financeiro> parcelas, Cli_For fornecedor, Funcionario usuario, PlanoConta1 planoConta, Caixa caixa,
            DateTime pagamento, decimal dinheiro, decimal totalContas, decimal totalDesconto, decimal totalMulta, decimal totalJuros)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                isValidContasParaManutencao(contas);
                DateTime dataPagamento = pagamento.isDefaultDate() ? DateTime.Now : pagamento;

                var fin = new Financeiro_Caixa();
                fin.Ide = Guid.NewGuid();
                fin.Filial = Login.get.copyFilial;
                fin.Caixa = caixa;
                fin.Usuario_Caixa = usuario;
                fin.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.PAGAMENTO.toStringDescription();
                fin.Data = DateTime.Now;
                fin.Descricao = "Pagamento de contas";
                fin.Dinheiro = dinheiro.toNegativeValue();
                fin.Cheque = cheques.Sum(i => i.Valor_Final).toNegativeValue();

                string tipoPagamento = dinheiro.isGreaterThanZero() ? TIPO.DINHEIRO.toStringDescription()
                                     : contaValor.isGreaterThanZero() ? TIPO.CONTA_BANCARIA.toStringDescription()
                                     : cheques.Any() ? TIPO.PagamentoFornecedorChequeCliente.toStringDescription()
                                     : TIPO.CONTA_PAGAR.toStringDescription();

                ratearDescontoMultaJuros(contas, totalContas.isZero() ? contas.Sum(i => i.Valor) : totalContas, totalDesconto, totalMulta, totalJuros);
                foreach (Financeiro_Conta conta in contas)
                {
                    quitar(conta, dataPagamento, tipoPagamento, fin.Ide, usuario);
                    fin.Financeiro_Conta__Pais.Add(conta.Ide);
                }

                foreach (Financeiro_Conta cheque in cheques)
                {
                    quitar(cheque, dataPagamento, TIPO.PagamentoFornecedorChequeCliente.toStringDescription(), fin.Ide, usuario);
                    fin.Financeiro_Conta__Pais.Add(cheque.Ide);
                    save(cheque, false);
                }

                foreach (Movimento_Financeiro parcela in parcelas)
                {
                    var novaConta = new Financeiro_Conta
                    {
                        Filial = Login.get.copyFilial,
                        Caixa = caixa,
                        Cliente = fornecedor,
                        Plano_Conta = planoConta,
                        Pagar_Receber = PAGAR_RECEBER.PAGAR.toStringDescription(),
                        Tipo = TIPO.CONTA_PAGAR.toStringDescription(),
                        Tipo_Conta = TIPO_CONTA.OUTRO.toStringDescription(),
                        Situacao = SITUACAO.ABERTA.toStringDescription(),
                        Descricao = "Parcela do pagamento de contas",
                        Emissao = DateTime.Now,
                        Vencimento = parcela.Vencimento,
                        Vencimento_Original = parcela.Vencimento,
                        Valor = parcela.Valor,
                        Valor_Final = parcela.Valor,
                        Parcela_Numero = parcela.Linha,
                        Parcela_Descricao = parcela.Linha + "/" + parcelas.Count,
                        Tela_Origem = TELA_LINK.Caixa.ToString(),
                        Ide_Origem = fin.Ide
                    };
                    save(novaConta, false);
                    fin.Financeiro_Conta__Filhos.Add(novaConta.Ide);
                }

                if (contaValor.isGreaterThanZero())
                    ContaBancariaMovBLL.efetivaPagamentoViaContaCorrente(contas, ref fin, contaCorrente, contaData, contaValor);
                else
                    foreach (Financeiro_Conta conta in contas)
                        save(conta, false);

                Financeiro_CaixaBLL.save(fin);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Receives the receivables in one transaction. Each is settled in full on the payment date
        /// with the discount, interest and fine it carries then; the till entry the caller passes
        /// is filled with what came in (cash less change, cheques, cards) and linked to them; the
        /// cheques, cards and new instalments become open receivables of the client; the part
        /// deposited in the bank account becomes a credit there; the client credit used is taken
        /// from the client's open credits; change the client leaves becomes new credit.
        /// </summary>
        public static void efetivaRecebimentoRecebiveis(List<Financeiro_Conta> contas, Financeiro_Caixa financeiroCaixa, bool transformaTrocoEmCredito, decimal credito,
            ContaBancaria contaBancaria, DateTime contaData, decimal contaValor, decimal creditoDisponivel, List<Movimento_Financeiro> cheques, List<Movimento_Financeiro> cartoes,
            List<Movimento_Financeiro> parcelas, Cli_For cliente, Funcionario vendedor, PlanoConta1 planoConta, Caixa caixa, DateTime pagamento, decimal dinheiro, decimal troco)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                isValidContasParaManutencao(contas);
                if (credito > creditoDisponivel) throw new ExceptionFP("Saldo insuficiente");
                DateTime dataPagamento = pagamento.isDefaultDate() ? DateTime.Now : pagamento;

                financeiroCaixa.Ide = financeiroCaixa.Ide.genGuidIfEmpty();
                financeiroCaixa.Filial = Login.get.copyFilial;
                financeiroCaixa.Caixa = caixa;
                financeiroCaixa.Usuario_Caixa = Login.get.copyUser;
                financeiroCaixa.Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.RECEBIMENTO.toStringDescription();
                financeiroCaixa.Data = DateTime.Now;
                financeiroCaixa.Descricao = "Recebimento de contas";
                financeiroCaixa.Dinheiro = dinheiro - troco;
                financeiroCaixa.Cheque = cheques.Sum(i => i.Valor);
                financeiroCaixa.Cartao = cartoes.Sum(i => i.Valor);

                string tipoRecebimento = dinheiro.isGreaterThanZero() ? TIPO.DINHEIRO.toStringDescription()
                                       : cheques.Any() ? TIPO.CHEQUE.toStringDescription()
                                       : cartoes.Any() ? TIPO.CARTAO.toStringDescription()
                                       : contaValor.isGreaterThanZero() ? TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription()
                                       : credito.isGreaterThanZero() ? TIPO.CREDITO_CLIENTE.toStringDescription()
                                       : TIPO.PARCELAMENTO.toStringDescription();

                foreach (Financeiro_Conta conta in contas)
                {
                    decimal desconto = conta.getDesconto_Calculado, juros = conta.getJuros_Calculado, multa = conta.getMulta_Calculado;
                    decimal valorFinal = conta.getValor_Final_Calculado;
                    conta.Desconto = desconto;
                    conta.Juros = juros;
                    conta.Multa = multa;
                    conta.Valor_Final = valorFinal;
                    quitar(conta, dataPagamento, tipoRecebimento, financeiroCaixa.Ide, Login.get.copyUser);
                    financeiroCaixa.Financeiro_Conta__Pais.Add(conta.Ide);
                }

                var novasContas = cheques.Select(i => genRecebivel(i, TIPO.CHEQUE, cliente, vendedor, planoConta, caixa, financeiroCaixa.Ide, cheques.Count))
                          .Concat(cartoes.Select(i => genRecebivel(i, TIPO.CARTAO, cliente, vendedor, planoConta, caixa, financeiroCaixa.Ide, cartoes.Count)))
                          .Concat(parcelas.Select(i => genRecebivel(i, TIPO.PARCELAMENTO, cliente, vendedor, planoConta, caixa, financeiroCaixa.Ide, parcelas.Count)));
                foreach (Financeiro_Conta novaConta in novasContas.ToList())
                {
                    save(novaConta, false);
                    financeiroCaixa.Financeiro_Conta__Filhos.Add(novaConta.Ide);
                }

                if (contaValor.isGreaterThanZero())
                {
                    var contaBancariaMov = new ContaBancariaMov()
                    {
                        Ide = Guid.NewGuid(),
                        ContaBancaria = contaBancaria,
                        Data = contaData.isDefaultDate() ? DateTime.Now.Date : contaData,
                        Descricao = "Crédito em conta bancária do recebimento de conta(s)",
                        Valor = contaValor
                    };
                    foreach (Financeiro_Conta conta in contas)
                        conta.Link.Add(new Financeiro_Caixa_Link() { Ide_Pai = contaBancariaMov.Ide, Ide_Filho = conta.Ide });
                    financeiroCaixa.Financeiro_Conta__Filhos.Add(contaBancariaMov.Ide);
                    ContaBancariaMovBLL.save(contaBancariaMov);
                }

                foreach (Financeiro_Conta conta in contas)
                    save(conta, false);

                if (credito.isGreaterThanZero())
                    usarCreditoCliente(cliente, credito, financeiroCaixa.Ide, dataPagamento);

                Financeiro_CaixaBLL.save(financeiroCaixa);

                if (transformaTrocoEmCredito && troco.isGreaterThanZero())
                    gerarCreditoCliente(Login.get.copyUser, troco, cliente, caixa, Financeiro_Caixa_MovBLL.getCaixaMovAbertoByCaixa(caixa.Codigo, Login.get.Filial.Codigo), false,
                                        null, "Crédito do troco do recebimento de contas");

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// An open receivable of the client made from a cheque, card or instalment taken in.
        /// </summary>
        private static Financeiro_Conta genRecebivel(Movimento_Financeiro mf, TIPO tipo, Cli_For cliente, Funcionario vendedor, PlanoConta1 planoConta, Caixa caixa, Guid financeiroCaixa, int totalLinhas)
        {
            var conta = new Financeiro_Conta
            {
                Ide = Guid.NewGuid(),
                Filial = Login.get.copyFilial,
                Caixa = caixa,
                Cliente = cliente,
                Vendedor = vendedor,
                Plano_Conta = planoConta,
                Pagar_Receber = PAGAR_RECEBER.RECEBER.toStringDescription(),
                Tipo = tipo.toStringDescription(),
                Tipo_Conta = tipo == TIPO.PARCELAMENTO && mf.Tipo_Parcelamento.isNotEmpty() ? mf.Tipo_Parcelamento : TIPO_CONTA.OUTRO.toStringDescription(),
                Situacao = SITUACAO.ABERTA.toStringDescription(),
                Descricao = "Recebimento de contas",
                Emissao = DateTime.Now,
                Vencimento = mf.Vencimento,
                Vencimento_Original = mf.Vencimento,
                Valor = mf.Valor,
                Valor_Final = mf.Valor,
                Parcela_Numero = mf.Linha,
                Parcela_Descricao = mf.Linha + "/" + totalLinhas,
                AdministradoraCartao = tipo == TIPO.CARTAO ? mf.AdministradoraCartao : new AdministradoraCartao(),
                Cartao_Numero = mf.Cartao_Numero,
                Cheque_Numero = mf.Cheque_Numero,
                Cheque_Agencia = mf.Cheque_Agencia,
                Cheque_Conta = mf.Cheque_Conta,
                Cheque_Terceiro = mf.Cheque_Terceiro,
                Tela_Origem = TELA_LINK.Caixa.ToString(),
                Ide_Origem = financeiroCaixa
            };
            return conta;
        }

        /// <summary>
        /// Takes valor from the client's open credits, oldest first: each credit is used up to its
        /// open part and is settled once nothing is left of it.
        /// </summary>
        private static void usarCreditoCliente(Cli_For cliente, decimal valor, Guid financeiroCaixa, DateTime data)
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

            decimal restante = valor;
            foreach (Financeiro_Conta creditoCliente in db.list().OrderBy(i => i.Emissao))
            {
                if (restante.isLessThanEqualToZero()) break;
                decimal usado = Math.Min(restante, creditoCliente.Valor_Final - creditoCliente.Valor_Quitado);
                if (usado.isLessThanEqualToZero()) continue;

                creditoCliente.Valor_Quitado += usado;
                restante -= usado;
                if (creditoCliente.Valor_Quitado >= creditoCliente.Valor_Final)
                {
                    creditoCliente.Situacao = SITUACAO.QUITADA.toStringDescription();
                    creditoCliente.Quitacao = creditoCliente.Quitacao_Original = data;
                }
                creditoCliente.Tela_Destino = TELA_LINK.Caixa.ToString();
                creditoCliente.Ide_Destino = financeiroCaixa;
                save(creditoCliente, false);
            }

            if (restante.isGreaterThanZero()) throw new ExceptionFP("Saldo insuficiente");
        }

        /// <summary>
        /// Spreads the discount, fine and interest totals over the accounts in proportion to their
        /// values; the last account takes what the rounding left.
        /// </summary>
        private static void ratearDescontoMultaJuros(List<Financeiro_Conta> contas, decimal totalContas, decimal totalDesconto, decimal totalMulta, decimal totalJuros)
        {
            decimal desconto = decimal.Zero, multa = decimal.Zero, juros = decimal.Zero;
            for (int i = 0; i < contas.Count; i++)
            {
                Financeiro_Conta conta = contas[i];
                bool ultima = i == contas.Count - 1;
                decimal fator = totalContas.isZero() ? decimal.Zero : conta.Valor / totalContas;

                conta.Desconto = ultima ? totalDesconto - desconto : Math.Round(totalDesconto * fator, 2);
                conta.Multa = ultima ? totalMulta - multa : Math.Round(totalMulta * fator, 2);
                conta.Juros = ultima ? totalJuros - juros : Math.Round(totalJuros * fator, 2);
                desconto += conta.Desconto;
                multa += conta.Multa;
                juros += conta.Juros;

                conta.Desc_Alterado_Manualmente = conta.Juros_Alterados_Manualmente = true;
                conta.Valor_Final = conta.Valor - conta.Desconto + conta.Multa + conta.Juros;
            }
        }

        /// <summary>
        /// Marks the account settled in full on the date, by the means given, against the till entry.
        /// </summary>
        private static void quitar(Financeiro_Conta conta, DateTime data, string tipoRecebimento, Guid financeiroCaixa, Funcionario usuario)
        {
            conta.Situacao = SITUACAO.QUITADA.toStringDescription();
            conta.Quitacao = data;
            conta.Quitacao_Original = data;
            conta.Valor_Quitado = conta.Valor_Final;
            conta.Tipo_Recebimento = tipoRecebimento;
            conta.Tela_Destino = TELA_LINK.Caixa.ToString();
            conta.Ide_Destino = financeiroCaixa;
            conta.Quitacao_Filial__Codigo = Login.get.Filial.Codigo;
            conta.FuncionarioQuitacao = usuario;
        }

        #endregion

        #region del

        /// <summary>
        /// Removes the account and its links in one transaction; with the bridge on the row is
        /// kept and marked Excluido, so the deletion reaches the server.
        /// </summary>
        public static void del(Guid ide)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                if (!Login.get.BridgeOn)
                {
                    var db = new Financeiro_ContaDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
                    db.del();
                }
                else
                {
                    Financeiro_Conta conta = get(ide);
                    if (conta.Ide.isNotEmpty())
                    {
                        conta.Status = Registro.Status.Excluido.toInt();
                        save(conta, false);
                    }
                }

                Financeiro_Caixa_LinkBLL.delFilhos(ide);

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        #endregion

        #region old (unit of work)

        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void oldSave(Financeiro_Conta obj) => save(obj, false);

        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static Financeiro_Conta oldSave(Financeiro_Conta obj, UnitOfWork unitOfWork, bool gravaRegistroBloqueado)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            obj.setSaveProperties(gravaRegistroBloqueado);

            if (linq.Find(unitOfWork.Context, obj.Ide) == null) linq.Add(obj, unitOfWork.Context);
            else linq.Update(obj, unitOfWork.Context);
            linq.Commit();

            foreach (Financeiro_Caixa_Link link in obj.Link.Where(i => i.Ide_Pai.isNotEmpty() && i.Ide_Filho.isNotEmpty()))
                Financeiro_Caixa_LinkBLL.old_save(link, unitOfWork);

            return obj;
        }

        /// <summary>
        /// The accounts with those ides and their clients, read inside the unit of work.
        /// </summary>
        [Obsolete("Método substituído pelo listOnlyFinanceiroConta(). Necessita refatorar as referências.", false)]
        public static List<Financeiro_Conta> old_getBasico_ContasByIds(List<Guid> ides, UnitOfWork unitOfWork)
        {
            linq.Context = unitOfWork.Context;
            return linq.list(i => ides.Contains(i.Ide)).ToList().Select(i => { i.FC.Cliente = i.Cliente; return i.FC; }).ToList();
        }

        /// <summary>
        /// Moves the open receivables of the type from one till to another, inside the unit of work.
        /// </summary>
        [Obsolete("Método substituído pelo upCaixaRecebiveis(). Necessita refatorar as referências.", false)]
        public static void old_upCaixaRecebiveis(int filialOrigem, int caixaOrigem, int filialDestino, int caixaDestino, string tipo, UnitOfWork unitOfWork) =>
            old_upCaixaRecebiveis(listIdeRecebiveisSQL(filialOrigem, caixaOrigem, tipo), filialDestino, caixaDestino, unitOfWork);

        /// <summary>
        /// Moves the picked receivables to another till, inside the unit of work.
        /// </summary>
        [Obsolete("Método substituído pelo upCaixaRecebiveis(). Necessita refatorar as referências.", false)]
        public static void old_upCaixaRecebiveis(List<Guid> ides, int filialDestino, int caixaDestino, UnitOfWork unitOfWork)
        {
            foreach (Guid ide in ides.Distinct())
                linq.upFilialCaixa(new Financeiro_Conta { Ide = ide, Filial__Codigo = filialDestino, Caixa__Codigo = caixaDestino }, unitOfWork);
        }

        /// <summary>
        /// Writes the settlement the caller put on the account (situation, dates, values, till),
        /// without any till entry, inside the unit of work.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void old_baixarContasSemFinanceiro(Financeiro_Conta conta, UnitOfWork unitOfWork)
        {
            conta.Data_Alteracao = DateTime.Now;
            conta.Quitacao_Filial__Codigo = Login.get.Filial.Codigo;
            conta.FuncionarioQuitacao__Ide = Login.get.User.Ide;
            linq.upBaixarConta(conta, unitOfWork);
        }

        /// <summary>
        /// Settles a bank slip paid as the bank's return file says (payment date and amount already
        /// on it), against the till entry in Ide_Destino, inside the unit of work.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void old_baixarContas(Financeiro_Conta conta, UnitOfWork unitOfWork)
        {
            conta.Situacao = SITUACAO.QUITADA.toStringDescription();
            if (conta.Quitacao.isDefaultDate()) conta.Quitacao = DateTime.Now;
            conta.Quitacao_Original = conta.Quitacao;
            if (conta.Valor_Quitado.isZero()) conta.Valor_Quitado = conta.Valor_Final;
            if (conta.Tipo_Recebimento.isEmpty()) conta.Tipo_Recebimento = conta.Tipo;
            conta.Tela_Destino = TELA_LINK.Caixa.ToString();
            old_baixarContasSemFinanceiro(conta, unitOfWork);
        }

        /// <summary>
        /// Books, inside the unit of work, what came in (or went out, when pagar) for the accounts
        /// being settled against the till entry: a bank-account movement becomes a credit (a debit)
        /// in its account, linked to each account; any other kind becomes an open account of the
        /// client on the account plan, with tipoConta as its Tipo_Conta. Either is listed as a child
        /// of the till entry, which the caller writes afterwards.
        /// </summary>
        [Obsolete("Método substituído pelo efetivaRecebimentoRecebiveis(). Necessita refatorar as referências.", false)]
        public static void old_efetivarManutencao_Conta(Movimento_Financeiro mf, ref Financeiro_Caixa caixa, Cli_For cliente, PlanoConta1 planoConta, DateTime data,
            string tipoConta, bool pagar, List<Financeiro_Conta> contas, UnitOfWork unitOfWork)
        {
            DateTime vencimento = mf.Vencimento.isDefaultDate() ? data : mf.Vencimento;
            if (mf.Tipo.Equals(Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription()))
            {
                var contaBancariaMov = new ContaBancariaMov()
                {
                    Ide = Guid.NewGuid(),
                    ContaBancaria = mf.Conta_Corrente,
                    Data = vencimento.Date,
                    Descricao = pagar ? "Débito em conta bancária do pagamento de conta(s)" : "Crédito em conta bancária do recebimento de conta(s)",
                    Valor = pagar ? mf.Valor * decimal.MinusOne : mf.Valor
                };
                ContaBancariaMovBLL.old_save(contaBancariaMov, unitOfWork);
                foreach (Financeiro_Conta conta in contas)
                    Financeiro_Caixa_LinkBLL.old_save(new Financeiro_Caixa_Link() { Ide = Guid.NewGuid(), Ide_Pai = contaBancariaMov.Ide, Ide_Filho = conta.Ide }, unitOfWork);
                caixa.Financeiro_Conta__Filhos.Add(contaBancariaMov.Ide);
            }
            else
            {
                var novaConta = new Financeiro_Conta
                {
                    Ide = Guid.NewGuid(),
                    Filial = caixa.Filial,
                    Caixa = caixa.Caixa,
                    Cliente = cliente,
                    Plano_Conta = planoConta,
                    Pagar_Receber = (pagar ? PAGAR_RECEBER.PAGAR : PAGAR_RECEBER.RECEBER).toStringDescription(),
                    Tipo = (pagar ? TIPO.CONTA_PAGAR : TIPO.PARCELAMENTO).toStringDescription(),
                    Tipo_Conta = tipoConta,
                    Situacao = SITUACAO.ABERTA.toStringDescription(),
                    Descricao = caixa.Descricao,
                    Emissao = data,
                    Vencimento = vencimento,
                    Vencimento_Original = vencimento,
                    Valor = mf.Valor,
                    Valor_Final = mf.Valor,
                    Parcela_Numero = mf.Linha,
                    Parcela_Descricao = mf.Linha + "/" + mf.Total_Linhas,
                    Tela_Origem = TELA_LINK.Caixa.ToString(),
                    Ide_Origem = caixa.Ide
                };
                oldSave(novaConta, unitOfWork, false);
                caixa.Financeiro_Conta__Filhos.Add(novaConta.Ide);
            }
        }

        #endregion

        #region boleto

        /// <summary>
        /// The bank slips of one account as an HTML page to show and print: empty when the account
        /// is not a slip. The page holds what the account, its wallet and its branch know (payee,
        /// payer, bank, agency and account, "nosso número", due date, value, the wallet's messages);
        /// no bar code is drawn.
        /// </summary>
        public static string genHTMLBoleto(Financeiro_Conta conta)
        {
            if (!conta.isBoleto()) return string.Empty;
            return htmlPagina(new List<Financeiro_Conta> { conta });
        }

        /// <summary>
        /// The bank slips among the accounts of a movement as one HTML page, in instalment order;
        /// empty when it has none.
        /// </summary>
        public static string genHTMLBoletos(Movimento movimento)
        {
            var db = new Financeiro_ContaDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Movimento__Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, movimento.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            List<Financeiro_Conta> boletos = db.list().Where(i => i.isBoleto()).OrderBy(i => i.Parcela_Numero).ToList();
            return boletos.Any() ? htmlPagina(boletos) : string.Empty;
        }

        /// <summary>
        /// Sends the movement's bank slips by e-mail, through the server chosen (Codigo 0 is the
        /// default hosted one).
        /// </summary>
        public static void sendMailBoletos(Movimento movimento, string destinatarios, Servidor_Email servidor) =>
            sendMailBoletos(genHTMLBoletos(movimento), destinatarios, servidor);

        /// <summary>
        /// Sends the bank slip of one account by e-mail; the movement is not read.
        /// </summary>
        public static void sendMailBoletos(Movimento movimento, Financeiro_Conta conta, string destinatarios, Servidor_Email servidor) =>
            sendMailBoletos(genHTMLBoleto(conta), destinatarios, servidor);

        private static void sendMailBoletos(string html, string destinatarios, Servidor_Email servidor)
        {
            if (html.isEmpty()) throw new ExceptionFP("Boletos não encontrados");
            if (servidor == null || servidor.Codigo.isZero())
                Servidor_EmailBLL.sendMailServidorPadrao(html, "Boletos", "Boletos", destinatarios, Login.get.Filial);
            else
                Servidor_EmailBLL.sendMailServidorProprio(servidor, html, "Boletos", destinatarios);
        }

        private static string htmlPagina(List<Financeiro_Conta> boletos)
        {
            var html = new System.Text.StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"><style>table{width:100%;border-collapse:collapse;margin-bottom:24px;page-break-inside:avoid}td{border:1px solid #000;padding:4px;font:12px Arial;vertical-align:top}td small{display:block;font-size:9px}</style></head><body>");
            foreach (Financeiro_Conta conta in boletos)
            {
                Filial filial = FilialBLL.get(conta.Filial__Codigo);
                Cli_For cliente = Cli_ForBLL.get(conta.Cli_For__Ide);
                ContaBancariaCarteira carteira = ContaBancariaCarteiraBLL.get(conta.Conta_Corrente_Carteira__Ide) ?? new ContaBancariaCarteira();
                ContaBancaria contaBancaria = ContaBancariaBLL.get(carteira.ContaBancaria__Ide) ?? new ContaBancaria();
                string nossoNumero = conta.Nosso_Numero.isNotEmpty() ? conta.Nosso_Numero : conta.Boleto_Nosso_Numero + (conta.Boleto_DV.isNotEmpty() ? "-" + conta.Boleto_DV : string.Empty);

                html.Append("<table>");
                html.Append(celulas(2, "Banco", contaBancaria.Banco == null ? string.Empty : contaBancaria.Banco.Codigo.ToString("000") + (contaBancaria.BancoDigito.isNotEmpty() ? "-" + contaBancaria.BancoDigito : string.Empty),
                                       "Vencimento", conta.Vencimento.ToShortDateString()));
                html.Append(celulas(2, "Beneficiário", (filial.Razao.isNotEmpty() ? filial.Razao : filial.Nome) + " - CNPJ " + filial.CNPJ,
                                       "Agência / Código do beneficiário", contaBancaria.Agencia + (contaBancaria.AgenciaDigito.isNotEmpty() ? "-" + contaBancaria.AgenciaDigito : string.Empty) + " / " + contaBancaria.Conta + (contaBancaria.ContaDigito.isNotEmpty() ? "-" + contaBancaria.ContaDigito : string.Empty)));
                html.Append(celulas(2, "Data do documento", conta.Emissao.ToShortDateString(), "Nosso número", nossoNumero));
                html.Append(celulas(2, "Número do documento", conta.Sequencia + (conta.Parcela_Descricao.isNotEmpty() ? " - " + conta.Parcela_Descricao : string.Empty),
                                       "Carteira", carteira.Carteira + (carteira.CarteiraVariacao.isNotEmpty() ? "/" + carteira.CarteiraVariacao : string.Empty)));
                html.Append(celulas(2, "Instruções", string.Join("<br>", new[] { carteira.MensagemBoleto1, carteira.MensagemBoleto2, carteira.MensagemBoleto3 }.Where(i => i.isNotEmpty()).Select(System.Net.WebUtility.HtmlEncode)),
                                       "Valor do documento", conta.Valor_Final.ToString("n2")));
                html.Append(celulas(1, "Pagador", cliente.Nome + (cliente.CNPJ.isNotEmpty() ? " - CPF/CNPJ " + cliente.CNPJ : string.Empty) + (cliente.Endereco.isNotEmpty() ? "<br>" + cliente.Endereco + " - " + cliente.Cidade : string.Empty)));
                html.Append("</table>");
            }
            return html.Append("</body></html>").ToString();
        }

        /// <summary>
        /// One table row of labelled cells (label, value, label, value...); a single pair spans
        /// the whole width.
        /// </summary>
        private static string celulas(int pares, params string[] rotuloValor)
        {
            var row = new System.Text.StringBuilder("<tr>");
            for (int i = 0; i < rotuloValor.Length; i += 2)
                row.Append(pares == 1 ? "<td colspan=\"2\">" : "<td>").Append("<small>").Append(rotuloValor[i]).Append("</small>").Append(rotuloValor[i + 1]).Append("</td>");
            return row.Append("</tr>").ToString();
        }

        #endregion
    }
}
