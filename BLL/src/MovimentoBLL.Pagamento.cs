/*
 * Cancels items of a movement and records its payments, all on shared in-memory Movimento objects
 * that are persisted only at chosen points. cancelaItem marks an item and the items related to it
 * as canceled or returned. It then spreads the freight again, recomputes the totals, the
 * commission and the line numbers, and saves only when autosave is set; if anything fails,
 * undoCancelaItem puts the in-memory types back. cancelaItemTransaction wraps the same work in a
 * DbHelper transaction. efetuaPagamento checks a payment and sends it, by FormaPagamento.Tipo, to
 * one pgto helper; each helper builds Movimento_Financeiro rows numbered within their own type and
 * hands them to Movimento_FinanceiroBLL, and createTroco keeps a single change row in step with
 * the amount given.
 */
using BLL.Tef;
using DALCore.Databases;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Exceptions;
using Util.Extensions;
using static BLL.Movimento_ProdutoBLL;

namespace BLL
{
    public partial class MovimentoBLL
    {
        #region CANCELAR ITEM
        /// <summary>
        /// Cancela um item de um movimento, transforma em uma transaction para garantir a integridade de sua execução.
        /// </summary>
        /// <param name="autosave">Quando falso realiza toda alteração porém não é salvo na base de dados</param>
        /// <param name="motivoIde">Motivo do cancelamento</param>
        public static void cancelaItemTransaction(Movimento selObject, Movimento_Produto selMov_Prod, Funcionario funcionario, Tela tela = null, bool autosave = true, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.ITEM, Guid motivoIde = new System.Guid())
        {
            // If anything fails, the database work is rolled back and the same exception is thrown
            // again, so the caller sees the original error.
            try
            {
                // The transaction is opened on the shared DbHelper.get instance, so every save
                // that cancelaItem makes (when autosave is true) joins it.
                DbHelper.get.BeginTransaction();

                // validaValor and MotivoDescricao keep their defaults here (true and an empty
                // string).
                cancelaItem(selObject, selMov_Prod, funcionario, tela, autosave, tipo, motivoIde);

                DbHelper.get.Commit();
            }
            catch
            {
                // Rollback only reverts the database; the in-memory objects have already been
                // restored by the catch block inside cancelaItem before the exception reaches this
                // point.
                DbHelper.get.Rollback();
                throw;
            }
        }
        /// <summary>
        /// The validation runs before the try block, so an item it rejects leaves every object
        /// untouched and undoCancelaItem is not called.
        /// </summary>
        public static void cancelaItem(Movimento selObject, Movimento_Produto selMov_Prod, Funcionario funcionario, Tela tela = null, bool autosave = true, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.ITEM, Guid motivoIde = new System.Guid(), bool validaValor = true, string MotivoDescricao = "")
        {
            // Aqui verifica o tipo do item em questão (BROKEN RULES)
            // Não é permitido cancelar um produto de uma bonificação da compra (NF de entrada)
            isValidCancelaItem(selObject, selMov_Prod);

            try
            {
                // The freight value is read before anything is changed, so that it can be written
                // back and spread again over the items that remain once the cancellation is
                // applied.
                decimal save_Valor_Frete = selObject.Valor_Frete;
                // Only the selected item gets the caller's tipo and the description text; the
                // related items below get mapped types and no description.
                selMov_Prod.setCancelar(funcionario, tipo, motivoIde, MotivoDescricao);
                var mov_Prods = selMov_Prod.getRelacionados(selObject);
                foreach (var item in mov_Prods)
                {
                    // This default is always replaced by one of the three branches below.
                    var tipoDigitadoSave = Movimento_Produto.TIPO.ITEM;
                    // Aqui se for uma bonificação que seja do "sistema" (devido descontos e desconto comercial)
                    if (item.Tipo.Equals(Movimento_Produto.TIPO.BONIFICACAO_SISTEMA.toStringDescription()))
                        tipoDigitadoSave = (tipo.Equals(Movimento_Produto.TIPO.CANCELAMENTO) ? Movimento_Produto.TIPO.BONIFICACAO_SISTEMA_CANCELADO : Movimento_Produto.TIPO.BONIFICACAO_SISTEMA_DEVOLVIDO);
                    else if (item.Tipo.Equals(Movimento_Produto.TIPO.DESCONTO_SISTEMA.toStringDescription()))
                        tipoDigitadoSave = (tipo.Equals(Movimento_Produto.TIPO.CANCELAMENTO) ? Movimento_Produto.TIPO.DESCONTO_SISTEMA_CANCELADO : Movimento_Produto.TIPO.DESCONTO_SISTEMA_DEVOLVIDO);
                    else
                        tipoDigitadoSave = (tipo.Equals(Movimento_Produto.TIPO.CANCELAMENTO) ? Movimento_Produto.TIPO.CANCELADO : Movimento_Produto.TIPO.DEVOLVIDO);
                    // Mapping example: with tipo CANCELAMENTO, a system bonus becomes
                    // BONIFICACAO_SISTEMA_CANCELADO, a system discount becomes
                    // DESCONTO_SISTEMA_CANCELADO and any other item becomes CANCELADO; any other
                    // tipo gives the matching _DEVOLVIDO or DEVOLVIDO value.
                    item.setCancelar(funcionario, tipoDigitadoSave, motivoIde);

                    // A second level is walked: items related to each related item are always
                    // marked as system discount canceled or returned, whatever their own type.
                    // Nothing deeper than this level is visited.
                    var mov_Prods_Relacionados = item.getRelacionados(selObject);
                    Movimento_Produto.TIPO tipoRelacionadoSave = tipo.Equals(Movimento_Produto.TIPO.CANCELAMENTO) ? Movimento_Produto.TIPO.DESCONTO_SISTEMA_CANCELADO : Movimento_Produto.TIPO.DESCONTO_SISTEMA_DEVOLVIDO;
                    foreach (var itemRelacionado in mov_Prods_Relacionados)
                        itemRelacionado.setCancelar(funcionario, tipoRelacionadoSave, motivoIde);
                }

                // With zero freight there is nothing to spread again, so this step is skipped.
                if (save_Valor_Frete.isGreaterThanZero())
                {
                    selObject.Valor_Frete = save_Valor_Frete;       //isso é importante
                    calcFreteItens(selObject, false, false);
                }

                // Order matters: the totals are recomputed first, the commission difference is
                // then worked out from those new totals, and the lines are renumbered in memory
                // last.
                selObject.calcTotais();
                calcDiferencaComissaoParaItemDeMaiorValor(selObject, selMov_Prod, autosave);
                selObject.recalculeLinhas_Produtos();

                // Só salva se o autosave estiver marcado.
                if (autosave)
                {
                    recalculaLinhasDb(selObject, (selMov_Prod.Linha - 1));

                    // With no freight only a light save of the movement and this item is done;
                    // otherwise the freight is spread again and the whole movement is saved with
                    // broken rules released.
                    if (selObject.Valor_Frete.isZero())
                        saveLight(selObject, selMov_Prod, validaValor);
                    else
                    {
                        calcFreteItens(selObject, false, false);
                        save(selObject, true, false, validaValor, Movimento.LIBERAR_MOVIMENTO.COM_BROKEN_RULES, true);
                    }
                }

                // A log entry is written only for the default ITEM type and only when a screen is
                // given, so calls made with other types leave no log here.
                if (tipo.Equals(Movimento_Produto.TIPO.ITEM))
                    if (tela != null)
                        LogBLL.save(Tipo.Permitir, tela.logPermitiu($"Cancelou Item {selMov_Prod.Ide} - Filial{Login.get.Filial.Codigo} Ide " + selObject.Ide.ToString()), tela, funcionario, selObject.Ide);
            }
            catch
            {
                // This restores the in-memory types before the exception is thrown again; the
                // database side is the caller's concern.
                undoCancelaItem(selObject, selMov_Prod, tipo);
                throw;
            }
        }

