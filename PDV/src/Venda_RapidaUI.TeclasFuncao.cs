/*
 * Function-key actions for the quick-sale point-of-sale screen, each working on the movement held
 * in selObject. callFuncaoFx takes the ButtonItem configured for a pressed key in Login.get.PDV
 * and dispatches it by type or by code to one handler. Most handlers follow the same order:
 * validate the movement's state, ask for a supervisor password through callLiberarPassword where a
 * permission requires it, open a modal dialog owned by principal, and then save or refresh the
 * form. Most public handlers catch every exception and report it through mensagemPdv, so a failed
 * action leaves the screen usable. callSolicitaCpfUI can instead rethrow when asked to.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BLL;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using Entity;
using static MibeVio.App;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes.SaidasUIs;
using DevExpress.Utils;
using DevExpress.Xpf.WindowsUI;
using static Entity.Extensions;
using Entity.Enumerators;
using static Entity.Keys;
using Util;
using static Util.Extensions.GuidExtension;
using Entity.Configs;
using System.Windows.Threading;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using static Entity.LayoutImpressao;
using Util.Extensions;
using Util.Exceptions;
using BLL.Tef;
using MibeVio.Comercial;
using DevExpress.Xpf.LayoutControl;
using DAL.Repositorys;

namespace PDV
{
    public partial class Venda_RapidaUI : UserControl, IDisposable
    {

        /// <summary>
        /// Opens the export dialog for the current movement as a CF-e, refusing unsaved movements
        /// and any CF-e that is not authorized or cancelled.
        /// </summary>
        public void callExportarCfe()
        {
            try
            {
                // An empty Ide means the movement was never saved or loaded, so there is nothing
                // to export yet.
                if (selObject.Ide.isEmpty())
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");

                // The emission model is set before the dialog is built so that the export works on
                // the CF-e model rather than whatever model the movement carried.
                selObject.setTipo_NFe_Emissao = Entity.Movimento_NFe.MODELO.CFe;
                // Only situations "A" and "C" can be exported; any other situation falls to the
                // else branch and is reported as an error.
                if (selObject.Dados_NFe.NFe_Situacao.Equals('A'.ToString()) ||
                    selObject.Dados_NFe.NFe_Situacao.Equals('C'.ToString()))
                {
                    SaidaUI_ExportarNFe f = new SaidaUI_ExportarNFe(selObject) { Owner = principal };
                    f.ShowDialog();
                }
                else
                    throw new ExceptionFP("CFe deve estar Autorizado ou Cancelado para ser exportado");
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Delegates TEF receipt printing for the current movement to PrintTefBLL.
        /// </summary>
        public void printTEF()
            => PrintTefBLL.printTEF(selObject);

        /// <summary>
        /// Throws ExceptionFP when printing is not allowed. It runs the business check first, then
        /// requires a password release when the rule for tickets of movements that are not yet
        /// effective applies.
        /// </summary>
        private void validPermissaoPrintTicket()
        {
            MovimentoBLL.validPrintTicket(selObject);
            // The exception carries the screen name, so the message shown says which permission
            // was denied.
            if (MovimentoBLL.validPermiteImprimirTicketDeVendaNaoEfetivado(selObject) &&
                !callLiberarPassword(Tela.ExigirEfetivacaoImpressaoTicketVenda, BLL.Tipo.PDV, true, true, ""))
                    throw new ExceptionFP(Tela.ExigirEfetivacaoImpressaoTicketVenda.Nome);
        }

        /// <summary>
        /// Lets MovimentoBLL decide, using the open cash movement from the login, whether a
        /// customer credit receipt is printed after the ticket.
        /// </summary>
        private void checkPrintComprovanteCreditoCliente()
            => MovimentoBLL.checkPrintComprovanteCreditoCliente(selObject, Login.get.CaixaMov);

        /// <summary>
        /// Prints the sale ticket. The steps run in order: save check, print permission, optional
        /// password checks, optional printer and layout choice, promotion recalculation, print, and
        /// credit receipt. Any failure stops the sequence and is shown to the operator. Pass false
        /// to skip the first-print and reprint password checks.
        /// </summary>
        public void callTicket(bool validPermissao = true)
        {
            try
            {
                // Runs before any permission check, so the ticket is printed from a saved state of
                // the movement.
                isSaveManual();
                validPermissaoPrintTicket();
                string printer = string.Empty;
                if (validPermissao)
                {
                    // The first-print rule only blocks when the password release is refused.
                    if (MovimentoBLL.validPermitePrimeiraImpressaoTicket(selObject) &&
                        !callLiberarPassword(Tela.ImpressaoTicket, BLL.Tipo.PDV, false, true, ""))
                            throw new ExceptionFP(Tela.ImpressaoTicket.Nome);

                    // A reprint is detected by TicketImpressoData holding a real date. A movement
                    // never printed keeps the default date and skips this check.
                    if (MovimentoBLL.validPermiteReimpressaoTicket(selObject) &&
                        selObject.TicketImpressoData.isNotDefaultDate() &&
                        !callLiberarPassword(Tela.NaoPermiteReimpressaoTicket, BLL.Tipo.PDV, true, true, ""))
                            throw new ExceptionFP(Tela.NaoPermiteReimpressaoTicket.Nome);
                }
                // When the operation does not ask for a printer, printer stays empty and the
                // choice is left to TicketBLL.
                if (selObject.Operacao.Solicitar_Impressora)
                {
                    using (ImpressoraUI_Search f = new ImpressoraUI_Search())
                    {
                        f.Owner = principal;
                        // Cancelling the printer dialog aborts the whole print with an error
                        // rather than falling back to the empty printer.
                        if (f.ShowDialog().Value)
                            printer = f.selObj;
                        else
                            throw new ExceptionFP("Selecione uma impressora!");
                    }
                }

                // The chosen layout is written into the movement's operation, so it stays on
                // selObject after this call.
                if (selObject.Operacao.Solicitar_Ticket)
                {
                    using (LayoutImpressaoUISearch f = new LayoutImpressaoUISearch(TIPO_IMPRESSAO_TICKET.TICKET_VENDA))
                    {
                        f.Owner = principal;
                        if (f.ShowDialog().Value)
                            selObject.Operacao.Layout_Ticket = f.selObj;
                        else
                            throw new ExceptionFP("Selecione um layout de ticket!");
                    }
                }

                // Promotions are recalculated just before printing, so the ticket shows the
                // current promotional prices.
                callCalcPromocao();
                TicketBLL.printTermica_Ticket(selObject, printer, TIPO_IMPRESSAO_TICKET.TICKET_VENDA, false, true);
                checkPrintComprovanteCreditoCliente();
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Lets the operator pick a stored sequence for the current price table. The chosen
        /// movement becomes selObject only after it passes the outgoing-movement validation, and
        /// then the form is refilled.
        /// </summary>
        public void callSearchSeq()
        {
            try
            {
                Venda_RapidaUI_Sequencia f = new Venda_RapidaUI_Sequencia(
                    Venda_RapidaUI_Sequencia.TIPO_BUSCA_SEQUENCIA.PDV, selTabela) { Owner = principal };
                bool? b = f.ShowDialog();
                if (b.HasValue && b.Value)
                {
                    // Validation comes before the assignment, so a rejected movement never
                    // replaces the current one.
                    MovimentoBLL.isValidCarregarMovimentoTipoSaida(f.movimento);
                    selObject = f.movimento;
                    fillForm(false, true, false);
                }
            }
            catch (Exception ex)
            {
                // The splash screen is closed before the error message so it cannot cover the
                // message box. The finally block closes it on the success path too.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }

        }

        /// <summary>
        /// Opens customer search and, on confirmation, assigns the chosen customer to the movement
        /// and refreshes the dependent parts of the form. It returns the dialog result, or false
        /// when an exception was caught.
        /// </summary>
        public bool callBuscaCliente(bool isDelivery = false)
        {
            try
            {
                // Permission and movement-state checks run first, so a blocked operator or an
                // effective movement never sees the search dialog.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteInformarClientePDV, BLL.Tipo.PDV);
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(selObject);
                // The search starts empty except for delivery on a configured PDV whose current
                // customer is not the default one. In that case the current customer is reloaded
                // so its data appears prefilled.
                Entity.Cli_For cliFor = (!isDelivery || Login.get.PDV == null || selObject.Cli_For.Ide.Equals((Login.get.PDV as Saida_Config).ClientePadrao)) ? new Entity.Cli_For() : Cli_ForBLL.get(selObject.Cli_For.Ide);
                using (MibeVio.CRM.Cliente_SearchUI f = new MibeVio.CRM.Cliente_SearchUI(cliFor, selObject, false, false, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.FRENTE_CAIXA, isDelivery))
                {
                    f.Owner = principal;
                    bool result = f.ShowDialog().Value;
                    if (result)
                    {
                        // Changing the customer may check stock and may save, depending on the
                        // PDV's VerificarEstoque and manual-save settings.
                        MovimentoBLL.changeClienteMovimento(selObject, f.selectedObject, (Login.get.PDV as Saida_Config).VerificarEstoque, Login.get.PDV.isNotGravarManual());
                        // The customer note is shown only when the PDV enables it, the customer
                        // code is neither zero nor 1, the customer is not the PDV default, and the
                        // note is not empty.
                        if (Login.get.PDV != null && Login.get.PDV.ExibirObsCliente && selObject.Cli_For.Codigo.isNotZero() && !selObject.Cli_For.Codigo.Equals(1L) && !selObject.Cli_For.Ide.Equals((Login.get.PDV as Saida_Config).ClientePadrao) && selObject.Cli_For.Obs.isNotEmpty())
                            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => { 
                                WinUIMessageBox.Show(Window.GetWindow(this), selObject.Cli_For.Obs, string.Empty, MessageBoxButton.OK); 
                            }));

                        // The SPC credit check is posted at Background priority, so its message
                        // comes after the refresh below and does not block returning the result.
                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => {
                            if (selObject.Cli_For.isValidConsultaSpc)
                                mensagemPdv(Cli_ForBLL.getSituacaoConsultaSpcCliente(selObject.Cli_For), "", MessageBoxImage.Error, true);
                        }));

                        // Product list, customer, price table and seller are refilled because
                        // changing the customer can change each of them.
                        fillListProdutos();
                        fillCliente(true, false);
                        fillTabela(true);
                        fillVendedor(true, true);
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }

            return false;
        }

        /// <summary>
        /// Opens the contingency-notes window. It opens directly when the operator has the
        /// permission and otherwise only after a password release; a refused release does nothing.
        /// </summary>
        public void callContingencia()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.Enviar_Contingencia_NFCe, BLL.Tipo.PDV))
                {
                    ContingenciaUI f = new ContingenciaUI(false, false, Keys.TIPO.PDV) { Owner = principal };
                    f.ShowDialog();
                }
                else
                {
                    if (callLiberarPassword(Tela.Enviar_Contingencia_NFCe, BLL.Tipo.PDV, false, false, ""))
                    {
                        ContingenciaUI f = new ContingenciaUI(false, false, Keys.TIPO.PDV) { Owner = principal };
                        f.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Opens the secondary options dialog, passing this screen so the dialog can act on it.
        /// </summary>
        public void callOutrasOpcoes()
        {
            try
            {
                using (OutrasOpcoes f = new OutrasOpcoes(this) { Owner = principal })
                    f.ShowDialog();
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Função para buscar o produto que será dado desconto e acrescimo
        /// </summary>
        /// <returns></returns>
        private Produto searchProdForDescontoAcrescimo()
        {
            // prodSel stays null unless txtEan has text.
            Produto prodSel = null;
            // A missing price table only produces a warning; the lookup below still runs.
            if (selTabela.Ide.isEmpty())
                MessageBox.Show("SELECIONAR TABELA DE PREÇOS.");
            if (!string.IsNullOrEmpty(txtEan.DisplayText))
            {
                string EAN = txtEan.DisplayText;
                string codigo = txtEan.DisplayText;
                decimal qtdSel = 0;
                //Verifica se digitou o pesquisarCodigo
                if (codigo.Substring(0, 1).Equals("*"))
                {
                    codigo = codigo.Substring(1);
                    prodSel = ProdutoBLL.getAllCodigoForMovimento(codigo);
                    txtEan.EditValue = codigo;
                }
                //Verifica se é balança
                else if ((Login.get.PDV as Saida_Config).BalancaUtiliza && EAN.Substring(0, 1).Equals("2") && EAN.Length == 13)
                {
                    // The product code is the BalancaDigitos digits after the leading "2", parsed
                    // as an integer to drop leading zeros. With 4 digits, "2012300012507" gives
                    // "0123", which becomes code "123".
                    codigo = int.Parse(EAN.Substring(1, (Login.get.PDV as Saida_Config).BalancaDigitos)).ToString();
                    prodSel = ProdutoBLL.getAllCodigoForMovimento(codigo);

                    // parteValor is where the value starts, right after the product digits.
                    // tamParteValor takes everything up to the final digit, which is skipped. With
                    // 4 product digits: parteValor = 5 and tamParteValor = 13 - 5 - 1 = 7.
                    int parteValor = (Login.get.PDV as Saida_Config).BalancaDigitos + 1;
                    int tamParteValor = EAN.Length - parteValor - 1;
                    
                    // Return type 0 reads the label as a price with 2 decimals. In the example,
                    // "0001250" becomes "00012,50", which is 12.50 when the comma is the decimal
                    // separator.
                    if ((Login.get.PDV as Saida_Config).BalancaEtiquetaTipoRetorno == 0) //Valor
                    {
                        string valor = EAN.Substring(parteValor, tamParteValor).Insert(tamParteValor - 2, ",");
                        qtdSel = decimal.Round(decimal.Parse(valor), 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // Otherwise the label holds a quantity using the product's own decimal
                        // count. With Qtde_Decimal 3, "0001250" becomes "0001,250", which is
                        // 1.250. The product must have been found for this to run.
                        string valor = EAN.Substring(parteValor, tamParteValor).Insert(tamParteValor - prodSel.Qtde_Decimal, ",");
                        qtdSel = decimal.Round(decimal.Parse(valor), prodSel.Qtde_Decimal, MidpointRounding.AwayFromZero);
                    }
                }
                else
                {
                    prodSel = ProdutoBLL.getAllCodigoForMovimento(codigo);
                }
            }
            // An empty code or an input-only product produces a "not found" warning, but prodSel
            // is still returned to the caller.
            if (string.IsNullOrEmpty(prodSel.Codigo) || prodSel.Insumo)
                MessageBox.Show("PRODUTO NÃO ENCONTRADO.");
            return prodSel;
        }

        /// <summary>
        /// Throws ExceptionFP when the movement cannot be edited. Bridge rules are checked first,
        /// then effective status, then receiving mode; only the first rule that fails is reported.
        /// </summary>
        public void valStatusMovimento()
        {
            // A movement with Status 1 on a bridge server is blocked outside bridge mode unless it
            // was released as read-only.
            if (selObject.Status == 1 && !Login.get.ModoBridge && (Login.get.BridgeServer && !selObject.Liberar_Movimento.Equals(Movimento.LIBERAR_MOVIMENTO.LIBERADO_READONLY)))
                throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
            else if (Login.get.ModoBridge && selObject.Liberar_Movimento.Equals(Movimento.LIBERAR_MOVIMENTO.LIBERADO_READONLY))
                throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
            if (selObject.isNotEditable)
                throw new ExceptionFP("Movimento já efetivado.");
            else if (selObject.ModoRecebimento)
                throw new ExceptionFP("Movimento em modo recebimento.");
        }

        /// <summary>
        /// Applies a discount or surcharge to the whole movement, or to one item when
        /// descontoNoItem is true. The item is either launched from the code in txtEan or picked by
        /// line number.
        /// </summary>
        public void callDescontoAcrescimo(bool descontoNoItem = false)
        {
            Movimento_Produto selectItem = null;
            // Becomes true once the discount window has returned. The catch block uses it to tell
            // whether the window must still be closed and the flow reopened.
            bool isCallFecharAberture = false;
            System.Windows.Window windowDescAcresc = null;
            try
            {
                // Troca mode and movement status are validated before anything is added or any
                // dialog opens.
                selObject.isValidModoTroca();
                valStatusMovimento();
                TipoDescontoAcrescimo tipoFrameDescAcresc;
                if (descontoNoItem)
                {
                    if (!string.IsNullOrEmpty(txtEan.DisplayText))
                    {
                        ProdutoComposicao objProdutoComposicao = new ProdutoComposicao();
                        // A composition is loaded only for manufactured products. Otherwise the
                        // empty one leads to null being passed below.
                        if (prodSel.Fabricado)
                            objProdutoComposicao = ProdutoComposicaoBLL.getByProdutoToLight(prodSel.Codigo);
                        decimal qtdLancamento = txtQtd.getDecimalValue();
                        // With text in txtEan, the item is launched into the movement first, with
                        // the typed quantity, and the discount then applies to this new item.
                        selectItem = MovimentoBLL.old_addOutgoingItem(selObject, searchProdForDescontoAcrescimo(), selVendedor,
                            qtdLancamento, selTabela, Entity.Configs.Saida_Config.TIPO_LANCA_ITEM.PDV.toStringDescription(), 0, (Login.get.PDV as Saida_Config).ProdSemEstoque, false, false,
                            0, Movimento_Produto.TIPO.Pedido, objProdutoComposicao.Ide.isEmpty() ? null : objProdutoComposicao, "", false, 0, null, true, false);
                    }
                    else if (selObject.Produtos.Count > 0)
                    {
                        // The operator picks a 1-based line among the entry/exit items and a
                        // reason; the dialog's count of those items is passed in.
                        Cancela_ItemUI f = new Cancela_ItemUI(selObject.ProdutosOnlyEntradaSaida.Count, selVendedor, true, false, MotivoCancelamento.TIPO_CANCELAMENTO.PDV, false);
                        f.Owner = principal;
                        using (f)
                        {
                            bool result = f.ShowDialog().Value;
                            int linha = f.Linha;
                            if (!result || linha - 1 < 0)
                            {
                                MessageBox.Show("Selecione um item.");
                                return;
                            }
                            else
                            {
                                selectItem = (selObject.ProdutosOnlyEntradaSaida[linha - 1]);
                                // The chosen reason and note are stored on the item itself.
                                selectItem.MotivoDescontoAcrescimo__Ide = f.MotivoCancelamento.Ide;
                                selectItem.MotivoDescontoAcrescimo = f.Obs;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Não existem itens lançados.");
                        return;
                    }
                }
                else if (selObject.Produtos.Count == 0)
                {
                    MessageBox.Show("Não existem itens lançados.");
                    return;
                }

                // No selected item means a movement-level frame of type Desconto; a selected item
                // gets the Acrescimo type.
                tipoFrameDescAcresc = selectItem == null ? TipoDescontoAcrescimo.Desconto : TipoDescontoAcrescimo.Acrescimo;
                // The window receives the PDV's price-change setting and a copy of the logged
                // user.
                windowDescAcresc = MibeVio.App.criaWindow(new Desconto_PDV(selObject, selectItem, (Login.get.PDV as Saida_Config).ProdAlteraPreco, null, tipoFrameDescAcresc, Login.get.copyUser), principal);
                windowDescAcresc.Owner = principal;
                bool result2 = windowDescAcresc.ShowDialog().Value;
                isCallFecharAberture = true;
                if (result2)
                {
                    if (!descontoNoItem)
                    {
                        // After a confirmed movement-level change, a reason is requested only when
                        // the MotivoDescontoMovimento rule makes it mandatory.
                        if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoDescontoMovimento, BLL.Tipo.PDV))
                        {
                            CancelarMovimentoSearch sMotivo = new CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO_ACRESCIMO_MOVIMENTO);
                            sMotivo.Owner = principal;
                            using (sMotivo)
                            {
                                sMotivo.ShowDialog();
                                selObject.MotivoDescontoAcrescimo__Ide = sMotivo.selectObeject.Ide;
                            }
                        }
                    }
                    // A confirmed change clears any previous sale release, so the movement must be
                    // released again, and the totals are recalculated before saving.
                    selObject.Liberou_Saida = false;
                    selObject.Liberou_User = new Funcionario();
                    selObject.calcTotais();
                    MovimentoBLL.saveTransaction(selObject, true, false, true, Movimento.LIBERAR_MOVIMENTO.NORMAL, true, true);
                    resetaTela();
                }
                else
                {
                    windowDescAcresc.Close();
                }
                // The product list, footer icons and sequence are refreshed whether the window was
                // confirmed or cancelled.
                fillListProdutos();
                principal.setIconsFooter(selObject, false);
                fillSequencia();
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
                // If the failure happened before the window returned, the window is closed and the
                // whole flow starts again with the same mode.
                if (!isCallFecharAberture && windowDescAcresc != null)
                {
                    windowDescAcresc.Close();
                    callDescontoAcrescimo(descontoNoItem);
                }
            }
        }

        /// <summary>
        /// Runs the TEF administrative transaction and shows any error.
        /// </summary>
        public void callTefMenuAdministrativo()
        {
            try
            {
                TransacaoAdministrativaTefBLL.efetuar();
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// After a password release, cancels the movement's commission through MovimentoBLL,
        /// passing userLiberou, and refreshes the product list.
        /// </summary>
        public void callCancelarComissao()
        {
            try
            {
                if (callLiberarPassword(Tela.CancelarComissao, BLL.Tipo.PDV, false, true, ""))
                {
                    MovimentoBLL.cancelarComissaoTransaction(selObject, userLiberou);
                    fillListProdutos();
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Requires a movement that is neither effective nor merged, plus a password release,
        /// before opening the commission editor. The form is reset only when the editor confirms.
        /// </summary>
        public void callAlterarComissao()
        {
            try
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(selObject);
                if (callLiberarPassword(Tela.AlterarComissao, BLL.Tipo.PDV, false, true, ""))
                {
                    Window w = MibeVio.App.criaWindow(new ComissaoUI(selObject), principal);
                    w.Owner = principal;
                    if(w.ShowDialog().Value)
                        resetaTela();
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// On confirmation, the movement returned by the freight dialog replaces selObject and is
        /// saved at once.
        /// </summary>
        public void callFrete()
        {
            try
            {
                SaidaUIFrete f = new SaidaUIFrete(selObject, false, false, false) { Owner = principal };
                if (f.ShowDialog().Value)
                {
                    selObject = f.movimento;
                    callGravar(true);
                }
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Payment-type buttons close the sale with their payment form. Other buttons are matched
        /// by Codigo against the static ButtonItem entries in order, and the first match runs. A
        /// code that matches none does nothing.
        /// </summary>
        private void callFuncaoFx(ButtonItem buttonItem)
        {
            if (buttonItem.Tipo.Equals(ButtonItem.TIPO.PAGAMENTO))
                fechamentoRapido(buttonItem.Forma_Pagamento);
            else if (buttonItem.Codigo.Equals(ButtonItem.Sair.Codigo))
                callEscape();
            else if (buttonItem.Codigo.Equals(ButtonItem.BuscaSequencia.Codigo))
                callSearchSeq();
            else if (buttonItem.Codigo.Equals(ButtonItem.JuntarMesa.Codigo))
                callJuntarMesa();
            else if (buttonItem.Codigo.Equals(ButtonItem.ListarMesa.Codigo))
                callListarMesas();
            else if (buttonItem.Codigo.Equals(ButtonItem.LiberarVenda.Codigo))
                callLiberaVenda();
            else if (buttonItem.Codigo.Equals(ButtonItem.ConsultarProduto.Codigo))
                callSearchProduto();
            else if (buttonItem.Codigo.Equals(ButtonItem.DescontoAcrescimoItem.Codigo))
                callDescontoAcrescimo(true);
            else if (buttonItem.Codigo.Equals(ButtonItem.AbrirGaveta.Codigo))
                callAbreGaveta(Login.get.User);
            else if (buttonItem.Codigo.Equals(ButtonItem.QtdeValor.Codigo))
                callQtde();
            else if (buttonItem.Codigo.Equals(ButtonItem.Ticket.Codigo))
                callTicket();
            else if (buttonItem.Codigo.Equals(ButtonItem.Nfce.Codigo))
                callNFCe();
            else if (buttonItem.Codigo.Equals(ButtonItem.NfceExportar.Codigo))
                callExportarNFCe();
            else if (buttonItem.Codigo.Equals(ButtonItem.NfceCancelar.Codigo))
                callCancelaNFCe();
            else if (buttonItem.Codigo.Equals(ButtonItem.NotasContingencia.Codigo))
                callContingencia();
            else if (buttonItem.Codigo.Equals(ButtonItem.Cfe.Codigo))
                callCFe();
            else if (buttonItem.Codigo.Equals(ButtonItem.CfeExportar.Codigo))
                callExportarCfe();
            else if (buttonItem.Codigo.Equals(ButtonItem.CfeCancelar.Codigo))
                callCancelaCfe();
            else if (buttonItem.Codigo.Equals(ButtonItem.LerQrCode.Codigo))
                callHabilitaLeituraQRCode(false);
            else if (buttonItem.Codigo.Equals(ButtonItem.TrocaSimplificada.Codigo))
                callTroca();
            else if (buttonItem.Codigo.Equals(ButtonItem.CarneRapido.Codigo))
                callCarneRapido();
            else if (buttonItem.Codigo.Equals(ButtonItem.DescontoAcrescimoVenda.Codigo))
                callDescontoAcrescimo();
            else if (buttonItem.Codigo.Equals(ButtonItem.ResumoCaixa.Codigo))
                callRelatorioCaixaAberto();
            else if (buttonItem.Codigo.Equals(ButtonItem.RetiradaCaixa.Codigo))
                callRetiradaCaixa(Login.get.User);
            else if (buttonItem.Codigo.Equals(ButtonItem.EntradaCaixa.Codigo))
                callEntradaCaixa(Login.get.User);
            else if (buttonItem.Codigo.Equals(ButtonItem.AlterarComposicao.Codigo))
                callAlteraComposicao();
            else if (buttonItem.Codigo.Equals(ButtonItem.InformarVendedor.Codigo))
                callInformaVendedor();
            else if (buttonItem.Codigo.Equals(ButtonItem.TrocarTabela.Codigo))
                callTrocaTabela();
            else if (buttonItem.Codigo.Equals(ButtonItem.RelatorioGerenciais.Codigo))
                callRelatoriosGerenciais();
            else if (buttonItem.Codigo.Equals(ButtonItem.TrocaOperacao.Codigo))
                callTrocaOperacao();
            else if (buttonItem.Codigo.Equals(ButtonItem.TransformaOrcamentoVenda.Codigo))
                callTransformaOrcamentoVenda();
            else if (buttonItem.Codigo.Equals(ButtonItem.CalcularPromoAtacarejo.Codigo))
                callCalcPromocao();
            else if (buttonItem.Codigo.Equals(ButtonItem.Desefetivar.Codigo))
                callDesefetivaWithConfirm();
            else if (buttonItem.Codigo.Equals(ButtonItem.LiberarMovimento.Codigo))
                callLiberarMovimento();
            else if (buttonItem.Codigo.Equals(ButtonItem.CancelarLiberacao.Codigo))
                callCancelarLiberacao();
            else if (buttonItem.Codigo.Equals(ButtonItem.TefMenuAdministrativo.Codigo))
                callTefMenuAdministrativo();
            else if(buttonItem.Codigo.Equals(ButtonItem.AtivarModoContingencia.Codigo))
                callModoContingencia();
            else if (buttonItem.Codigo.Equals(ButtonItem.Limpar.Codigo))
                callLimpar();
            else if (buttonItem.Codigo.Equals(ButtonItem.Gravar.Codigo))
                callGravar(true);
            else if (buttonItem.Codigo.Equals(ButtonItem.InformarDetalhes.Codigo))
                callSolicitaCpfUI();
            else if (buttonItem.Codigo.Equals(ButtonItem.BuscaMovimento.Codigo))
                callBuscaMovimento();
            else if (buttonItem.Codigo.Equals(ButtonItem.MovimentoAnterior.Codigo))
                loadMovimentoAnterior();
            else if (buttonItem.Codigo.Equals(ButtonItem.MovimentoProximo.Codigo))
                loadProximoMovimento();
            else if (buttonItem.Codigo.Equals(ButtonItem.CancelaConferenciaMesa.Codigo))
                callCancelaModoRecebimento();
            else if (buttonItem.Codigo.Equals(ButtonItem.TefReimprimir.Codigo))
                callReimprimirTef();
            else if (buttonItem.Codigo.Equals(ButtonItem.OutrasFormas.Codigo))
                callRecebimento();
            else if (buttonItem.Codigo.Equals(ButtonItem.CancelarItem.Codigo))
                cancelaItem();
            else if (buttonItem.Codigo.Equals(ButtonItem.BuscaCliente.Codigo))
                callBuscaCliente();
            else if (buttonItem.Codigo.Equals(ButtonItem.OutrasOpcoes.Codigo))
                callOutrasOpcoes();
            else if (buttonItem.Codigo.Equals(ButtonItem.ImportarProdutosMovimento.Codigo))
                callImportarProdutosMovimento();
            else if (buttonItem.Codigo.Equals(ButtonItem.AssociarComanda.Codigo))
                callAssociarComanda();
            else if (buttonItem.Codigo.Equals(ButtonItem.TransformaReservaVenda.Codigo))
                callTransformaReservaVenda();
            else if (buttonItem.Codigo.Equals(ButtonItem.GerenciarDelivery.Codigo))
                callMonitorDelivery();
            else if (buttonItem.Codigo.Equals(ButtonItem.Delivery.Codigo))
                callDelivery();
            else if (buttonItem.Codigo.Equals(ButtonItem.NfsePrint.Codigo))
                callPrintNfse();
            else if (buttonItem.Codigo.Equals(ButtonItem.NfseCancela.Codigo))
                callCancelaNfse();
            else if (buttonItem.Codigo.Equals(ButtonItem.CancelarComissao.Codigo))
                callCancelarComissao();
            else if (buttonItem.Codigo.Equals(ButtonItem.AlterarComissao.Codigo))
                callAlterarComissao();
            else if (buttonItem.Codigo.Equals(ButtonItem.Frete.Codigo))
                callFrete();
            else if (buttonItem.Codigo.Equals(ButtonItem.Totem.Codigo))
                callTotem();
            else if (buttonItem.Codigo.Equals(ButtonItem.CancelarMesa.Codigo))
                callCancelarMesa();
            else if (buttonItem.Codigo.Equals(ButtonItem.Efetivar.Codigo))
                callEfetivar();
            else if (buttonItem.Codigo.Equals(ButtonItem.ImprimirCarne.Codigo))
                callImprimirCarne();
            else if (buttonItem.Codigo.Equals(ButtonItem.RecalcularImpostos.Codigo))
                callRecalcularImpostos();
        }

        /// <summary>
        /// Each F-key handler passes the ButtonItem configured for that key in the PDV settings, so
        /// remapping a key needs no code change.
        /// </summary>
        private void btnFuncaoF4_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF4);

        private void btnFuncaoF6_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF6);

        private void btnFuncaoF7_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF7);

        private void btnFuncaoF8_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF8);

        private void btnFuncaoF9_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF9);

        private void btnFuncaoF10_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF10);

        private void btnFuncaoF11_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF11);

        private void btnFuncaoF12_Click(object sender, EventArgs e)
            => callFuncaoFx(Login.get.PDV.FuncaoF12);

        /// <summary>
        /// The CPF dialog is forced only on movements that are not effective, and only when CPF is
        /// mandatory or the PDV asks for driver and vehicle data.
        /// </summary>
        private void solicitaCPF()
        {
            if (selObject.isNotEfetivado() && (verificaCPFObrigatorio() || Login.get.PDV.Solicita_Dados_Condutor_E_Veiculo))
                callSolicitaCpfUI(rethrow: true);
        }

        /// <summary>
        /// Opens the CPF and details dialog after confirming that the movement is not effective in
        /// the database and is valid for troca mode. On confirmation, it saves even when no
        /// customer was chosen.
        /// </summary>
        public void callSolicitaCpfUI(bool showObs = false, bool rethrow = false)
            {
            try
            {
                MovimentoBLL.validEfetivadoDb(selObject.Ide);
                selObject.isValidModoTroca();
                Venda_Rapida_SolicitaCPFUI f = new Venda_Rapida_SolicitaCPFUI(this, selObject) { Owner = principal };
                bool result = f.ShowDialog().Value;
                if (result)
                {
                    // Only a returned customer with a non-empty Ide replaces the movement's
                    // customer; a null or empty result keeps the current one.
                    if (f.selObject == null ? false : f.selObject.Ide.isNotEmpty())
                    {
                        MovimentoBLL.changeClienteMovimento(selObject, f.selObject, (Login.get.PDV as Saida_Config).VerificarEstoque, Login.get.PDV.isNotGravarManual());
                        fillCliente(result);
                    }
                    // Saving runs on every confirmation, so details entered without a customer are
                    // also stored.
                    callGravar(false);
                }
            }
            catch (Exception ex)
            {
                // The payment paths call through solicitaCPF and must stop on a failure.
                if (rethrow) throw;
                mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Error, true);
            }
        }

    }
}
