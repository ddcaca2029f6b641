/*
 * Handles the outbound movement window's bar and button clicks for NF-e and NFC-e actions (emit or
 * print, email, cancel, export, number voiding, correction letter) and for related movement
 * actions (thermal ticket, freight, undoing effectivation, notes, exchange, delete, release).
 * Every fiscal handler first requires lblSequencia to show a sequence, then sets
 * selObject.setTipo_NFe_Emissao to the model before opening a dialog built on selObject. It then
 * calls fillDocFiscais or fillListProdutos to refresh the window. Some dialogs hand back a
 * movement that replaces selObject, so later actions work on the updated data. ExceptionFP
 * messages go to the status bar bStatus, and other exceptions mostly go to a MessageBox.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using MibeVio.Comercial.SaidaUIs;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using MibeVio.Configuracoes.ImpressaoUIs;
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Configuracoes.SaidasUIs;

namespace MibeVio.Comercial
{
    public partial class SaidaUI : ThemedWindow
    {
        #region BarButtonItens

        /// <summary>
        /// Runs in this order: the operation must allow Nota, the model is set to NFe, then
        /// validEnviaNFe runs. An empty or PENDENTE situation opens the send dialog. AUTORIZADA
        /// opens NFe_Print. Any other situation, for example CANCELADA, raises ExceptionFP and the
        /// message ends up in bStatus.
        /// </summary>
        private void biPrintNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    if (!selObject.Operacao.Nota)
                        throw new ExceptionFP("Operação não permite a emissão de NF-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    validEnviaNFe();

                    if (string.IsNullOrEmpty(selObject.Dados_NFe.NFe_Situacao) || selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.PENDENTE.ToString()))
                    {
                        // The NF-e path passes configTela.EnvioEmailRallenormenteNFe as the eighth
                        // argument, while the NFC-e path passes configTela.PrintChaveAcesso as the
                        // fourth; the other flags are fixed values.
                        SaidaUI_EnviarNFe send = new SaidaUI_EnviarNFe(selObject, true, false, false, false, false, false, configTela.EnvioEmailRallenormenteNFe, false);
                        send.ShowDialog();

                        // The dialog's movement replaces selObject so the window and later actions
                        // see the fiscal data produced by the send; fillDocFiscais then redraws
                        // the fiscal document list from it.
                        selObject = send.selObject;
                        fillDocFiscais();
                    }
                    else
                    {
                        // Only reached when the situation is non-empty and not PENDENTE, so the
                        // null case is already handled by the first branch.
                        if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()))
                        {
                            NFe_Print pn = new NFe_Print(selObject);
                            pn.ShowDialog();
                        }
                        else
                            throw new ExceptionFP("Nota Fiscal deve estar Autorizada para impressão");
                    }
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }

        }

        /// <summary>
        /// Opens the email dialog only for an AUTORIZADA NF-e; for any other situation the
        /// ExceptionFP skips fillDocFiscais and shows the message in the status bar.
        /// </summary>
        private void biEmailNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    // The model is set before the status check, so selObject keeps the NFe model
                    // even when the email is refused.
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()))
                    {
                        SaidaUI_Enviar_EmailNFe email = new SaidaUI_Enviar_EmailNFe(selObject);
                        email.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada");

                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }

        }

        /// <summary>
        /// Handles the NFC-e counterpart of the NF-e print. It requires Operacao.CupomFiscal
        /// instead of Nota and accepts TRANSMITIDA as well as AUTORIZADA for printing. It prints
        /// through TicketBLL.printNfce directly instead of opening a print dialog.
        /// </summary>
        private void biPrintNFCe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    if (!selObject.Operacao.CupomFiscal)
                        throw new ExceptionFP("Operação não permite a emissão de NFC-e");

                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

					if (string.IsNullOrEmpty(selObject.Dados_NFe.NFe_Situacao) || selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.PENDENTE.ToString()))
					{
						// Send dialog for NFC-e; configTela.PrintChaveAcesso is passed here and
						// again to printNfce so both paths print with the same setting.
						SaidaUI_EnviarNFe send = new SaidaUI_EnviarNFe(selObject, true, false, configTela.PrintChaveAcesso, false, false, false, false, false);
						send.ShowDialog();

						// As in the NF-e path, the movement returned by the dialog replaces
						// selObject before the fiscal list is refreshed.
						selObject = send.selObject;
						fillDocFiscais();
					}
					else
					{
						if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()) ||
							selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.TRANSMITIDA.ToString()))
							TicketBLL.printNfce(selObject, configTela.PrintChaveAcesso);
						else
							throw new ExceptionFP("Nota Fiscal deve estar autorizada para impressão");
					}
				}
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same rule as the NF-e email: only an AUTORIZADA situation opens the dialog; the only
        /// difference is the NFCe model set on selObject.
        /// </summary>
        private void biEmailNFCe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

                    if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()))
                    {
                        SaidaUI_Enviar_EmailNFe email = new SaidaUI_Enviar_EmailNFe(selObject);
                        email.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada");

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }

        }

        /// <summary>
        /// Cancels an NF-e. The situation must be AUTORIZADA before the Cancelar_NFe permission is
        /// checked. After the dialog, a cancelled note is logged and the movement's effectivation
        /// is undone. Any ExceptionFP from callDesefetivar skips fillDocFiscais and lands in the
        /// status bar.
        /// </summary>
        private void biCancelarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    if (!selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()))
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");

                    CommonBLL.valPermissao(Tela.Cancelar_NFe, Tipo.PARCIAL);

                    SaidaUI_CancelarNFe send = new SaidaUI_CancelarNFe(selObject);
                    send.ShowDialog();

                    // Cancelado is read from selObject itself, which is not reassigned from the
                    // dialog, so only a change the dialog made on that object triggers the log and
                    // undo.
                    if (selObject.Dados_NFe.Cancelado)
                    {
                        LogBLL.save(Tipo.PARCIAL, "Cancelou NF-e saída Filial " + selObject.Filial.Codigo + " Ide " + selObject.Ide, Tela.Cancelar_NFe);
                        // callDesefetivar can still stop here, for example when neither stock nor
                        // financial effectivation is set, or when the user lacks Desefetivar_Saida
                        // permission.
                        callDesefetivar();
                    }

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// NF-e export opens the export dialog for any situation, unlike the NFC-e export, which
        /// requires AUTORIZADA or CANCELADA.
        /// </summary>
        private void biExportarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    SaidaUI_ExportarNFe ex = new SaidaUI_ExportarNFe(selObject);
                    ex.ShowDialog();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// Clears the status bar first so a message from an earlier action does not stay visible.
        /// Checks InutilizarNF permission, logs the access and opens the voiding dialog with true
        /// as its second argument. fillDocFiscais then shows any new voiding record.
        /// </summary>
        private void biInutilizarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    bStatus.Content = string.Empty;

                    CommonBLL.valPermissao(Tela.InutilizarNF, Tipo.PARCIAL);
                    // The access log entry is written only after the permission check succeeds,
                    // because a failed check throws and skips it.
                    LogBLL.save(Tipo.ACESSOU, Tela.InutilizarNF.logAcessou(), Tela.InutilizarNF);

                    SaidaUI_InutilizacaoNFe inuti = new SaidaUI_InutilizacaoNFe(selObject, true);
                    inuti.ShowDialog();

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// A correction letter can only be opened for an AUTORIZADA note; fillDocFiscais refreshes
        /// the list after the dialog closes whatever the user did in it.
        /// </summary>
        private void biCartaCorrecaoNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    if (!selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()))
                        throw new ExceptionFP("Só é permitido emitir Carta de Correção para notas Autorizadas");

                    SaidaUI_CartaCorrecaoNFe cc = new SaidaUI_CartaCorrecaoNFe(selObject);
                    cc.ShowDialog();

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// Matches the NF-e cancel but uses Cancelar_NFCe permission and log text. After a
        /// confirmed cancel, the undo only runs locally when Login.get.BridgeServer is false.
        /// Otherwise the user is told to undo the movement on the terminal, and fillDocFiscais
        /// still runs.
        /// </summary>
        private void biCancelarNFCe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

                    if (!selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString()))
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");

                    CommonBLL.valPermissao(Tela.Cancelar_NFCe, Tipo.PARCIAL);
                    SaidaUI_CancelarNFe send = new SaidaUI_CancelarNFe(selObject);
                    send.ShowDialog();

                    if (selObject.Dados_NFe.Cancelado)
                    {
                        LogBLL.save(Tipo.PARCIAL, "Cancelou NFC-e saída Filial " + selObject.Filial.Codigo + " Ide " + selObject.Ide, Tela.Cancelar_NFCe);
                        if (!Login.get.BridgeServer)
                            callDesefetivar();
                        else
                            MessageBox.Show("Desefetive o movimento no terminal");
                    }
                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// NFC-e export is allowed for AUTORIZADA or CANCELADA situations; for example a PENDENTE
        /// note raises ExceptionFP and no dialog opens.
        /// </summary>
        private void biExportarNFCe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

                    if (selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.AUTORIZADA.ToString())
                        || selObject.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.NFE_SITUACAO.CANCELADA.ToString()))
                    {
                        SaidaUI_ExportarNFe ex = new SaidaUI_ExportarNFe(selObject);
                        ex.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada ou Cancelada para ser exportada");
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same steps as the NF-e voiding handler, including the shared Tela.InutilizarNF
        /// permission and log; only the model set on selObject differs.
        /// </summary>
        private void biInutilizarNFCe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

                    bStatus.Content = string.Empty;

                    CommonBLL.valPermissao(Tela.InutilizarNF, Tipo.PARCIAL);
                    LogBLL.save(Tipo.ACESSOU, Tela.InutilizarNF.logAcessou(), Tela.InutilizarNF);

                    SaidaUI_InutilizacaoNFe inuti = new SaidaUI_InutilizacaoNFe(selObject, true);
                    inuti.ShowDialog();

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }
        #endregion

        #region Printing
        /// <summary>
        /// Delegates the customer credit receipt check to MovimentoBLL for the current movement,
        /// passing null as the second argument.
        /// </summary>
        private void checkPrintComprovanteCreditoCliente()
        {
            MovimentoBLL.checkPrintComprovanteCreditoCliente(selObject, null);
        }

        /// <summary>
        /// Preconditions for ticket printing. A sequence must be loaded, and an unsaved edit
        /// (blnAlterado) blocks printing only when the movement is not Efetivado. Example: edited
        /// and not effectivated throws; edited but effectivated passes.
        /// </summary>
        private void validPrintTicket()
        {
            if (String.IsNullOrEmpty(lblSequencia.Label.ToString())) throw new ExceptionFP("Encontre ou grave uma sequência antes");
            if (blnAlterado && !selObject.Efetivado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");
        }

        /// <summary>
        /// Prints a thermal ticket in this order: validate, optionally ask for printer and layout,
        /// apply calcPromocao, print, then check the credit receipt. Every exception, ExceptionFP
        /// or not, goes to the status bar. tipoTicket defaults to TICKET.
        /// </summary>
        private void printTicketTermica(LayoutImpressao.TIPO_IMPRESSAO_TICKET tipoTicket = LayoutImpressao.TIPO_IMPRESSAO_TICKET.TICKET)
        {
            bStatus.Content = string.Empty;
            try
            {
                validPrintTicket();

                // Stays empty and is passed as is to TicketBLL when the operation does not ask for
                // a printer.
                string impressora = string.Empty;
                if (selObject.Operacao.Solicitar_Impressora)
                {
                    // Cancelling the printer search throws ExceptionFP, so nothing is printed and
                    // the message appears in bStatus.
                    using (ImpressoraUI_Search selectObject = new ImpressoraUI_Search() { Owner = this })
                        if ((bool)selectObject.ShowDialog())
                            impressora = selectObject.selObj;
                        else
                            throw new ExceptionFP("Selecione uma impressora!");
                }

                if (selObject.Operacao.Solicitar_Ticket)
                {
                    // The chosen layout is written onto selObject.Operacao: Layout_Ticket for
                    // TICKET and Layout_Ticket_OS for TICKET_OS. Any other ticket type discards
                    // the choice but still prints.
                    using (LayoutImpressaoUISearch selectObject = new LayoutImpressaoUISearch(tipoTicket) { Owner = this })
                        if ((bool)selectObject.ShowDialog())
                            switch (tipoTicket)
                            {
                                case LayoutImpressao.TIPO_IMPRESSAO_TICKET.TICKET:
                                    selObject.Operacao.Layout_Ticket = selectObject.selObj;
                                    break;
                                case LayoutImpressao.TIPO_IMPRESSAO_TICKET.TICKET_OS:
                                    selObject.Operacao.Layout_Ticket_OS = selectObject.selObj;
                                    break;
                                default:
                                    break;
                            }
                        else
                            throw new ExceptionFP("Selecione um modelo de ticket!");
                }

                // calcPromocao runs immediately before printing. The credit receipt check only
                // runs if TicketBLL.printTermica_Ticket returned without throwing.
                calcPromocao();
                TicketBLL.printTermica_Ticket(selObject, impressora, tipoTicket, false, false, false);
                checkPrintComprovanteCreditoCliente();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Frete - Desefetivar - Lock
        private void biImprimirTicket_ItemClick(object sender, ItemClickEventArgs e) => printTicketTermica();

        private void biFrete_ItemClick(object sender, ItemClickEventArgs e) => frete();

        /// <summary>
        /// Before the dialog, a fixed carrier (FixarFrete) is copied from
        /// selMovimentoTransportadora into selObject, and totals are recalculated only for a
        /// movement that is not effectivated. On OK, the dialog's movement replaces selObject. If
        /// the dialog marks the carrier as fixed, FixarFrete becomes true and the carrier is copied
        /// back into selMovimentoTransportadora. Cancelling the dialog changes nothing.
        /// </summary>
        private void frete()
        {
            try
            {
                if (FixarFrete)
                    MovimentoBLL.copyTransportadora(selMovimentoTransportadora, selObject);
                if (!selObject.Efetivado)
                    selObject.calcTotais();

                SaidaUIFrete frete = new SaidaUIFrete(selObject, true, false, false);
                if ((bool)frete.ShowDialog())
                {
                    selObject = frete.movimento;

                    if (frete.transportadoraFixada)
                        FixarFrete = true;

                    // After the line above, this condition equals frete.transportadoraFixada;
                    // example: FixarFrete true but the dialog did not fix a carrier leaves
                    // selMovimentoTransportadora unchanged.
                    if (FixarFrete && frete.transportadoraFixada)
                        MovimentoBLL.copyTransportadora(frete.movimento, selMovimentoTransportadora);

                    fillListProdutos();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The bridge check runs before the confirmation, so a movement rejected by
        /// isValidOperacoesBridge never shows the prompt; the sequence check only runs after the
        /// user answers Yes.
        /// </summary>
        private void biDesefetivar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                MovimentoBLL.isValidOperacoesBridge(selObject, false);

                MessageBoxResult resultMessage = WinUIMessageBox.Show(Window.GetWindow(this), "Deseja DESEFETIVAR o movimento?\n\nEssa operação não poderá ser revertida.", "Desefetivar movimento", MessageBoxButton.YesNo, MessageBoxImage.None);
                if (resultMessage == MessageBoxResult.Yes)
                    if (lblSequencia.Label.ToString().isNotEmpty())
                        callDesefetivar();
                    else
                        bStatus.Content = "Encontre ou grave uma operação antes";

            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// Needs at least one effectivation: EfetivadoEstoque true with EfetivadoFinanceiro false
        /// passes, both false throws. Then the Desefetivar_Saida permission is checked. When a
        /// cancellation reason is mandatory, the chosen reason's Ide and Codigo are stored on
        /// selObject before the undo. Exceptions propagate to the calling handler's catch.
        /// </summary>
        private void callDesefetivar()
        {
            if (!selObject.EfetivadoEstoque && !selObject.EfetivadoFinanceiro)
                throw new ExceptionFP("A operação deve estar efetivada para ser desfeita");

            CommonBLL.valPermissao(Tela.Desefetivar_Saida, Tipo.PARCIAL);

            if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoMovimento, Tipo.PARCIAL, null))
            {
                using (CancelarMovimentoSearch search = new CancelarMovimentoSearch(MotivoCancelamento.TIPO_CANCELAMENTO.NFE))
                {
                    search.ShowDialog();

                    // The reason fields are set before desefetivarMovimento so the transaction
                    // carries them with the movement.
                    selObject.MotivoCancelamento__Ide = search.selectObeject.Ide;
                    selObject.MotivoCancelamento__Codigo = search.selectObeject.Codigo;

                    desefetivarMovimento();
                }
            }
            else
                desefetivarMovimento();
        }

        /// <summary>
        /// The success message is only set after desefetivarSaidaTransaction returns, since a throw
        /// there skips the icon, product list refresh and message.
        /// </summary>
        private void desefetivarMovimento()
        {
            MovimentoBLL.desefetivarSaidaTransaction(selObject, Tela.Desefetivar_Saida, true);
            fillIconEfetivado();
            fillListProdutos();
            bStatus.Content = "Movimento desefetivado com sucesso.";
        }
        #endregion

        #region TextEdits
        /// <summary>
        /// The observation dialog's selObj replaces selObject whatever way the dialog was closed.
        /// </summary>
        private void biObservacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUI_Obs obsUi = new SaidaUI_Obs(selObject);
                obsUi.ShowDialog();

                selObject = obsUi.selObj;
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }
        #endregion

        #region Botões na parte superior da tela
        /// <summary>
        /// Same pattern as the observation dialog: the referenced document dialog's selObj becomes
        /// the current movement after it closes.
        /// </summary>
        private void biDocReferenciado_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUIDocReferenciado docUi = new SaidaUIDocReferenciado(selObject);
                docUi.ShowDialog();

                selObject = docUi.selObj;
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// Uses selMovimento from the dialog as the new selObject; unlike most handlers, every
        /// exception here goes to the status bar.
        /// </summary>
        private void biInfoNota_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUIInformacoesNota infoUi = new SaidaUIInformacoesNota(selObject);
                infoUi.ShowDialog();

                selObject = infoUi.selMovimento;
            }
            catch (Exception em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
        }
        #endregion

        #region TrocaSimplificada
        /// <summary>
        /// isValidTroca must pass first. On OK, the exchange is linked only when it has any
        /// ProdutosOnlyEntradaSaida. Otherwise Troca__Ide becomes Guid.Empty and Troca an empty
        /// Movimento, which clears a previous link. Only a movement that is not effectivated is
        /// saved here, after Tipo_Operacao is copied from the operation.
        /// </summary>
        private void biTrocaSimplificada_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                MovimentoBLL.isValidTroca(selObject);

                using (TrocaSimplificadaUI f = new TrocaSimplificadaUI(selObject, configTela.OperacaoTroca, null, configTela.MostrarTabelaCusto, false, configTela.HabilitarClienteComissionado1, configTela.HabilitarClienteComissionado2) { Owner = this })
                {
                    if ((bool)f.ShowDialog())
                    {
                        // Both lines test the same condition so the Ide and the object stay
                        // consistent: either both point to the dialog's exchange or both are
                        // reset.
                        selObject.Troca__Ide = f.selObjTroca.ProdutosOnlyEntradaSaida.Any() ? f.selObjTroca.Ide : Guid.Empty;
                        selObject.Troca = f.selObjTroca.ProdutosOnlyEntradaSaida.Any() ? f.selObjTroca : new Movimento();

                        if (!selObject.Efetivado)
                        {
                            selObject.Tipo_Operacao = selObject.Operacao.Tipo;
                            MovimentoBLL.saveTransaction(selObject, true, false, true, default(Movimento.LIBERAR_MOVIMENTO), true, false);
                        }

                        fillTroca();
                    }
                }
            }
            catch (Exception em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
        }
        #endregion

        #region Apagar, Configurar
        /// <summary>
        /// Deletion uses isValidOperacoesBridge with true, while undo and release use false.
        /// Permission is checked only after the user confirms the warning. On success, clearForm
        /// empties the window before the status message is set.
        /// </summary>
        private void biApagar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                MovimentoBLL.isValidOperacoesBridge(selObject, true);
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    MessageBoxResult resultMessage = WinUIMessageBox.Show(Window.GetWindow(this), "Apagar o movimento não reverte estoque e financeiro, apenas remove o movimento da tela.\nConsidere desefetivar o movimento ao invés de apagar. \n\nDeseja prosseguir?", "apagar movimento", MessageBoxButton.YesNo, MessageBoxImage.None);
                    if (resultMessage == MessageBoxResult.Yes)
                    {
                        CommonBLL.valPermissao(Tela.Apagar_Saida, Tipo.PARCIAL);
                        MovimentoBLL.apagarMovimento(selObject, Tela.Saida);
                        clearForm();

                        bStatus.Content = "Apagado com sucesso";
                    }
                }
                else
                    bStatus.Content = "Encontre ou grave uma operação antes";
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }

        /// <summary>
        /// Opens the window's configuration dialog; nothing in this handler reloads configTela
        /// afterwards.
        /// </summary>
        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUI_Config cfg = new SaidaUI_Config();
                cfg.ShowDialog();
            }
            catch (Exception em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
        }
        #endregion

        #region NF-OS
        /// <summary>
        /// Wraps callGerarNF_OS so its ExceptionFP messages reach the status bar and other
        /// exceptions a message box.
        /// </summary>
        private void biGerarNF_OS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callGerarNF_OS();
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }
        #endregion

        #region Métodos comuns
        /// <summary>
        /// Checks bridge validity first, so a rejected movement never shows the password prompt.
        /// The dialog is kept in the pass field so callers can read pass.userLiberou after this
        /// returns. The result is the dialog's blnValidado.
        /// </summary>
        private bool callWinExigeSenhaUser(Tela telaPermissao)
        {
            bool blnReturn = false;
            MovimentoBLL.isValidOperacoesBridge(selObject, false);

            pass = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, Tipo.PARCIAL, false);
            pass.ShowDialog();

            blnReturn = pass.blnValidado;

            return blnReturn;
        }

        /// <summary>
        /// The movement must already be saved (non-empty Ide) and pass validMovimentoNotEditableDb.
        /// Liberou_Saida and Liberou_User are assigned from the password dialog whether or not
        /// validation succeeded, so a failed attempt leaves Liberou_Saida false. Only a successful
        /// release is logged.
        /// </summary>
        private void biLiberarEssaVenda_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (selObject.Ide.Equals(Guid.Empty))
                    throw new ExceptionFP("Movimento deve estar gravado para liberar.");

                MovimentoBLL.validMovimentoNotEditableDb(selObject);

                bool validado = false;
                validado = callWinExigeSenhaUser(Tela.Liberar_Venda);

                selObject.Liberou_Saida = validado;
                selObject.Liberou_User = pass.userLiberou;

                if (validado)
                    LogBLL.save(Tipo.PARCIAL, Tela.Liberar_Venda.logPermitiu("Liberou Saída " + selObject.getSeqOrIde + " Filial " + selObject.Filial.Codigo), Tela.Liberar_Venda, selObject.Liberou_User, selObject.Ide);
            }
            catch (ExceptionFP em)
            {
                bStatus.Content = em.getExceptionMessage();
            }
            catch (Exception em)
            {
                MessageBox.Show(em.getExceptionMessage());
            }
        }
        #endregion

        /// <summary>
        /// strComplemento is handed to the dialog and then overwritten with the dialog's value
        /// regardless of the dialog result.
        /// </summary>
        private void btnComplemento_Click(object sender, RoutedEventArgs e)
        {
            using (SaidaUI_Complemento s = new SaidaUI_Complemento(strComplemento))
            {
                var x = s.ShowDialog();
                strComplemento = s.strComplemento;
            }
        }

        /// <summary>
        /// The dialog gets Converter.Clone of selComposicao. selComposicao is replaced only when
        /// the dialog returns true, and focus then moves to txtQtde.
        /// </summary>
        private void btnAlteraComposicao_Click(object sender, RoutedEventArgs e)
        {
            Venda_RapidaUI_AlteraComposicao frm = new Venda_RapidaUI_AlteraComposicao((ProdutoComposicao)Converter.Clone(selComposicao), true, selObject);

            if (frm.ShowDialog().Value)
            {
                selComposicao = frm.selObject;
                txtQtde.Focus();
            }
        }

        /// <summary>
        /// Delegates the tax change to callAlteraImpostos.
        /// </summary>
        private void btnAlteraImposto_Click(object sender, RoutedEventArgs e) => callAlteraImpostos();
    }
}