        /// <summary>
        /// Reverses the types that cancelaItem set, working from the type string that each related
        /// item now holds: a canceled or returned system bonus goes back to BONIFICACAO_SISTEMA, a
        /// canceled or returned system discount goes back to DESCONTO_SISTEMA, and anything else
        /// becomes BONIFICACAO_DIGITADA.
        /// </summary>
        public static void undoCancelaItem(Movimento selMov, Movimento_Produto selMov_Prod, Movimento_Produto.TIPO tipo)
        {
            // The selected item is set back to ATIVO first, whatever tipo it had been given.
            selMov_Prod.undoCancelar(Movimento_Produto.TIPO.ATIVO);
            var mov_Prods = selMov_Prod.getRelacionados(selMov);
            foreach (var item in mov_Prods)
            {
                Movimento_Produto.TIPO tipoDigitadoForce = Movimento_Produto.TIPO.ITEM;
                if (item.Tipo.Equals(Movimento_Produto.TIPO.BONIFICACAO_SISTEMA_CANCELADO.toStringDescription()) || item.Tipo.Equals(Movimento_Produto.TIPO.BONIFICACAO_SISTEMA_DEVOLVIDO.toStringDescription()))
                    tipoDigitadoForce = Movimento_Produto.TIPO.BONIFICACAO_SISTEMA;
                else if (item.Tipo.Equals(Movimento_Produto.TIPO.DESCONTO_SISTEMA_DEVOLVIDO.toStringDescription()) || item.Tipo.Equals(Movimento_Produto.TIPO.DESCONTO_SISTEMA_CANCELADO.toStringDescription()))
                    tipoDigitadoForce = Movimento_Produto.TIPO.DESCONTO_SISTEMA;
                else
                    tipoDigitadoForce = Movimento_Produto.TIPO.BONIFICACAO_DIGITADA;

                item.undoCancelar(tipoDigitadoForce);
            }
        }
        #endregion

