/*
 * Finalizes sale (Saída) and entry (Entrada) movements, and undoes them (desefetivar). Finalizing
 * validates the movement, settles which till and till session it belongs to, posts stock,
 * generates accounts plus one Financeiro_Caixa record for the whole movement, stamps the
 * finalization fields in memory and then writes only those columns with a targeted UPDATE. Undoing
 * reverses the posted stock, marks the generated accounts as deleted, writes an opposite till
 * record and stamps the reversal columns. The *Transaction wrappers share one pattern: take a deep
 * clone, run the work inside the DbHelper.get transaction, and on any exception roll back, copy
 * the clone back onto the movement by reflection and rethrow. All paths read the logged-in user
 * and till session from Login.get, and the in-memory stamps must be set before updateEfetivar or
 * updateDesefetivar, because those methods write whatever values the movement holds.
 */
using Entity;
using DAL;
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Net.Mail;
using System.Data.SqlClient;
using Util;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.CustomClasses;
using Util.Exceptions;
using BLL.MovimentoFinanceiroChainOfResponsabilityBLL;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using DAL.Repositorys;
using System.Linq.Expressions;

namespace BLL
{
    public partial class MovimentoBLL
    {

        /// <summary>
        ///     O parametro troco significa troco ou desconto, e será usado caso o total dos financeiros 
        ///     seja diferente do total do movimento, e exista a produto pesavel. Também será definido aqui
        ///     quem deve ser feito o troca ou desconto, dependendo do valor finalidade do movimento financeiro
        ///     que for haver alteração.
        /// </summary>
        public static void efetivarSaida(Movimento movimento, Movimento_Financeiro.TIPO troco, bool verificarEstoque)
        {
            // When the exchange's Ide is known but no Troca object is held, or the one held has an
            // empty Ide, the exchange movement is loaded by that Ide so that hasTroca and the
            // TROCA retyping below work on real data.
            if (movimento.Troca__Ide.isNotEmpty() && (movimento.Troca == null || movimento.Troca.Ide.isEmpty()))
                movimento.Troca = get(movimento.Troca__Ide);

            // Validation runs before setEffectProperties and before anything is written, so a
            // rejected movement is left unchanged.
            isValidEfetivar(movimento, troco);
            movimento.setEffectProperties();

            // The till session is replaced by the open session of the movement's own till and
            // branch whenever it is empty, no session is logged in, or it differs from the
            // logged-in one. For example, a sale saved under session A and finalized where session
            // B is logged in gets the open session of its till. The exchange movement takes the
            // same session so both stay in one till.
            if (movimento.Caixa_MovIde.isEmpty() || Login.get.CaixaMov == null || movimento.Caixa_MovIde.Equals(Login.get.CaixaMov.Ide).isFalse()) {
                movimento.Caixa_MovIde = Financeiro_Caixa_MovBLL.getIdeCaixa_MovAbertoByCaixa(movimento.Caixa.Codigo, movimento.Filial.Codigo);
                if (movimento.hasTroca())
                    movimento.Troca.Caixa_MovIde = movimento.Caixa_MovIde;
            }

            // The till actually in use: the logged-in session's till or, when no session is logged
            // in, the till of the session the movement now points to.
            Caixa caixa_mov = Login.get.CaixaMov?.CaixaObj;
            if ((Login.get.CaixaMov == null || Login.get.CaixaMov.Ide.isEmpty()) && movimento.Caixa_MovIde.isNotEmpty())
                caixa_mov = Financeiro_Caixa_MovBLL.get(movimento.Caixa_MovIde).CaixaObj;

            // With a logged-in session, caixa_mov is that session's till, so a movement registered
            // on another till is moved to the logged-in till, and its exchange moves with it.
            if (Login.get.CaixaMov != null && Login.get.CaixaMov.Ide.isNotEmpty() && movimento.Caixa.Codigo.Equals(caixa_mov.Codigo).isFalse()) {
                movimento.Caixa = Login.get.CaixaMov.CaixaObj;
                if (movimento.hasTroca())
                    movimento.Troca.Caixa = movimento.Caixa;
            }

            // Only cheque and cash may absorb the difference between an exchange credit and the
            // sale.
            List<Movimento_Financeiro.TIPO> validTROCA = new List<Movimento_Financeiro.TIPO> { Movimento_Financeiro.TIPO.CHEQUE, Movimento_Financeiro.TIPO.DINHEIRO };
            // Active TROCA entries are retyped only when troco is cheque or cash and either
            // isTrocaValorMaiorVenda holds, or isTrocaValorMenorVenda holds and troco is cash. So
            // a lower exchange settled by cheque leaves the TROCA entries as they are.
            if (validTROCA.Contains(troco) && movimento.FinanceiroOnlyAtivos.Any(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.TROCA.toStringDescription())) && (movimento.isTrocaValorMaiorVenda() || (movimento.isTrocaValorMenorVenda() && troco.Equals(Movimento_Financeiro.TIPO.DINHEIRO)))) {
                movimento.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.TROCA.toStringDescription())).ToList().ForEach(i => {
                    // Greater with cash becomes DESCONTO, greater with cheque becomes ACRESCIMO,
                    // and the remaining case (lower with cash) takes troco's own description,
                    // DINHEIRO.
                    if (movimento.isTrocaValorMaiorVenda() && troco.Equals(Movimento_Financeiro.TIPO.DINHEIRO))
                        i.Tipo = Movimento_Financeiro.TIPO.DESCONTO.toStringDescription();
                    else if (movimento.isTrocaValorMaiorVenda() && troco.Equals(Movimento_Financeiro.TIPO.CHEQUE))
                        i.Tipo = Movimento_Financeiro.TIPO.ACRESCIMO.toStringDescription();
                    else
                        i.Tipo = troco.toStringDescription();
                });
            }

            // Runs after the retyping, so it sees the entry types just set.
            efetivarGenerateTroca(movimento, troco);

            // The sale path passes the caller's verificarEstoque and true as the third argument;
            // efetivarEntrada passes false for both.
            if (movimento.Operacao.Estoque)
                inventoryAdjustmentProdutos(movimento, verificarEstoque, true);

            if (movimento.Operacao.Financeiro) {
                // A till is initialized only when the movement has no session and
                // valInicializarCaixa allows it for this branch, till and moment.
                if (movimento.Caixa_MovIde.isEmpty() && Financeiro_CaixaBLL.valInicializarCaixa(movimento.Filial.Codigo, movimento.Caixa.Codigo, DateTime.Now))
                    Financeiro_CaixaBLL.setInicializarCaixa(movimento.Filial.Codigo, movimento.Caixa.Codigo, DateTime.Now, movimento.Operador);

                // One till record covers the whole movement. It is handed to gerarFinanceiroConta
                // for each entry and saved once, after the loop.
                Financeiro_Caixa financeiro_Caixa = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Filial = movimento.Filial,
                    Caixa = movimento.Caixa,
                    Usuario_Caixa = movimento.Operador,
                    Movimento__Ide = movimento.Ide,
                    Tipo_Movimentacao = movimento.Operacao.Tipo,
                    Data = DateTime.Now,
                    Descricao = "Saída " + movimento.getSeqOrIde,
                    Caixa_MovIde = movimento.Caixa_MovIde
                };

                // The change amount is the sum of all active entries that are troco or
                // devolve-dinheiro.
                decimal finValorForTroco = movimento.FinanceiroOnlyAtivos.Where(i => i.isTroco() || i.isDevolveDinheiro()).Sum(i => i.Valor);
                // The whole change amount goes to the single largest cash entry. With cash entries
                // of 50 and 30 and change entries of 10, the 50 entry receives 10 and the others
                // 0. With no cash entry, the placeholder has an empty Ide, so no entry matches and
                // every entry receives 0.
                Movimento_Financeiro finValorForTrocoPriority = movimento.FinanceiroOnlyAtivos.Where(i => i.isDinheiro()).OrderByDescending(i => i.Valor).FirstOrDefault() ?? new Movimento_Financeiro();
                foreach (Movimento_Financeiro fin in movimento.FinanceiroOnlyAtivos)
                {
                    // Passed by ref into a fresh local on each iteration, so whatever
                    // gerarFinanceiroConta does to it never carries over to the next entry.
                    decimal _finValorForTroco = (finValorForTrocoPriority.Ide.isNotEmpty() && fin.Ide.Equals(finValorForTrocoPriority.Ide)) ? finValorForTroco : 0;

                    new GeradorMovimentoFinanceiroBLL().gerarFinanceiroConta(fin, movimento, financeiro_Caixa, ref _finValorForTroco);
                }

                Financeiro_CaixaBLL.save(financeiro_Caixa);
            }

            // Efetivado_Data keeps only the date, with the time of day dropped.
            movimento.Efetivado = true;
            movimento.Efetivado_Data = DateTime.Now.Date;
            movimento.Funcionario_Efetivacao = Login.get.copyUser;
            // The stock and financial stamps copy the general ones only for the parts the
            // operation covers. The other part keeps its previous values, and updateEfetivar
            // writes those values too.
            if (movimento.Operacao.Estoque)
            {
                movimento.EfetivadoEstoque = movimento.Efetivado;
                movimento.EfetivadoEstoqueData = movimento.Efetivado_Data;
                movimento.Funcionario_Efetivacao_Estoque = movimento.Funcionario_Efetivacao;
            }

            if (movimento.Operacao.Financeiro)
            {
                movimento.EfetivadoFinanceiro = movimento.Efetivado;
                movimento.EfetivadoFinanceiroData = movimento.Efetivado_Data;
                movimento.Funcionario_Efetivacao_Financeiro = movimento.Funcionario_Efetivacao;
            }

            // Writes the stamps set above, along with Data_Alteracao, which this path leaves at
            // whatever the movement already held.
            updateEfetivar(movimento);

            // Closes the linked table only when the movement carries a non-empty table Ide.
            if (movimento.Movimento_Mesa.Ide != Guid.Empty)
                Movimento_MesaBLL.fechar(movimento.Movimento_Mesa);

            #region LOG

            LogBLL.save(Tipo.Gravar, Tela.Liberar_Venda.logPermitiu($"Efetivou Saída {movimento.getSeqOrIde} Filial {movimento.Filial.Codigo}"), Tela.Saida, movimento.Ide);

            #endregion
        }

        /// <summary>
        ///     O parametro troco significa troco ou desconto, e será usado caso o total dos financeiros 
        ///     seja diferente do total do movimento, e exista a produto pesavel. Também será definido aqui
        ///     quem deve ser feito o troca ou desconto, dependendo do valor finalidade do movimento financeiro
        ///     que for haver alteração.
        /// </summary>
        public static void efetivarSaidaTransaction(Movimento movimento, Movimento_Financeiro.TIPO troco, bool verificarEstoque)
        {
            // The snapshot is taken before any work, so it holds the state the caller passed in.
            Movimento clone = movimento.deepCloneByExpressionTree();
            try
            {
                DbHelper.get.BeginTransaction();
                efetivarSaida(movimento, troco, verificarEstoque);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                // The database rollback does not touch the object in memory, so the properties
                // changed during efetivarSaida are put back from the snapshot.
                revertEfetivarMovimento(movimento, clone);
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// Persists finalization through MovimentoRepository inside its own UnitOfWork, rather than
        /// the DbHelper.get transaction used by the other wrappers.
        /// </summary>
        public static void saveEfetivar(Movimento obj)
        {
            MovimentoRepository movimentoRepository = new MovimentoRepository();
            // Effect properties are set before the transaction opens, so a rollback leaves them
            // set on obj.
            obj.setEffectProperties();

            UnitOfWork uof = null;
            try
            {
                uof = new UnitOfWork();
                uof.BeginTransaction();

                movimentoRepository.efetivar(obj, uof);

                uof.CommitAndSave();
            }
            catch
            {
                // uof stays null if the UnitOfWork constructor throws, so the rollback is skipped
                // in that case.
                if (uof != null)
                    uof.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Same clone, transaction and revert pattern as efetivarSaidaTransaction. On success it
        /// returns the same instance it received.
        /// </summary>
        public static Movimento saveEntradaTransaction(Movimento movimentoEntrada)
        {
            Movimento clone = movimentoEntrada.deepCloneByExpressionTree();
            try
            {
                DbHelper.get.BeginTransaction();
                saveEntrada(movimentoEntrada);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                revertEfetivarMovimento(movimentoEntrada, clone);
                throw;
            }
            return movimentoEntrada;
        }

        public static void saveEntrada(Movimento selObj)
        {
            // Saves the entry first, so it exists before any finalization step reads or updates
            // it.
            save(selObj, true, false, true);
            LogBLL.save(Tipo.Gravar, Tela.Entrada.logGravou(selObj.getSeqOrIde), Tela.Entrada);
            // Only entries that move stock with no financial part are finalized right away. An
            // entry with a financial part stays saved but not finalized here.
            if (selObj.Operacao.Financeiro.isFalse() && selObj.Operacao.Estoque.isTrue())
                efetivarEntrada(selObj);
        }

        public static void efetivarEntrada(Movimento movimento, bool skipDescontoAndCusto = false, bool adicionarDifalAntecipacaoIcmsCusto = false)
        {
            // isEfetivado is called only while the movement is not yet finalized.
            if (movimento.isNotEfetivado())
                isEfetivado(movimento);

            movimento.setEffectProperties();

            // skipDescontoAndCusto and adicionarDifalAntecipacaoIcmsCusto are passed through
            // unchanged to the stock adjustment.
            if (movimento.Operacao.Estoque)
                inventoryAdjustmentProdutos(movimento, false, false, skipDescontoAndCusto: skipDescontoAndCusto, adicionarDifalAntecipacaoIcmsCusto: adicionarDifalAntecipacaoIcmsCusto);

            if (movimento.Operacao.Financeiro) {
                // By this point the stock has already been adjusted. Outside
                // saveEntradaTransaction, this exception leaves that adjustment in place.
                if (movimento.Total_Final.isLessThanEqualToZero())
                    throw new ExceptionFP("Valor final não pode ser menor ou igual a 0.");

                if (movimento.Caixa_MovIde.isEmpty() && Financeiro_CaixaBLL.valInicializarCaixa(movimento.Filial.Codigo, movimento.Caixa.Codigo, DateTime.Now))
                    Financeiro_CaixaBLL.setInicializarCaixa(movimento.Filial.Codigo, movimento.Caixa.Codigo, DateTime.Now, movimento.Operador);

                // Unlike the sale path, the till record prefers the logged-in session's Ide and
                // falls back to the movement's own session.
                Financeiro_Caixa financeiro_Caixa = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Filial = movimento.Filial,
                    Caixa = movimento.Caixa,
                    Usuario_Caixa = movimento.Operador,
                    Movimento__Ide = movimento.Ide,
                    Tipo_Movimentacao = movimento.Operacao.Tipo,
                    Data = DateTime.Now,
                    Descricao = "Entrada " + movimento.getSeqOrIde,
                    Caixa_MovIde = Login.get.CaixaMov == null || Login.get.CaixaMov.Ide.isEmpty() ? movimento.Caixa_MovIde : Login.get.CaixaMov.Ide
                };

                // Walks every financial entry of the movement, not only the active ones as the
                // sale path does.
                foreach (Movimento_Financeiro fin in movimento.Financeiro)
                {
                    decimal finValorForTroco = 0;
                    // A non-receivable entry gets the sum of active TROCA and SUPRIMENTO_MESA
                    // entries that are not receivables. A receivable gets the sum of active
                    // SUPRIMENTO_MESA receivables. With TROCA 20 non-receivable and
                    // SUPRIMENTO_MESA 5 receivable, each non-receivable entry gets 20 and each
                    // receivable gets 5, so every entry receives the full sum instead of a single
                    // one.
                    if (fin.Finalidade.Equals(Movimento_Financeiro.FINALIDADE.CONTA_RECEBER.toInt()).isFalse())
                    {
                        List<string> tipoMovFinanceiroForTroco = new List<string> { Movimento_Financeiro.TIPO.TROCA.toStringDescription(), Movimento_Financeiro.TIPO.SUPRIMENTO_MESA.toStringDescription() };
                        finValorForTroco = movimento.FinanceiroOnlyAtivos.Where(i => tipoMovFinanceiroForTroco.Contains(i.Tipo) && i.Finalidade.Equals(Movimento_Financeiro.FINALIDADE.CONTA_RECEBER.toInt()).isFalse()).Sum(i => i.Valor);
                    }
                    else
                        finValorForTroco = movimento.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.SUPRIMENTO_MESA.toStringDescription()) && i.Finalidade.Equals(Movimento_Financeiro.FINALIDADE.CONTA_RECEBER.toInt())).Sum(i => i.Valor);

                    new GeradorMovimentoFinanceiroBLL().gerarFinanceiroConta(fin, movimento, financeiro_Caixa, ref finValorForTroco);
                }

                // Multiplica por -1 porque na entrada vai somente baixas 
                financeiro_Caixa.Dinheiro = financeiro_Caixa.Dinheiro * -1;
                financeiro_Caixa.Cheque = financeiro_Caixa.Cheque * -1;
                financeiro_Caixa.Cartao = financeiro_Caixa.Cartao * -1;
                financeiro_Caixa.Cartao_Credito = financeiro_Caixa.Cartao_Credito * -1;
                financeiro_Caixa.Cartao_Debito = financeiro_Caixa.Cartao_Debito * -1;
                financeiro_Caixa.Parcelamento_Boleto = financeiro_Caixa.Parcelamento_Boleto * -1;
                financeiro_Caixa.Parcelamento_Carne = financeiro_Caixa.Parcelamento_Carne * -1;
                financeiro_Caixa.Parcelamento_Carteira = financeiro_Caixa.Parcelamento_Carteira * -1;
                financeiro_Caixa.Outros = financeiro_Caixa.Outros * -1;

                Financeiro_CaixaBLL.save(financeiro_Caixa);
            }

            // Here Data_Alteracao is refreshed before updateEfetivar writes it. The log entry
            // below is saved before the update, the reverse of the sale path.
            movimento.Data_Alteracao = DateTime.Now;
            movimento.Efetivado = true;
            movimento.Efetivado_Data = DateTime.Now.Date;
            movimento.Funcionario_Efetivacao = Login.get.copyUser;

            if (movimento.Operacao.Estoque) {
                movimento.EfetivadoEstoque = movimento.Efetivado;
                movimento.EfetivadoEstoqueData = movimento.Efetivado_Data;
                movimento.Funcionario_Efetivacao_Estoque = movimento.Funcionario_Efetivacao;
            }

            if (movimento.Operacao.Financeiro) {
                movimento.EfetivadoFinanceiro = movimento.Efetivado;
                movimento.EfetivadoFinanceiroData = movimento.Efetivado_Data;
                movimento.Funcionario_Efetivacao_Financeiro = movimento.Funcionario_Efetivacao;
            }

            #region LOG

            LogBLL.save(Tipo.Gravar, Tela.Liberar_Venda.logPermitiu($"Efetivou Entrada {movimento.getSeqOrIde} Filial {movimento.Filial.Codigo}"), Tela.Entrada, movimento.Ide);

            #endregion

            updateEfetivar(movimento);
        }

        /// <summary>
        /// Updates only the finalization columns of the row matched by Ide. Each column in the
        /// field list needs a parameter with the same name in param, so adding a column means
        /// touching both lists.
        /// </summary>
        public static void updateEfetivar(Movimento obj)
        {
            MovimentoDAL db = new MovimentoDAL();
            // Each equalOnlyField yields a column = parameter pair for the SET clause, built from
            // the member expression on db.tbl.
            db.field = $@"
                         {SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Data)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Por)},
                         {SqlFilter.equalOnlyField(() => db.tbl.EfetivadoEstoque)},
                         {SqlFilter.equalOnlyField(() => db.tbl.EfetivadoEstoquePor)},
                         {SqlFilter.equalOnlyField(() => db.tbl.EfetivadoEstoqueData)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Caixa__Codigo)},
                         {SqlFilter.equalOnlyField(() => db.tbl.EfetivadoFinanceiro)},
                         {SqlFilter.equalOnlyField(() => db.tbl.EfetivadoFinanceiroPor)},
                         {SqlFilter.equalOnlyField(() => db.tbl.EfetivadoFinanceiroData)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Caixa_MovIde)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Machine_Name)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Versao)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Machine_Mac)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Por__Ide)},
						 {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Estoque_Por__Ide)},
						 {SqlFilter.equalOnlyField(() => db.tbl.Efetivado_Financeiro_Por__Ide)}
                         ";
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            // Values come from obj as it is now, so callers must set the stamps before calling.
            // The *_Por and *_Por__Ide columns are read from obj's matching properties.
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), SqlDbType.Bit, obj.Efetivado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Data), SqlDbType.DateTime, obj.Efetivado_Data),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Por), SqlDbType.Int, obj.Efetivado_Por),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoEstoque), SqlDbType.Bit, obj.EfetivadoEstoque),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoEstoquePor), SqlDbType.Int, obj.EfetivadoEstoquePor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoEstoqueData), SqlDbType.DateTime, obj.EfetivadoEstoqueData),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo), SqlDbType.Int, obj.Caixa__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoFinanceiro), SqlDbType.Bit, obj.EfetivadoFinanceiro),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoFinanceiroPor), SqlDbType.Int, obj.EfetivadoFinanceiroPor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EfetivadoFinanceiroData), SqlDbType.DateTime, obj.EfetivadoFinanceiroData),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa_MovIde), SqlDbType.UniqueIdentifier, obj.Caixa_MovIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Machine_Name), SqlDbType.VarChar, obj.Efetivado_Machine_Name),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Versao), SqlDbType.VarChar, obj.Efetivado_Versao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Machine_Mac), SqlDbType.VarChar, obj.Efetivado_Machine_Mac),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Por__Ide), SqlDbType.UniqueIdentifier, obj.Efetivado_Por__Ide),
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Estoque_Por__Ide), SqlDbType.UniqueIdentifier, obj.Efetivado_Estoque_Por__Ide),
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado_Financeiro_Por__Ide), SqlDbType.UniqueIdentifier, obj.Efetivado_Financeiro_Por__Ide),
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            // Executes the UPDATE built from field, where and param.
            db.updateField();
        }

        /// <summary>
        /// Undoes a finalized sale in one transaction. On failure the database is rolled back and
        /// the in-memory movement is restored from a snapshot taken before the work started.
        /// </summary>
        public static void desefetivarSaidaTransaction(Movimento movimento, Tela tela, bool validarDesefetivacao = true)
        {
            Movimento clone = movimento.deepCloneByExpressionTree();
            try
            {
                DbHelper.get.BeginTransaction();
                desefetivarSaida(movimento, tela, validarDesefetivacao);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                // Restores the movement from the pre-reversal snapshot before rethrowing.
                revertEfetivarMovimento(movimento, clone);
                throw;
            }
        }

        /// <summary>
        /// Undoes a finalized sale: the stock of its posted items comes back, the accounts it
        /// generated are removed, the till gets the opposite entry and the movement is marked
        /// desefetivado.
        /// </summary>
        public static void desefetivarSaida(Movimento movimento, Tela tela, bool validarDesefetivacao = true)
        {
            // true selects the sale direction: stock returns, and the till values are negated.
            desefetivar(movimento, tela, validarDesefetivacao, true);
        }

        /// <summary>
        /// Undoes a finalized entry the same way as desefetivarSaida; the stock that came in goes
        /// out again.
        /// </summary>
        public static void desefetivarEntrada(Movimento movimento, Tela tela = null, bool validarDesefetivacao = true)
        {
            // A null tela falls back to the entry screen for the log.
            desefetivar(movimento, tela ?? Tela.Entrada, validarDesefetivacao, false);
        }

        /// <summary>
        /// Shared reversal for sales and entries. The saida flag sets the stock direction, the till
        /// sign and the log and till texts. Validation can be skipped by callers that have already
        /// checked.
        /// </summary>
        private static void desefetivar(Movimento movimento, Tela tela, bool validarDesefetivacao, bool saida)
        {
            if (validarDesefetivacao)
                isValidDesefetivar(movimento);

            // Defect properties are set before any reversal work, as setEffectProperties is on the
            // finalize path.
            movimento.setDefectProperties();

            // Only items whose stock was posted and not yet taken back are reversed, in the
            // opposite direction of the original posting.
            if (movimento.Operacao.Estoque)
                foreach (var movProd in movimento.ProdutosOnlyEntradaSaida.Where(i => i.Efetivado_Estoque && !i.Desefetivado_Estoque).ToList())
                    Estoque_AtualBLL.inventoryAdjustment(movimento, movProd, false, !saida, false, estorno: true);

            if (movimento.Operacao.Financeiro)
            {
                // The accounts whose origin is this movement are not deleted as rows. Each is
                // saved with Status Excluido.
                foreach (var conta in Financeiro_ContaBLL.listByMovimentoOrigem(movimento.Ide))
                {
                    conta.Status = Util.Enumerators.Registro.Status.Excluido.toInt();
                    Financeiro_ContaBLL.save(conta, false);
                }

                // Login.get.CaixaMov is dereferenced directly here, so a till session object must
                // be logged in. The till user is the logged-in user rather than the movement's
                // operator.
                Financeiro_Caixa financeiro_Caixa = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Filial = movimento.Filial,
                    Caixa = movimento.Caixa,
                    Usuario_Caixa = Login.get.copyUser,
                    Movimento__Ide = movimento.Ide,
                    Tipo_Movimentacao = movimento.Operacao.Tipo,
                    Data = DateTime.Now,
                    Descricao = (saida ? "Desefetivação Saída " : "Desefetivação Entrada ") + movimento.getSeqOrIde,
                    Caixa_MovIde = Login.get.CaixaMov.Ide.isEmpty() ? movimento.Caixa_MovIde : Login.get.CaixaMov.Ide
                };

                // The totals are built from active entries only, through
                // fillValoresCaixaByMovimentoFinanceiro with its last argument set to true.
                foreach (Movimento_Financeiro fin in movimento.FinanceiroOnlyAtivos)
                    Financeiro_CaixaBLL.fillValoresCaixaByMovimentoFinanceiro(financeiro_Caixa, fin, movimento, true);

                // A sale put these values into the till, so taking it back subtracts them; an
                // entry had subtracted them, so they come back as they are.
                if (saida)
                {
                    // A sale that put 100 in cash gives a reversal record of -100 in cash.
                    financeiro_Caixa.Dinheiro = financeiro_Caixa.Dinheiro * -1;
                    financeiro_Caixa.Cheque = financeiro_Caixa.Cheque * -1;
                    financeiro_Caixa.Cartao = financeiro_Caixa.Cartao * -1;
                    financeiro_Caixa.Cartao_Credito = financeiro_Caixa.Cartao_Credito * -1;
                    financeiro_Caixa.Cartao_Debito = financeiro_Caixa.Cartao_Debito * -1;
                    financeiro_Caixa.Parcelamento_Boleto = financeiro_Caixa.Parcelamento_Boleto * -1;
                    financeiro_Caixa.Parcelamento_Carne = financeiro_Caixa.Parcelamento_Carne * -1;
                    financeiro_Caixa.Parcelamento_Carteira = financeiro_Caixa.Parcelamento_Carteira * -1;
                    financeiro_Caixa.Outros = financeiro_Caixa.Outros * -1;
                }

                Financeiro_CaixaBLL.save(financeiro_Caixa);
            }

            // Desefetivado_Data keeps the full timestamp, unlike Efetivado_Data, which keeps only
            // the date.
            movimento.Data_Alteracao = DateTime.Now;
            movimento.Desefetivado = true;
            movimento.Desefetivado_Data = DateTime.Now;
            movimento.Funcionario_Desefetivacao = Login.get.copyUser;

            // Must run after the stamps above, since it writes the values the movement holds.
            updateDesefetivar(movimento);

            LogBLL.save(Tipo.Gravar, tela.logPermitiu($"Desefetivou {(saida ? "Saída" : "Entrada")} {movimento.getSeqOrIde} Filial {movimento.Filial.Codigo}"), tela, movimento.Ide);
        }

        /// <summary>
        /// Writes only the reversal columns of one movement, matched by Ide.
        /// </summary>
        private static void updateDesefetivar(Movimento obj)
        {
            MovimentoDAL db = new MovimentoDAL();
            db.field = $@"
                         {SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Data)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Por)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Por__Ide)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Machine_Name)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Versao)},
                         {SqlFilter.equalOnlyField(() => db.tbl.Desefetivado_Machine_Mac)}
                         ";
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), SqlDbType.Bit, obj.Desefetivado),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Data), SqlDbType.DateTime, obj.Desefetivado_Data),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Por), SqlDbType.Int, obj.Desefetivado_Por),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Por__Ide), SqlDbType.UniqueIdentifier, obj.Desefetivado_Por__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Machine_Name), SqlDbType.VarChar, obj.Desefetivado_Machine_Name ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Versao), SqlDbType.VarChar, obj.Desefetivado_Versao ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado_Machine_Mac), SqlDbType.VarChar, obj.Desefetivado_Machine_Mac ?? string.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// Puts back on the movement every value held by the snapshot taken before a finalization
        /// that failed, so the caller keeps working with the state it had.
        /// </summary>
        public static void revertEfetivarMovimento(Movimento movimento, Movimento clone)
        {
            // Only public, readable and writable, non-indexed properties are copied. Get-only
            // properties are skipped. Values are assigned as they are, so afterwards the movement
            // holds the clone's object references.
            foreach (System.Reflection.PropertyInfo propriedade in typeof(Movimento).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                                                                  .Where(i => i.CanRead && i.CanWrite && !i.GetIndexParameters().Any()))
                propriedade.SetValue(movimento, propriedade.GetValue(clone));
        }

        [Obsolete("Migrado para o efetivarEntrada sem unitOfWork")]
        public static void old_efetivarEntrada(Movimento movimento, UnitOfWork unitOfWork)
        {
            // The unitOfWork argument is ignored, and the work runs through efetivarEntrada with
            // its default flags.
            efetivarEntrada(movimento);
        }

        [Obsolete("Migrado para o inventoryAdjustmentProdutos sem unitOfWork")]
        public static void old_ajustaEstoqueProdutos(Movimento obj, bool verificarEstoque, UnitOfWork unitOfWork, bool saida, bool efetivar)
        {
            // Movements whose operation does not move stock are left untouched.
            if (!obj.Operacao.Estoque)
                return;

            // When finalizing, only items whose stock is not yet posted are taken. Otherwise, only
            // items whose stock is not yet reversed. This way no item is adjusted twice in the
            // same direction.
            var movProds = (efetivar ? obj.ProdutosOnlyEntradaSaida.Where(i => !i.Efetivado_Estoque) : obj.ProdutosOnlyEntradaSaida.Where(i => !i.Desefetivado_Estoque)).ToList();

            foreach (var movProd in movProds)
                Estoque_AtualBLL.old_ajustarEstoque(obj, movProd, verificarEstoque, saida, efetivar, unitOfWork);
        }
    }
}
