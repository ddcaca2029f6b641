/*
 * Holds the point-of-sale screen's helpers and command handlers: opening the cash drawer, cash
 * withdrawals and deposits, choosing the seller, delivery, the payment step, item cancellation,
 * contingency mode, supervisor password release and product exchange. Many handlers first check a
 * permission for the current or given employee. When it is missing they fall back to
 * callLiberarPassword and then act under the releasing user stored in userLiberou. They all read
 * and change the shared selObject movement and the session in Login.get, then refresh the screen
 * through the fill methods. Each public handler catches its exceptions and shows them through
 * mensagemPdv. callRecebimento hands a finished sale to runAfterFinish, which chooses the fiscal
 * or non-fiscal output.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using MibeVio.Configuracoes.FuncionarioUIs;
using Entity;
using BLL;
using Util.Extensions;
using Util.Exceptions;
using MibeVio.Comercial.SaidaUIs;
using Entity.Configs;
using static Entity.Financeiro_CaixaWrapper;
using BLL.WinSpool;
using static Entity.Configs.Gourmet_Config;

namespace PDV
{
    partial class Venda_RapidaUI
    {

        #region Funções auxiliares

        /// <summary>
        /// Opens the cash drawer when func holds the drawer permission, or after a password
        /// release; otherwise it does nothing.
        /// </summary>
        public void callAbreGaveta(Funcionario func)
        {
            try
            {
                // The drawer is only triggered after the log entry is saved, so a failure in
                // LogBLL.save leaves the drawer closed and is reported below.
                if (CommonBLL.valPermissao(Tela.Permite_Abrir_Gaveta_PDV, Tipo.PDV, func))
                {
                    LogBLL.save(Tipo.PDV, "Gaveta Aberta.", Tela.Permite_Abrir_Gaveta_PDV, func);
                    Driver.AcionaGavetaNF();
                }
                else
                {
                    // Even when another user releases the action, the log entry is still recorded
                    // under func.
                    if (callLiberarPassword(Tela.Permite_Abrir_Gaveta_PDV, Tipo.PDV))
                    {
                        LogBLL.save(Tipo.PDV, "Gaveta Aberta.", Tela.Permite_Abrir_Gaveta_PDV, func);
                        Driver.AcionaGavetaNF();
                    }

                }

            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }
        
        

        /// <summary>
        /// Shows the cash movement dialog (entrada selects deposit or withdrawal mode) and, on
        /// confirmation, applies the chosen movement type against the open cash session in
        /// Login.get.CaixaMov.
        /// </summary>
        private void movimentacaoCaixa(Entity.Funcionario func, bool entrada)
        {
            using (Venda_Rapida_Movimentacao_CaixaUI view = new Venda_Rapida_Movimentacao_CaixaUI(entrada) { Owner = principal })
            {
                // Reading .Value assumes ShowDialog returns a result; on cancel it is false and
                // nothing is applied.
                bool isOK = view.ShowDialog().Value;

                if (isOK)
                {
                    Entity.Financeiro_Caixa_Mov movCx = Login.get.CaixaMov;

                    // Movement types not listed here apply nothing, but the drawer colour is still
                    // refreshed after any confirmed dialog.
                    switch (view.tipoMovimentacao)
                    {

                        case TipoMovimentacaoCaixa.SangriaCaixa:
                        case TipoMovimentacaoCaixa.SuprimentoCaixa:

                            // Sangria and suprimento share one call; the movement type itself
                            // tells the business layer which direction to post.
                            Financeiro_CaixaBLL.aplicarMovimentacaoTransaction(view.dcmRecebido,
                                                                                view.tipoMovimentacao,
                                                                                func,
                                                                                movCx,
                                                                                view.imprimir,
                                                                                view.descricao);
                            break;

                        case TipoMovimentacaoCaixa.RetiradaComContaPaga:

                            // Needs a supplier, a chart-of-accounts entry and the selected
                            // register from the dialog, because the withdrawal also records a paid
                            // bill.
                            Financeiro_CaixaBLL.efetuarRetiradaComContaPagaTransaction(Login.get.CaixaMov,
                                                                                        view.selFornecedor,
                                                                                        selCaixa,
                                                                                        view.selPlano_Conta,
                                                                                        view.descricao,
                                                                                        view.dcmRecebido,
                                                                                        func: func,
                                                                                        imprimir: view.imprimir);

                            break;

                        case TipoMovimentacaoCaixa.CreditarCliente:

                            // Credits the amount to the movement's current client; the null
                            // argument is passed in the position between imprimir and descricao.
                            Financeiro_ContaBLL.gerarCreditoCliente(func,
                                                                    view.dcmRecebido,
                                                                    selObject.Cli_For,
                                                                    selCaixa,
                                                                    movCx,
                                                                    view.imprimir,
                                                                    null,
                                                                    view.descricao);
                            // After a credit the client label is shown only when the movement's
                            // client is not the PDV's default client.
                            habilitaLabelCliente(!selObject.Cli_For.Ide.Equals(((Saida_Config)Login.get.PDV).ClientePadrao));

                            break;
                    }

                    // Refreshes the drawer warning colour because the cash balance has just
                    // changed.
                    setColorForSangriaCaixa();
                }
            }
        }

        /// <summary>
        /// Withdrawal entry point; without permission, a released password runs the withdrawal as
        /// userLiberou instead of func.
        /// </summary>
        public void callRetiradaCaixa(Funcionario func)
        {

            try
            {
                if (CommonBLL.valPermissao(Tela.Retirada_Caixa, Tipo.PDV, func))
                {
                    // false puts the movement dialog in withdrawal mode.
                    this.movimentacaoCaixa(func, false);
                }
                else
                {
                    if (callLiberarPassword(Tela.Retirada_Caixa, Tipo.PDV))
                    {
                        this.movimentacaoCaixa(userLiberou, false);
                    }
                }

            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }

        }

        /// <summary>
        /// Deposit entry point; it mirrors callRetiradaCaixa but checks Creditar_Caixa and opens
        /// the dialog in deposit mode.
        /// </summary>
        public void callEntradaCaixa(Funcionario func)
        {

            try
            {
                if (CommonBLL.valPermissao(Tela.Creditar_Caixa, Tipo.PDV, func))
                {
                    this.movimentacaoCaixa(func, true);
                }
                else
                {
                    if (callLiberarPassword(Tela.Creditar_Caixa, Tipo.PDV))
                    {
                        this.movimentacaoCaixa(userLiberou, true);
                    }
                }


            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }

        /// <summary>
        /// Rules for changing the seller: the movement must not be effectivated, must not be in
        /// receiving mode, and the client must not have a mandatory price table; each failure
        /// throws an ExceptionFP with its message.
        /// </summary>
        private void validCallVendedor()
        {
            if (selObject.isEfetivado()) throw new ExceptionFP("Movimento já efetivado.");
            if (selObject.ModoRecebimento) throw new ExceptionFP("Modo recebeimento ativado, não é permitido executar essa função.");
            if (selObject.Cli_For.Tabela_Obrigatoria.Ide.isNotEmpty()) throw new ExceptionFP("Cliente possui tabela de preço obrigatória: " + selObject.Cli_For.Tabela_Obrigatoria.Nome);
        }

        /// <summary>
        /// Lets the operator pick a seller, which becomes both selVendedor and the session's
        /// Garcom.
        /// </summary>
        public void callVendedor()
        {

            try
            {

                // Blocked only when the logged user lacks the Comercial permission to change a
                // mandatory seller and the client's mandatory seller has a nonzero code.
                if (!CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente, Tipo.Comercial, Entity.Login.get.User) && !selObject.Cli_For.Vendedor_Obrigatorio.Codigo.Equals(0))
                {
                    throw new ExceptionFP("Não é possível alterar vendedor para clientes com vendedor obrigatório. Verifique sua permissão");
                }

                validCallVendedor();

                using (FuncionarioUI_Search sch = new FuncionarioUI_Search(string.Empty,
                                                                            true,
                                                                            FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.PDV,
                                                                            true,
                                                                            Login.get.PDV.FiltrarVendedoresDaFilial,
                                                                            false,
                                                                            false) { Owner = principal })
                {
                    // Keeps the search from closing without a seller being chosen.
                    sch.desabFecharTelaSemVendedor();
                    sch.ShowDialog();
                    // DialogResult is nullable, so both HasValue and Value are checked before the
                    // choice is accepted.
                    if (sch.DialogResult.HasValue && sch.DialogResult.Value)
                    {
                        selVendedor = sch.selectedObject;
                        Login.get.Garcom = selVendedor;
                    }

                    // Runs even when the search was cancelled, so the field is redrawn from the
                    // current selVendedor. fillVendedor hides the label by default, and the next
                    // call then sets it from configuration.
                    fillVendedor();
                    habilitaLabelVendedor(((Saida_Config)Login.get.PDV).HabilitaLabelVendedor);
                }

            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }

        /// <summary>
        /// Turns the current movement into a delivery sale, optionally asking for a delivery fee,
        /// and then reloads the product list.
        /// </summary>
        public void callDelivery()
        {
            try
            {
                // Any exception from this check stops the flow before anything is changed and is
                // shown below.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteDefinirVendaDeliveryPDV, Tipo.PDV);

                // The fee stays 0 unless the charging mode below asks the operator for a value.
                decimal taxaEntrega = 0;
                Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA tipoCobranca = (Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA)Entity.Login.get.PDV.TipoCobrancaTaxaEntrega;
                // The true argument is passed here; callMonitorDelivery passes false to the same
                // validation.
                DeliveryBLL.validDeliveryPdv(selObject, true);

                // A delivery needs a real client, so when the movement still has the default
                // client a client search is opened first.
                if (selObject.Cli_For.Ide.Equals(((Saida_Config)Login.get.PDV).ClientePadrao)) callBuscaCliente(true);
                if (tipoCobranca.Equals(COBRANCA_TAXA_ENTREGA.RallenoroPorTabela))
                {
                    // The dialog starts from the movement's current freight value. Cancelling it
                    // throws, so the movement is not marked as delivery.
                    using (MibeVio.GeneralUIs.InformarTaxaEntregaUI view = new MibeVio.GeneralUIs.InformarTaxaEntregaUI(selObject.Valor_Frete) { Owner = principal })
                    {
                        view.ShowDialog();
                        if (view.DialogResult.Value)
                            taxaEntrega = view != null ? view.valorTaxaEntrega : 0;
                        else
                            throw new ExceptionFP("Não foi possível identificar o valor da taxa de entrega.");
                    }
                }
                // Marks the movement as delivery using the charging mode and fee; the list is
                // refilled afterward because this can change the items shown.
                MovimentoBLL.setMovimentoAsDeliveryTransaction(selObject, tipoCobranca, taxaEntrega);
                fillListProdutos();

            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }

        /// <summary>
        /// Validates the movement with false and then hands control to the main window's delivery
        /// monitor.
        /// </summary>
        public void callMonitorDelivery()
        {
            try
            {
                DeliveryBLL.validDeliveryPdv(selObject, false);
                principal.callMonitorDelivery();
            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }

        }

        private void fillOperacao()
        {
            // Shows the operation as "code - name", for example "5 - Venda" for code 5.
            txtOperacao.EditValue = string.Format("{0} - {1}", selObject.Operacao.Codigo, selObject.Operacao.Nome);
            txtSequencia.EditValue = selObject.Sequencia;
        }

        /// <summary>
        /// Keeps selVendedor and the movement's seller in step and shows the seller as "code -
        /// nickname". When the movement is effectivated, or updateSelVendedor is set, the
        /// movement's seller is copied into selVendedor.
        /// </summary>
        private void fillVendedor(bool visibleLabel = false, bool updateSelVendedor = false)
        {
            // The single | evaluates both sides, but the result is the same as a logical or.
            if (selObject.isEfetivado() | updateSelVendedor)
            {
                // For example, runAfterFinish passes updateSelVendedor true, so the field shows
                // the seller saved on the finished sale.
                selVendedor = selObject.Vendedor;
            }
            else if (selObject.isNotEfetivado() && selObject.Vendedor.Codigo.Equals(0))
            {
                // An unsaved movement without a seller (code 0) receives selVendedor when the
                // client has no mandatory seller, or when it has one and the user may override it.
                // Otherwise the movement keeps no seller.
                if (selObject.Cli_For.Vendedor_Obrigatorio.Ide.isNotEmpty() && CommonBLL.valPermissao(Entity.Tela.Altera_Vendedor_Obrigatorio_Cliente, Tipo.PDV, Entity.Login.get.User)) selObject.Vendedor = selVendedor;
                else if (selObject.Cli_For.Vendedor_Obrigatorio.Ide.isEmpty()) selObject.Vendedor = selVendedor;
            }

            txtVendedor.EditValue = selVendedor.Codigo.ToString() + " - " + selVendedor.Apelido;
            habilitaLabelVendedor(visibleLabel);
        }

        /// <summary>
        /// Creates a client credit for valor, attributed to func on the selected register, and
        /// prints a thermal receipt for it. Without permission it throws before anything is
        /// created.
        /// </summary>
        private void gerarCreditoCliente(Funcionario func, decimal valor)
        {
            if (!CommonBLL.valPermissao(Tela.Gerar_Credito_Via_Entrada_PDV, Tipo.PDV, func)) throw new ExceptionFP("Funcionário sem permissão para gerar crédito ao cliente.");

            Entity.Financeiro_Caixa_Mov movCx = Login.get.CaixaMov;

            Financeiro_Conta fin = new Financeiro_Conta
            {
                Valor = valor,
                Vendedor = func,
                Cliente = selObject.Cli_For,
                Caixa = selCaixa,
            };

            Financeiro_ContaBLL.generateCreditoCliente(fin, movCx);
            // Printing runs only after generateCreditoCliente returns, so a failed credit produces
            // no receipt.
            TicketBLL.printTermica_ComprovanteCreditoCliente(fin, movCx);
        }

        /// <summary>
        /// True only when a CPF threshold is configured, the configuration chooses NFC-e on CPF
        /// entry, the client has a CNPJ/CPF value, and the movement is more than an exchange.
        /// </summary>
        private bool sendNfceAuto()
        {
            return (Login.get.PDV.Solicitar_CPF_APartir_De.isNotZero()) &&
                    Login.get.PDV.EmiteNfceAoSolicitarCpf.Equals(Saida_Config.EMISSAO_AO_INFORMAR_CPF.NFCe.toInt()) &&
                    selObject.Cli_For.CNPJ.isNotEmpty() &&
                    selObject.isNotOnlyTroca();
        }

        /// <summary>
        /// Same test as sendNfceAuto, except that the configured emission on CPF entry must be
        /// CF-e.
        /// </summary>
        private bool sendCfeAuto()
        {
            return (Login.get.PDV.Solicitar_CPF_APartir_De.isNotZero()) &&
                    Login.get.PDV.EmiteNfceAoSolicitarCpf.Equals(Saida_Config.EMISSAO_AO_INFORMAR_CPF.CFe.toInt()) &&
                    selObject.Cli_For.CNPJ.isNotEmpty() &&
                    selObject.isNotOnlyTroca();
        }

        /// <summary>
        /// Runs after the payment step: refreshes every panel from selObject and, if the sale was
        /// effectivated, performs the post-sale steps.
        /// </summary>
        private void runAfterFinish()
        {
            fillListProdutos();
            fillCliente(true, false);
            fillTabela(true);
            // updateSelVendedor true makes the seller field follow the seller saved on the
            // movement.
            fillVendedor(true, true);
            fillOperacao();

            if (selObject.isEfetivado())
            {
                // Opens the drawer, refreshes the cash colour and prints TEF receipts before any
                // fiscal document is issued.
                Driver.AcionaGavetaNF();
                setColorForSangriaCaixa();
                printTEF();

                // Only the first matching output runs. NFC-e wins if the configuration, any active
                // payment form or the CPF rule asks for it, then CF-e, and then a non-fiscal
                // ticket. For example, a card payment whose form has SelfSendCfe set emits a CF-e
                // unless something also requests NFC-e.
                if (((Saida_Config)Entity.Login.get.PDV).AposEfetivar.Equals(Saida_Config.APOS_EFETIVAR.Nfce.toInt())
                    || selObject.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.SelfSendNfce.Equals(true))
                    || sendNfceAuto())
                {
                    callNFCe();
                }
                else if (((Saida_Config)Entity.Login.get.PDV).AposEfetivar.Equals(Saida_Config.APOS_EFETIVAR.Cfe.toInt())
                    || selObject.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.SelfSendCfe.Equals(true))
                    || sendCfeAuto())
                {
                    callCFe();
                }
                else if (((Saida_Config)Entity.Login.get.PDV).AposEfetivar.Equals(Saida_Config.APOS_EFETIVAR.TicketNaoFiscalSemConfirmacao.toInt())
                    || selObject.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.TicketAutomatico))
                {
                    // false is passed to callTicket; the ticket runs when the configuration is
                    // TicketNaoFiscalSemConfirmacao or any active payment form has
                    // TicketAutomatico set.
                    callTicket(false);
                }

                // Checked separately from the chain above: with the CFeNF setting the closing
                // print is checked and the form is cleared for the next sale.
                if (((Saida_Config)Entity.Login.get.PDV).AposEfetivar.Equals(Saida_Config.APOS_EFETIVAR.CFeNF.toInt()))
                {
                    verificaImpressaoFechamento();
                    clearForm(false, false);
                }
            }
            // Always runs, effectivated or not, to return focus to the barcode field and update
            // the footer icons.
            setTxtEan(true, false);
            principal.setIconsFooter(selObject, false);
        }
        #endregion

        #region Funções Chamadoras
        /// <summary>
        /// Opens the payment screen for the current sale and decides afterward whether to finish
        /// it, discard its payments or just refresh.
        /// </summary>
        public void callRecebimento()
        {
            try
            {

                // Both checks run before anything is saved; a failure is reported as a message.
                selObject.isValidModoTroca();
                CommonBLL.valPermissaoNegativa(Tela.Nao_Permite_Recebimento, Tipo.PDV);

                isSaveManual();
                // Nothing happens when neither the sale nor its exchange movement has products.
                if (selObject.ProdutosOnlyEntradaSaida.Any() || selObject.Troca?.ProdutosOnlyEntradaSaida.Any() == true)
                {
                    // Promotions and the CPF prompt are applied before the payment view is built,
                    // so it sees final prices and the client document.
                    callCalcPromocao();
                    solicitaCPF();

                    // The state is captured before the view is built so the code can tell whether
                    // building the view effectivated the movement.
                    bool _isEfetivado = selObject.isMovEfetivadoOrMovOnlyTrocaEfetivado();
                    using (SaidaUIRecebimento view = new SaidaUIRecebimento(selObject, ((Entity.Configs.Saida_Config)Login.get.PDV).VerificarEstoque) { Owner = principal })
                    {

                        // The dialog is skipped only when the movement was not effectivated before
                        // but is effectivated after the view was built.
                        if (_isEfetivado || !selObject.isMovEfetivadoOrMovOnlyTrocaEfetivado()) view.ShowDialog();
                        // Finishes the sale when the dialog was skipped for that reason, or when
                        // it was confirmed.
                        if (!(_isEfetivado || !selObject.isMovEfetivadoOrMovOnlyTrocaEfetivado()) ||
                            (view.DialogResult.HasValue && view.DialogResult.Value))
                        {
                            runAfterFinish();
                        }
                        else if (!_isEfetivado && selObject.isNotEfetivado() && (view.DialogResult.HasValue && !view.DialogResult.Value))
                        {
                            // A sale that was not effectivated and whose payment dialog was
                            // cancelled loses all its payment entries, so a later attempt starts
                            // clean.
                            MovimentoBLL.removeAllFinanceiro(selObject, true);
                            fillListProdutos();

                        }
                        else if (!_isEfetivado) fillListProdutos();
                    }
                }

            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }
        #endregion
        /// <summary>
        /// When not in exchange mode and only one product is left, removing it clears the whole
        /// form instead of deleting the line. If the movement is linked to a table, that table is
        /// closed first.
        /// </summary>
        private void callRemoveItem(int linha, Tela tela, Funcionario func, string obs, Guid motivoIde)
        {
            if (selObject.isNotModoTroca() && selObject.ProdutosOnlyEntradaSaida.Count.Equals(1))
            {
                if (selObject.Movimento_Mesa.Ide.isNotEmpty()) fechaMesaNaoEfetivada(func);
                clearForm(false, false);
            }
            else excluiLinha(linha, tela, func, obs, motivoIde);
        }

        private void resetTxtEanForCancelamento()
        {
            // Cancellation by code is typed as "/code" in the barcode field, so that text is
            // cleared once the cancellation is handled.
            if (txtEan.getStringValue().Trim().StartsWith("/")) txtEan.EditValue = string.Empty;
        }

        /// <summary>
        /// Removes line linha, asking for a password when the configuration or missing permission
        /// requires it. Then it renumbers the lines and, unless saving is manual, updates the line
        /// numbers in the database.
        /// </summary>
        private void executaCancelamentoItem(int linha, Guid motivoIde, string obs = "", bool validarPermissao = true)
        {
            resetTxtEanForCancelamento();

            // linha 0 or less removes nothing, but the renumbering below still runs.
            if (linha > 0)
            {
                // When the movement has Liberou_Saida set, the item is removed at once under the
                // logged user, with no permission check.
                if (selObject.Liberou_Saida) callRemoveItem(linha, Tela.Permite_Retirar_Item_Saida, Login.get.User, obs, motivoIde);
                else if (selObject.isNotModoTroca() && linha == (selObject.isNotModoTroca() ? selObject.ProdutosOnlyEntradaSaida.Count : selObject.Troca.ProdutosOnlyEntradaSaida.Count))
                {
                    // means "Último Removido"  
                    if (Login.get.PDV.ExigeSenhaRemoverItem && !Login.get.PDV.ExigeSenhaRemoverItemExcetoUltimo)
                    {
                        // Removing the last line needs a password only when passwords are required
                        // for removal and the last line is not exempt.
                        if (callLiberarPassword(Tela.Excluir_Ultimo_Produto_PDV, Tipo.PDV)) callRemoveItem(linha, Tela.Excluir_Ultimo_Produto_PDV, userLiberou, obs, motivoIde);
                    }
                    else
                    {
                        try
                        {
                            // Passing validarPermissao as false skips the check; the batch cancel
                            // above uses this for later items once the first is removed. An ExceptionFP from
                            // this block falls back to the supervisor password prompt.
                            if (validarPermissao) CommonBLL.valPermissao(Tela.Excluir_Ultimo_Produto_PDV, Tipo.PDV);
                            callRemoveItem(linha, Tela.Excluir_Ultimo_Produto_PDV, Login.get.User, obs, motivoIde);
                        }
                        catch (ExceptionFP)
                        {
                            if (callLiberarPassword(Tela.Excluir_Ultimo_Produto_PDV, Tipo.PDV)) callRemoveItem(linha, Tela.Excluir_Ultimo_Produto_PDV, userLiberou, obs, motivoIde);
                        }
                    }
                }
                else
                {
                    // For any other line, the configuration either always asks for a password or
                    // checks the permission and asks for a password only if the check throws.
                    if (Login.get.PDV.ExigeSenhaRemoverItem)
                    {
                        //Exige Senha
                        if (callLiberarPassword(Tela.Permite_Retirar_Item_Saida, Tipo.PDV)) callRemoveItem(linha, Tela.Permite_Retirar_Item_Saida, userLiberou, obs, motivoIde);
                    }
                    else
                    {
                        try
                        {
                            //Valida e Remove normal
                            if (validarPermissao) CommonBLL.valPermissao(Tela.Permite_Retirar_Item_Saida, Tipo.PDV);
                            callRemoveItem(linha, Tela.Permite_Retirar_Item_Saida, Login.get.User, obs, motivoIde);
                        }
                        catch (ExceptionFP)
                        {
                            //Tenta liberar com senha
                            if (callLiberarPassword(Tela.Permite_Retirar_Item_Saida, Tipo.PDV)) callRemoveItem(linha, Tela.Permite_Retirar_Item_Saida, userLiberou, obs, motivoIde);
                        }
                    }
                }

            }
            // Runs after every attempt, even a refused one, so line numbers stay consecutive.
            selObject.recalculeLinhas_Produtos();
            if (!Login.get.PDV.GravarManual) MovimentoBLL.old_recalculaLinhasDB(selObject, linha);

        }

        /// <summary>
        /// Cancels an item either by the code typed after "/" in the barcode field or by line
        /// number, with the last line as the default. With solicitaLinhaMotivo false, a reason
        /// dialog is skipped and Guid.Empty is used as the reason.
        /// </summary>
        public void cancelaItem(bool solicitaLinhaMotivo = true, bool cancelamentoPorCodigo = false)
        {
            // realiza o cancelemanto do produto da lista.
            try
            {
                // In exchange mode the items belong to the exchange movement.
                Movimento movimento = selObject.isNotModoTroca() ? selObject : selObject.Troca;

                if (selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty())
                {
                    // For a table sale, the latest open movement of that table is reloaded so
                    // cancellation works on current items. If its product counts differ from the
                    // local copy, the operator is told that the movement was updated.
                    Movimento movMesa = MovimentoBLL.getLastByMesaOnlyIfOpen(selObject.Movimento_Mesa.Mesa, true);
                    if (movMesa.Ide.isNotEmpty())
                    {
                        bool alterado = movimento.Produtos.Count - movMesa.Produtos.Count != 0 |
                                        movimento.ProdutosOnlyEntradaSaida.Count - movMesa.ProdutosOnlyEntradaSaida.Count != 0;
                        movimento = movMesa;
                        fillForm(true, true, true, false);
                        if (alterado) principal.setResult("Movimento atualizado");
                    }
                }

                // count is both the number of products and the last line number, which is offered
                // as the default in the dialog.
                int count = movimento.ProdutosOnlyEntradaSaida.Count;

                if (cancelamentoPorCodigo)
                {
                    // Matches the typed text with its leading slashes removed against product
                    // codes. For example, "/123" selects every line whose code is "123".
                    List<Movimento_Linha_PDV> movimentoToCancelByCodigo = selObject.ProdutosLinhaForPDV
                                                                                   .Where(i => i.Codigo.Equals(txtEan.getStringValue().TrimStart('/')))
                                                                                   .ToList();

                    if (movimentoToCancelByCodigo.Count.isZero()) throw new ExceptionFP("Nenhum item encontrado para remover.");

                    if (movimentoToCancelByCodigo.Count.Equals(1))
                    {
                        // Line is converted with toInt because the PDV line row keeps it in
                        // another type.
                        int linhaCodigo = movimentoToCancelByCodigo.FirstOrDefault().Linha.toInt();

                        if (solicitaLinhaMotivo)
                        {
                            using (Cancela_ItemUI view = new Cancela_ItemUI(linhaCodigo, selVendedor, false, false, MotivoCancelamento.TIPO_CANCELAMENTO.Item, true))
                            {
                                if (view.ShowDialog().Value) executaCancelamentoItem(view.Linha, view.MotivoCancelamento.Ide, view.Obs);
                                else resetTxtEanForCancelamento();
                            }
                        }
                        else executaCancelamentoItem(linhaCodigo, Guid.Empty);
                    }
                    else
                    {
                        // Several matches open a filtered list where the operator picks one line
                        // or cancels them all.
                        using (CancelaItemFiltradoUI itemFiltradoUI = new CancelaItemFiltradoUI(movimentoToCancelByCodigo, selVendedor))
                        {
                            if (itemFiltradoUI.ShowDialog().Value)
                            {
                                if (itemFiltradoUI.cancelaTodos)
                                {
                                    // Each item is looked up again by Ide because removing a line
                                    // renumbers the rest, so line numbers read before the loop
                                    // would go stale. The permission check is skipped for later
                                    // items only once the first item has actually been removed.
                                    movimentoToCancelByCodigo.ForEach(i => executaCancelamentoItem(movimento.ProdutosOnlyEntradaSaida.Where(j => j.Ide.Equals(i.Ide)).FirstOrDefault().Linha,
                                                                                                   itemFiltradoUI.MotivoCancelamento.Ide,
                                                                                                   itemFiltradoUI.Obs,
                                                                                                   i.Ide.Equals(movimentoToCancelByCodigo.FirstOrDefault().Ide) ||
                                                                                                   movimento.ProdutosOnlyEntradaSaida.Any(j => j.Ide.Equals(movimentoToCancelByCodigo.FirstOrDefault().Ide))));
                                }
                                else executaCancelamentoItem(itemFiltradoUI.linha, itemFiltradoUI.MotivoCancelamento.Ide, itemFiltradoUI.Obs);
                            }
                            else resetTxtEanForCancelamento();
                        }
                    }
                }
                else if (count > 0)
                {
                    // Checked only for cancellation by line; cancellation by code goes straight to
                    // the dialogs above.
                    valStatusMovimento();

                    if (solicitaLinhaMotivo)
                    {
                        using (Cancela_ItemUI view = new Cancela_ItemUI(count, selVendedor, false, false, MotivoCancelamento.TIPO_CANCELAMENTO.Item, false) { Owner = this.principal })
                        {
                            if (view.ShowDialog().Value) executaCancelamentoItem(view.Linha, view.MotivoCancelamento.Ide, view.Obs);
                        }
                    }
                    else executaCancelamentoItem(count, Guid.Empty);
                }

                // Refreshes the list, the barcode focus, the product name and the photo after any
                // path, including a refused or empty cancellation.
                fillListProdutos();

                txtEan.focusAndSelectAll();
                txtNomeProd.EditValue = string.Empty;

                setaFotoProduto();
            }
            catch (ExceptionFP exc)
            {
                // Business-rule errors are shown with the Asterisk icon; other errors use
                // mensagemPdv's default.
                mensagemPdv(exc.getExceptionMessage(), "", System.Windows.MessageBoxImage.Asterisk);
            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }


        /// <summary>
        /// Toggles contingency mode on the main window after the negative-permission check, which
        /// stops the toggle if it throws.
        /// </summary>
        internal void callModoContingencia()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteAtivarModoContingenciaPDV, Tipo.PDV);
                principal.toggleModoContingencia();
            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }

        /// <summary>
        /// Chama a janela de liberar password dependendo do uso de usar senha de barras
        /// </summary>
        public bool callLiberarPassword(Tela telaPermissao,
                                        Tipo type = Tipo.PDV,
                                        bool validaPermissaoNegativa = false,
                                        bool saveLog = false,
                                        string customLogMenssagem = "")
        {
            // Stays false when the dialog throws, so any failure counts as not released.
            var blnLib = false;
            // UsarSenhaBarras chooses a barcode-password dialog; otherwise a user-and-password
            // dialog is shown. Both store the releasing user in userLiberou, which callers then
            // pass as the acting employee.
            if (Login.get.PDV.UsarSenhaBarras)
            {
                MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenha view = new MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenha(telaPermissao, validaPermissaoNegativa, type) { Owner = this.principal };
                try
                {
                    view.ShowDialog();
                    userLiberou = view.userLiberou;

                    // A log entry is written only when saveLog is set and the release succeeded,
                    // and it uses customLogMenssagem as its text.
                    if (saveLog && view.blnValidado) LogBLL.save(Tipo.PDV, customLogMenssagem, telaPermissao, view.userLiberou);

                    blnLib = view.blnValidado;
                }
                catch (Exception exc)
                {
                    mensagemPdv(exc.getExceptionMessage());
                }
                finally { view.Close(); }

            }
            else
            {
                try
                {
                    // This dialog is kept in the pass field instead of a local variable, and it is
                    // closed in the finally block.
                    pass = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa) { Owner = this.principal };
                    pass.ShowDialog();
                    blnLib = pass.blnValidado;
                    userLiberou = pass.userLiberou;
                    if (saveLog && pass.blnValidado) LogBLL.save(Tipo.PDV, customLogMenssagem, telaPermissao, pass.userLiberou);

                }
                catch (Exception exc)
                {
                    mensagemPdv(exc.getExceptionMessage());
                }
                finally { pass.Close(); }
            }

            // True only when the dialog reports the password as validated.
            return blnLib;
        }

        /// <summary>
        /// Opens the simplified exchange screen for the current sale and attaches the exchange
        /// movement it returns.
        /// </summary>
        public void callTroca()
        {

            try
            {
                //Caso já tenha sido adicionado os produtos de saida, PARA SEMPRE exibe mensagem.
                selObject.isValidModoTroca();

                // Basic exchange rules are checked before any permission prompt, so an invalid
                // sale never asks for a password.
                MovimentoBLL.isValidTrocaBasic(selObject);

                bool fromPdv = false;

                // fromPdv is true only when the permission was missing and a password released it;
                // that flag is passed to the exchange screen.
                if (!CommonBLL.valPermissaoBool(Tela.Troca_Simplificada, Tipo.PDV))
                {
                    fromPdv = callLiberarPassword(Tela.Troca_Simplificada, Tipo.PDV);
                    if (!fromPdv) return;
                }

                using (MibeVio.Comercial.SaidaUIs.TrocaSimplificadaUI view = new MibeVio.Comercial.SaidaUIs.TrocaSimplificadaUI(selObject,
                                                                                                                              ((Entity.Configs.Saida_Config)Entity.Login.get.PDV).OperacaoTroca,
                                                                                                                              selTabela,
                                                                                                                              ((Entity.Configs.Saida_Config)Entity.Login.get.PDV).MostrarTabelaCusto,
                                                                                                                              fromPdv,
                                                                                                                              false,
                                                                                                                              false) { Owner = principal })
                {
                    if (view.ShowDialog().Value)
                    {
                        // An exchange with no products is stored as Guid.Empty and a new, empty
                        // Movimento, which detaches any earlier exchange.
                        selObject.Troca__Ide = view.selObjTroca.ProdutosOnlyEntradaSaida.Any() ?
                                          view.selObjTroca.Ide :
                                          Guid.Empty;
                        selObject.Troca = view.selObjTroca.ProdutosOnlyEntradaSaida.Any() ? view.selObjTroca : new Movimento();

                        if (selObject.isNotEfetivado())
                        {
                            // The operation type is copied from the operation before saving so the
                            // stored movement matches it.
                            selObject.Tipo_Operacao = selObject.Operacao.Tipo;
                            
                            // A movement that holds only the exchange is not saved here; only the
                            // product list is refreshed.
                            if(selObject.isNotOnlyTroca())
                            {
                                MovimentoBLL.saveTransaction(selObject, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, true, false);
                            }
                            fillListProdutos();
                            
                        }
                    }
                }


            }
            catch (Exception exc)
            {
                mensagemPdv(exc.getExceptionMessage());
            }
        }


    }
}