        /// <summary>
        /// The new operation is checked before the movement is changed, so a rejected change leaves
        /// obj as it was.
        /// </summary>
        public static void changeOperacao(Movimento obj, Operacao novaOperacao, bool verificarEstoque = true, bool verificarPermissao = true, bool salvarMovRallenormente = true)
        {
            isValidChangeOperacao(obj, novaOperacao, verificarPermissao);

            obj.Operacao = novaOperacao;
            obj.Tipo_Operacao = novaOperacao.Tipo;

            #region prod
            // Only entry and exit products are recalculated; items in other states keep their
            // current totals.
            obj.ProdutosOnlyEntradaSaida.ForEach(i =>
            {
                // For lending and returning operations, the amount still pending on the loan is
                // reset to the full item quantity before the totals are computed.
                List<string> listaTipoOperacaoCalcDiferente = new List<string> { Operacao.TIPO.EMPRESTAR_PRODUTO.toStringDescription(), Operacao.TIPO.DEVOLVER_PRODUTO.toStringDescription() };
                if (listaTipoOperacaoCalcDiferente.Contains(novaOperacao.Tipo))
                    i.EmprestimoTotalPendente = i.Qtde;
                new Movimento_ProdutoBLL().calcularTotais(obj, i, true, false, false);
            });
            #endregion
            // The movement totals are summed only after every item has been recalculated.
            obj.calcTotais();
            // The new operation type is validated and applied to every entry or exit item, and the
            // record is saved only when salvarMovRallenormente is set.
            if (salvarMovRallenormente) save(obj, true, false, false, Movimento.LIBERAR_MOVIMENTO.COM_BROKEN_RULES, verificarEstoque);
        }
        /// <summary>
        /// Turns a quote into a sale in memory only; nothing is saved here, so the caller has to
        /// persist obj.
        /// </summary>
        public static void changeOrcamentoToVenda(Movimento obj, Operacao novaOperacao)
        {
            // The screen permission and the editable-in-database check both run before any field
            // is changed.
            BLL.CommonBLL.valPermissao(Tela.Transformar_Orc_Vnd, Tipo.Permitir);
            validMovimentoNotEditableDb(obj);

            if (obj.Operacao.isNotOrcamento())
                throw new ExceptionFP("Operação atual não é do tipo Orçamento.");

            // The permission check on the operation itself is turned off; the
            // Tela.Transformar_Orc_Vnd permission above is the one enforced here.
            isValidChangeOperacao(obj, novaOperacao, false);

            obj.Operacao = novaOperacao;
            obj.Tipo_Operacao = novaOperacao.Tipo;
            // The movement date is moved to the moment of conversion.
            obj.Data = DateTime.Now;

            #region prod
            // All products are recalculated here, unlike changeOperacao, which only takes entry
            // and exit items.
            obj.Produtos.ForEach(i => {
                new Movimento_ProdutoBLL().calcularTotais(obj, i, true, false, false);
            });
            #endregion
            obj.calcTotais();
        }

        /// <summary>
        /// Pagamento com dinheiro.
        /// </summary>
        private static decimal pgtoDinheiro(Movimento movimento, FormaPagamento formaPgto, decimal valor, decimal troco, bool saveObj)
        {
            // Each payment helper rejects operations that have no financial movement before it
            // creates any row.
            if (!movimento.Operacao.Financeiro)
                throw new ExceptionFP("Operação não permite movimentação financeira");

            // A zero or negative amount creates no row and no change entry, and returns zero.
            if (valor.isGreaterThanZero())
            {
                Movimento_Financeiro row = new Movimento_Financeiro();
                row.Filial = movimento.Filial.Codigo;
                row.Movimento__Ide = movimento.Ide;
                row.Tipo = Financeiro_Conta.TIPO.DINHEIRO.toStringDescription();
                row.Linha = movimento.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription())).Count() + 1;
                row.Total_Linhas = 1;
                row.Valor = valor;
                row.Forma_Pagamento = formaPgto;
                row.Vencimento = DateTime.Now.Date;

                Movimento_FinanceiroBLL.old_saveAndAdd(row, movimento, saveObj);
                // createTroco is called even when troco is zero; with zero it deletes a change row
                // that is already stored instead of creating one.
                createTroco(movimento, troco, saveObj);
                return row.Valor;
            }
            return decimal.Zero;
        }
        /// <summary>
        /// The credit receipt is checked before the amount test, so the check also runs for zero
        /// amounts. Line is fixed at 1 instead of being counted.
        /// </summary>
        private static void pgtoCredito(Movimento movimento, FormaPagamento formaPgto, decimal valor, decimal troco, bool saveObj)
        {
            isValidRecebCredito(movimento, valor);
            if (valor.isGreaterThanZero())
            {
                Movimento_Financeiro row = new Movimento_Financeiro();
                row.Movimento__Ide = movimento.Ide;
                row.Tipo = Financeiro_Conta.TIPO.RECEBER_CREDITO.toStringDescription();
                row.Linha = 1;
                row.Total_Linhas = 1;
                row.Vencimento = DateTime.Now.Date;
                row.Valor = valor;
                row.Forma_Pagamento = formaPgto;
                Movimento_FinanceiroBLL.old_saveAndAdd(row, movimento, saveObj);

                createTroco(movimento, troco, saveObj);
            }
        }
        private static void pgtoCartao(Movimento movimento, FormaPagamento formaPgto, decimal valor, decimal troco, bool imprimir, bool saveObj)
        {
            if (!movimento.Operacao.Financeiro)
                throw new ExceptionFP("Operação não permite movimentação financeira");

            // A DividirEm of zero or less is treated as a single installment.
            int qtdParcela = formaPgto.DividirEm > 0 ? formaPgto.DividirEm : 1;
            // Example: 100 over 3 gives 33.333…, which rounds to 33.33 and passes; 0.01 over 3
            // rounds to 0.00 and is rejected. A negative amount is also rejected here.
            decimal vlpar = valor / qtdParcela;

            if (vlpar.getRound(2).isLessThanEqualToZero())
                throw new ExceptionFP("Valor de uma ou mais parcelas igual a 0");

            if (valor.isGreaterThanZero())
            {
                Movimento_Financeiro row = new Movimento_Financeiro();
                // The Ide is set explicitly, before the TEF step below runs with this row.
                row.Ide = Guid.NewGuid();
                row.Filial = movimento.Filial.Codigo;
                row.Movimento__Ide = movimento.Ide;
                row.Tipo = Financeiro_Conta.TIPO.CARTAO.toStringDescription();
                row.Linha = movimento.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Movimento_Financeiro.TIPO.CARTAO.toStringDescription())).Count() + 1;
                row.AdministradoraCartao = formaPgto.AdministradoraCartao;
                // A single row holds the card payment and stores the number of installments,
                // instead of one row per installment.
                row.Cartao_Qtde = formaPgto.DividirEm.isZero() ? 1 : formaPgto.DividirEm;
                row.Valor = valor;
                row.Forma_Pagamento = formaPgto;
                row.Vencimento = DateTime.Now.Date;

                // The TEF transaction runs before the row is saved, so if it throws no financial
                // row is stored.
                if (formaPgto.isCartao() && formaPgto.UtilizarTef)
                    TransacaoVendaTefBLL.efetuar(row);

                Movimento_FinanceiroBLL.old_saveAndAdd(row, movimento, saveObj);
                createTroco(movimento, troco, saveObj);

                // The receipt is printed only after the row and the change are saved, and only
                // when the caller asks for printing.
                if ((formaPgto.isCartao() && formaPgto.UtilizarTef) && imprimir)
                    PrintTefBLL.printTEF(row.Movimento_TEF, formaPgto.ViasTef, true);
            }
        }
        private static void pgtoCheque(Movimento movimento, bool clienteAtraso, bool verificarLimite, bool naoVenderSemLimite, FormaPagamento formaPgto, decimal valor, decimal troco, bool saveObj)
        {
            decimal vlrPrim = default;
            decimal vlrOut = default;

            if (!movimento.Operacao.Financeiro)
                throw new ExceptionFP("Operação não permite movimentação financeira");

            // The overdue-account check is skipped when the exit has already been released for
            // this movement.
            if (!movimento.Liberou_Saida && clienteAtraso && Financeiro_ContaBLL.checkClienteContaAtraso(movimento.Cli_For.Ide))
                throw new ExceptionFP("Cliente possui contas em atraso, não é permitido vender a prazo para clientes com conta em atraso");

            #region ValidarLimiteCredito
            // The credit limit applies when the customer has a positive limit, or when selling
            // without a limit is forbidden (the limit then acts as zero). Example: limit 1000,
            // open debt 800 and amount 300 give 1100 > 1000, which throws.
            if (!movimento.Liberou_Saida && verificarLimite && (movimento.Cli_For.Limite_Credito.isGreaterThanZero() || naoVenderSemLimite)
                && (valor + Financeiro_ContaBLL.getTotalDebitoServer(movimento.Cli_For)) > movimento.Cli_For.Limite_Credito)
                throw new ExceptionFP("O total deste parcelamento ultrapassa o limite de crédito disponível do cliente");
            #endregion

            // Valida o Dia Base do Cliente caso ele possua, e o metodo de pagamento seja parcelado
            if (movimento.Cli_For.Dia_Base.isNotZero() && formaPgto.isParcelado())
                formaPgto.DiaBase = movimento.Cli_For.Dia_Base;

            if (valor.isGreaterThanZero())
            {
                int qtdParcelas = (formaPgto.DividirEm.isZero() ? 1 : formaPgto.DividirEm);
                // Total_Linhas counts the cheques already active plus the new ones; for example, 1
                // existing and 3 new gives 4.
                int linhasMovimento = movimento.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription())).Count() + qtdParcelas;

                if (qtdParcelas > 1)
                {
                    // Each installment is rounded and the remainder goes to the first one.
                    // Example: 100 over 3 gives 33.33 each, which adds up to 99.99, so the first
                    // becomes 33.34.
                    vlrOut = Math.Round(valor / qtdParcelas, 2, MidpointRounding.AwayFromZero);
                    vlrPrim = vlrOut;

                    decimal vlpar_mult = vlrOut * qtdParcelas;
                    decimal vldif = valor - vlpar_mult;
                    if (vldif.isNotZero())
                        vlrPrim = Math.Round(vlrPrim + vldif, 2, MidpointRounding.AwayFromZero);
                }
                else
                    vlrPrim = valor;


                // Example: 0.02 over 3 gives 0.01 each, which adds up to 0.03; the difference of
                // -0.01 makes the first 0.00, so an error is thrown.
                if ((vlrOut.isLessThanEqualToZero() && qtdParcelas > 1) || vlrPrim.isLessThanEqualToZero())
                    throw new ExceptionFP("O valor dos cheques deve ser superior a R$ 0,01.");

                for (int i = 1; i <= qtdParcelas; i++)
                {
                    Movimento_Financeiro row = new Movimento_Financeiro();
                    row.Filial = movimento.Filial.Codigo;
                    row.Movimento__Ide = movimento.Ide;
                    row.Forma_Pagamento = formaPgto;
                    row.Tipo = Financeiro_Conta.TIPO.CHEQUE.toStringDescription();
                    // Line is worked out again on every pass from the active cheque rows at that
                    // moment.
                    row.Linha = movimento.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Movimento_Financeiro.TIPO.CHEQUE.toStringDescription())).Count() + 1;
                    row.Total_Linhas = linhasMovimento;
                    row.Vencimento = formaPgto.CalculaVencimento(i);
                    row.Tipo_Parcelamento = formaPgto.TipoParcelamento;
                    row.Banco = formaPgto.Banco;
                    // The cheque number is the installment index padded to six digits, for example
                    // 2 gives "000002".
                    row.Cheque_Numero = i.ToString("000000");
                    row.Valor = i.Equals(1) ? vlrPrim : vlrOut;

                    Movimento_FinanceiroBLL.old_saveAndAdd(row, movimento, saveObj);
                }

                // Unlike cash, card and credit, a zero change here leaves any change row that
                // already exists untouched.
                if (troco.isGreaterThanZero())
                    createTroco(movimento, troco, saveObj);
            }
        }
        /// <summary>
        /// Has the same overdue, credit-limit and base-day rules as pgtoCheque, and returns the
        /// amount when rows were created or zero otherwise.
        /// </summary>
        private static decimal pgtoParcelamento(Movimento movimento, bool clienteAtraso, bool verificarLimite, bool naoVenderSemLimite, FormaPagamento formaPgto, decimal valor, decimal troco, bool saveObj)
        {
            if (!movimento.Operacao.Financeiro)
                throw new ExceptionFP("Operação não permite movimentação financeira");

            if (!movimento.Liberou_Saida && clienteAtraso && Financeiro_ContaBLL.checkClienteContaAtraso(movimento.Cli_For.Ide))
                throw new ExceptionFP("Cliente possui contas em atraso, não é permitido vender a prazo para clientes com conta em atraso");

            #region ValidarLimiteCredito
            if (!movimento.Liberou_Saida && verificarLimite && (movimento.Cli_For.Limite_Credito.isGreaterThanZero() || naoVenderSemLimite)
                && (valor + Financeiro_ContaBLL.getTotalDebitoServer(movimento.Cli_For)) > movimento.Cli_For.Limite_Credito)
                throw new ExceptionFP("O total deste parcelamento ultrapassa o limite de crédito disponível do cliente");
            #endregion

            decimal vlrPrim = default;
            decimal vlrOut = default;

            // Valida o Dia Base do Cliente caso ele possua, e o metodo de pagamento seja parcelado
            if (movimento.Cli_For.Dia_Base.isNotZero() && formaPgto.isParcelado())
                formaPgto.DiaBase = movimento.Cli_For.Dia_Base;

            if (valor.isGreaterThanZero())
            {
                int qtdParcelas = (formaPgto.DividirEm.isZero() ? 1 : formaPgto.DividirEm);
                int linhasMovimento = movimento.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Movimento_Financeiro.TIPO.PARCELAMENTO.toStringDescription())).Count() + qtdParcelas;

                if (qtdParcelas > 1)
                {
                    // The rounding goes through getRound(2) rather than the explicit
                    // away-from-zero rounding used for cheques; the remainder still goes to the
                    // first installment.
                    vlrOut = (valor / qtdParcelas).getRound(2);
                    vlrPrim = vlrOut;

                    decimal vlpar_mult = vlrOut * qtdParcelas;
                    decimal vldif = valor - vlpar_mult;
                    if (vldif.isNotZero())
                        vlrPrim = (vlrPrim + vldif).getRound(2);
                }
                else
                    vlrPrim = valor;


                if ((vlrOut.isLessThanEqualToZero() && qtdParcelas > 1) || vlrPrim.isLessThanEqualToZero())
                    throw new ExceptionFP("Valor de uma ou mais parcelas igual a 0");

                for (int i = 1; i <= qtdParcelas; i++)
                {
                    Movimento_Financeiro row = new Movimento_Financeiro();
                    row.Filial = movimento.Filial.Codigo;
                    row.Movimento__Ide = movimento.Ide;
                    row.Forma_Pagamento = formaPgto;
                    row.Tipo = Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription();
                    row.Linha = movimento.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Movimento_Financeiro.TIPO.PARCELAMENTO.toStringDescription())).Count() + 1;
                    row.Total_Linhas = linhasMovimento;
                    row.Tipo_Parcelamento = formaPgto.TipoParcelamento;
                    // Unlike cheques, each installment is linked to the wallet bank account of the
                    // payment form.
                    row.Conta_Corrente_Carteira__Ide = formaPgto.ContaBancariaCarteira__Ide;

                    // Both branches take their due date from the installment index; only the first
                    // installment carries the rounding remainder.
                    if (i == 1)
                    {
                        row.Valor = vlrPrim;
                        row.Vencimento = formaPgto.CalculaVencimento(i);
                    }
                    else
                    {
                        row.Valor = vlrOut;
                        row.Vencimento = formaPgto.CalculaVencimento(i);
                    }

                    Movimento_FinanceiroBLL.old_saveAndAdd(row, movimento, saveObj);
                }

                if (troco.isGreaterThanZero())
                    createTroco(movimento, troco, saveObj);
                // Returns the full amount even though the installments were rounded, because their
                // sum is forced back to it.
                return valor;
            }
            return decimal.Zero;
        }
        /// <summary>
        /// Creates one bank account row and returns its amount, or zero when the amount is not
        /// positive.
        /// </summary>
        private static decimal pgtoContaBancaria(Movimento movimento, FormaPagamento formaPgto, decimal valor, decimal troco, bool saveObj)
        {
            if (!movimento.Operacao.Financeiro)
                throw new ExceptionFP("Operação não permite movimentação financeira");

            if (valor.isGreaterThanZero())
            {
                Movimento_Financeiro row = new Movimento_Financeiro();
                row.Filial = movimento.Filial.Codigo;
                row.Movimento__Ide = movimento.Ide;
                row.Forma_Pagamento = formaPgto;
                row.Tipo = Financeiro_Conta.TIPO.CONTA_BANCARIA.toStringDescription();
                row.Linha = movimento.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Movimento_Financeiro.TIPO.CONTA_BANCARIA.toStringDescription())).Count() + 1;
                // The due date keeps the current time, while the other helpers use only the date.
                row.Vencimento = DateTime.Now;
                row.Conta_Corrente = formaPgto.ContaBancaria;
                row.Valor = valor;

                Movimento_FinanceiroBLL.old_saveAndAdd(row, movimento, saveObj);

                if (troco.isGreaterThanZero())
                    createTroco(movimento, troco, saveObj);

                return valor;
            }
            return decimal.Zero;
        }
        /// <summary>
        /// At most one active change row is kept: the first one found is reused, otherwise a new
        /// object is made.
        /// </summary>
        public static Movimento_Financeiro createTroco(Movimento movimento, decimal trocoValor, bool saveObj)
        {
            Movimento_Financeiro row = movimento.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals(Financeiro_Conta.TIPO.TROCO.toStringDescription())).FirstOrDefault() ?? new Movimento_Financeiro();

            // A positive change fills in and saves the row through saveAndAdd, rather than the
            // old_saveAndAdd used by the payment rows.
            if (trocoValor.isGreaterThanZero())
            {
                row.Filial = movimento.Filial.Codigo;
                row.Movimento__Ide = movimento.Ide;
                row.Tipo = Financeiro_Conta.TIPO.TROCO.toStringDescription();
                row.Linha = movimento.FinanceiroOnlyAtivos.Where(j => j.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO.toStringDescription())).Count() + 1;
                row.Vencimento = DateTime.Now.Date;
                row.Valor = trocoValor;

                Movimento_FinanceiroBLL.saveAndAdd(row, movimento);
            }
            else if (row.Ide.isNotEmpty())
                Movimento_FinanceiroBLL.delByIdeOrUpdateStatusTransaction(movimento, row);
            return row;
        }
        /// <summary>
        /// A zero amount returns at once with no checks and no rows.
        /// </summary>
        public static decimal efetuaPagamento(Movimento movimento, Movimento_Financeiro.TIPO troco, bool clienteAtraso, bool verificarLimite, bool naoVenderSemLimite, FormaPagamento formaPgto, decimal valor, bool obrigaCxAberto, decimal trocoValor = 0, bool imprimir = false, bool saveObj = true)
        {
            if (valor != decimal.Zero)
            {
                // The checks run before the type is picked, so every form of payment needs the
                // permission, an open cash register when required, and a valid change.
                validPagamento(obrigaCxAberto, movimento, formaPgto, valor, trocoValor, troco);

                // Return value: cash, installment and bank account payments return what they
                // recorded (zero if nothing); card, cheque and credit return the amount passed in.
                switch (formaPgto.Tipo)
                {
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.CARTAO:
                        pgtoCartao(movimento, formaPgto, valor, trocoValor, imprimir, saveObj);
                        break;
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.CHEQUE:
                        pgtoCheque(movimento, clienteAtraso, verificarLimite, naoVenderSemLimite, formaPgto, valor, trocoValor, saveObj);
                        break;
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.CREDITO_CLIENTE:
                        pgtoCredito(movimento, formaPgto, valor, trocoValor, saveObj);
                        break;
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.DINHEIRO:
                        valor = pgtoDinheiro(movimento, formaPgto, valor, trocoValor, saveObj);
                        break;
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.PARCELADO:
                        valor = pgtoParcelamento(movimento, clienteAtraso, verificarLimite, naoVenderSemLimite, formaPgto, valor, trocoValor, saveObj);
                        break;
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.CONTA_BANCARIA:
                        valor = pgtoContaBancaria(movimento, formaPgto, valor, trocoValor, saveObj);
                        break;
                    case (int)FormaPagamento.TIPO_FORMA_PAGAMENTO.OUTROS:
                        // The OUTROS type shows a WPF message box and records nothing, yet the
                        // amount is still returned; unknown types also record nothing.
                        System.Windows.MessageBox.Show("Método de pagamento não implementado.");
                        break;
                    default:
                        break;
                }
                return valor;
            }
            return valor;
        }
        /// <summary>
        /// Checks the change against the cash already received, with no new cash added, and then
        /// closes the sale.
        /// </summary>
        public static void EfetivaSaidaPeloOutrosPdv(Movimento obj, Movimento_Financeiro.TIPO troco, decimal trocoValor, bool verificarEstoque)
        {
            isValidTrocoMaiorQueDinheiro(obj, troco, trocoValor, decimal.Zero);
            fechamentoVenda(obj, troco, verificarEstoque);
        }

        /// <summary>
        /// Throws only when all of these hold: the operation is financial, the movement type is not
        /// "E", the change is not received as credit, the change exceeds the cash, and the sale
        /// total is not below the exchange total. Recebido_Troco is used when it is positive,
        /// otherwise trocoValor; example: 50 cash received plus 20 new cash against 80 change gives
        /// 80 &gt; 70, which throws.
        /// </summary>
        public static void isValidTrocoMaiorQueDinheiro(Movimento movimento, Movimento_Financeiro.TIPO troco, decimal trocoValor, decimal din)
        {
            if (movimento.Operacao.Financeiro && !movimento.Tipo.Equals('E'.ToString()) && !troco.Equals(Movimento_Financeiro.TIPO.RECEBER_CREDITO) && 
                    (movimento.Recebido_Troco.isGreaterThanZero() ? movimento.Recebido_Troco : trocoValor) > movimento.Recebido_Dinheiro + din
                    && movimento.Total_Final >= movimento.getTroca__Total_Final)
                throw new ExceptionFP("Sem crédito e com troco maior que o dinheiro");
        }

        private static void validPagamento(bool obrigaCxAberto, Movimento movimento, FormaPagamento formaPgto, decimal valor, decimal trocoValor, Movimento_Financeiro.TIPO troco)
        {
            // Blocks every receipt for users who hold the negative permission
            // Nao_Permite_Recebimento.
            CommonBLL.valPermissaoNegativa(Tela.Nao_Permite_Recebimento, Tipo.Permitir);

            // The amount counts as new cash only for cash payments; the change check adds it to
            // the cash already received.
            decimal din = formaPgto.isDinheiro() ? valor : decimal.Zero;
            if (obrigaCxAberto) Financeiro_Caixa_MovBLL.validCaixaAberto();
            isValidTrocoMaiorQueDinheiro(movimento, troco, trocoValor, din);

            if (!movimento.Troca__Ide.Equals(Guid.Empty))
            {
                // When the exchange is worth more than the sale, a BANCOS settlement is refused
                // because nothing is left to receive.
                if (movimento.getTroca__Total_Final > movimento.Total_Final && troco.Equals(Movimento_Financeiro.TIPO.BANCOS))
                    throw new ExceptionFP("Valor da troca é maior do que a venda não há o que receber");
            }

            if (formaPgto.isDinheiro())
            {
                // Cash with change is refused on an exchange once nothing of the sale is left to
                // pay.
                if (!movimento.Troca__Ide.Equals(Guid.Empty) && trocoValor > decimal.Zero && movimento.getValorRestanteVenda <= decimal.Zero && valor > decimal.Zero)
                    throw new ExceptionFP("Não é permitido recebimento em dinheiro com troco para movimentos com Troca de valores iguais");
            }
        }

        public static void checkPrintComprovanteCreditoCliente(Movimento obj, Financeiro_Caixa_Mov caixaMov = null)
        {
            decimal totalTroca = default;
            // The exchange total is read from the database only when an exchange is linked but its
            // products are not loaded; otherwise it stays zero.
            if (!obj.Troca__Ide.Equals(Guid.Empty) && (obj.Troca == null || !obj.Troca.ProdutosOnlyEntradaSaida.Any()))
                totalTroca = getOnlyMovimentoMesmoApagado(obj.Troca__Ide).Total_Final;

            // The receipt is printed only when part of the change became customer credit.
            if (obj.getTotalTrocoEmCredito().isGreaterThanZero())
            {
                TicketBLL.printTermica_ComprovanteCreditoCliente(obj, caixaMov, totalTroca);
            }
        }

        /// <summary>
        /// Sums the active financial rows whose type is not "R" and rounds to 2 places away from
        /// zero; for example, 10.005 becomes 10.01.
        /// </summary>
        public static decimal getValorPagoVenda(Movimento movimento)
        => Math.Round(movimento.FinanceiroOnlyAtivos.FindAll(m => m.Tipo != 'R'.ToString()).Sum(m => m.Valor), 2, MidpointRounding.AwayFromZero);

        public static void verificaDeliveryNaoRecebido(Movimento movimento, bool verificaEstoque)
        {
            // A delivery that has not yet been completed is closed with BANCOS as the change type.
            if (movimento.isDelivery() && movimento.isNotEfetivado())
                efetivarSaidaTransaction(movimento, Movimento_Financeiro.TIPO.BANCOS, verificaEstoque);
        }
    }
}
