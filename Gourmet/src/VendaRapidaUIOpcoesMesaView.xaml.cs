/*
 * Builds the options panel for a table, comanda or delivery sale that is open in the quick-sale
 * screen, and turns each button press into a call on that shared `Venda_RapidaUI`. The constructor
 * reads the sale's state (delivery status, table type, associated table, effective flags) once and
 * uses it to show, hide or relabel buttons. Most handlers first validate the table and the
 * movement, then either run the action for the logged-in user or, without permission, open a
 * credential prompt for another user. Errors from helper methods are rethrown to the click
 * handler, which writes them to the main window's result area.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using Gourmet.InputView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Util.Extensions;
using Util.Exceptions;
using MibeVio.Comercial;
using Util;
using DAL.Repositorys;

namespace Gourmet
{
    /// <summary> 
    /// Lógica interna para VendaRapidaUIOpcoesMesaView.xaml 
    /// </summary> 
    public partial class VendaRapidaUIOpcoesMesaView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared sale screen that owns the selected movement, table and main window; every handler
        /// reads or changes state through it.
        /// </summary>
        private Venda_RapidaUI vendaRapidaUi;
        /// <summary>
        /// Last permission-release dialog opened by the commission button, kept so `validPermissao`
        /// can read its outcome when that dialog calls `btnComissao_Click` again.
        /// </summary>
        LiberarPermissaoUI liberaPermissao;
        /// <summary>
        /// Set by `App.resizeSimpleButtons` on load and passed back to it on later loads.
        /// </summary>
        private bool buttonResized = false;

        public VendaRapidaUIOpcoesMesaView(Venda_RapidaUI venda, bool habilitaCancelarConferencia)
        {
            InitializeComponent();

            // Must be assigned before `changeTheme`, which calls into `vendaRapidaUi` at its end.
            vendaRapidaUi = venda;
            changeTheme(Entity.Enumerators.Theme.Padrao);

            if (!habilitaCancelarConferencia)
                this.btnCancelarConferencia.Visibility = Visibility.Collapsed;

            // When the associated table has linked comandas, the parent's associated-table layout
            // is hidden.
            if (vendaRapidaUi.selMovMesa_Associada.HasComandasAssociadas &&
                vendaRapidaUi.layMesaAssociada.Visibility.Equals(Visibility.Visible))
                vendaRapidaUi.layMesaAssociada.Visibility = Visibility.Collapsed;

            // Both delivery-only buttons share one assignment and are hidden together for
            // non-delivery sales.
            if (vendaRapidaUi.selObject.isNotDelivery())
            {
                this.btnCancelarTaxaEntrega.Visibility =
                this.btnCancelarDelivery.Visibility = Visibility.Collapsed;
            }

            // The transit-cancel button stays visible only while the delivery status equals the
            // `em_transito` code.
            if (!vendaRapidaUi.selObject.Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.em_transito.toInt()))
                this.btnCancelarTransito.Visibility = Visibility.Collapsed;

            // An empty table Guid means the sale has no table, so there is nothing to cancel; for
            // a comanda-type table only the label changes.
            if (vendaRapidaUi.selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty))
                this.btnCancelaMesa.Visibility = Visibility.Collapsed;
            else
            {
                if (vendaRapidaUi.selObject.Movimento_Mesa.Mesa.Tipo.Equals(Mesa.TIPO_MESA.CMD.toInt()))
                    this.btnCancelaMesa.Content = "Cancelar Comanda";
            }

            // The associate-table button is shown only for comanda-type tables whose `StatusMesa`
            // is not 3. If an association already exists, it is relabelled with the associated
            // table number and the remove button is shown as well.
            if (!vendaRapidaUi.selObject.Movimento_Mesa.StatusMesa.Equals(3) &&
                vendaRapidaUi.selObject.Movimento_Mesa.Mesa.Tipo.Equals(Mesa.TIPO_MESA.CMD.toInt()))
            {
                this.btnAssociarMesa.Visibility = Visibility.Visible;
                if (vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada != null &&
                    !vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada.Ide.Equals(Guid.Empty))
                {
                    this.btnAssociarMesa.Content = string.Format("Mesa {0}", vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada.Mesa.Numero);
                    this.btnRemoveAssociacaoMesa.Visibility = Visibility.Visible;
                }
            }

            // The double negation reduces to Efetivado && !Desefetivado; for example
            // Efetivado=true and Desefetivado=false gives Visible, and any other pair gives
            // Collapsed.
            this.btnDesefetivar.Visibility = !(!vendaRapidaUi.selObject.Efetivado || vendaRapidaUi.selObject.Desefetivado) ? Visibility.Visible : Visibility.Collapsed;
            // Same empty-table test that `btnJuntarMesas_Click` uses to choose between the
            // join-tables and move-counter-orders permission paths.
            this.btnJuntarMesas.Content = vendaRapidaUi.selObject.Movimento_Mesa.Mesa.Ide.isEmpty() ? "Mover Para Mesa" : "Juntar Mesa";
        }

        /// <summary>
        /// Rebuilds this control's resources from the default PDV style and then the theme file,
        /// and passes the theme on to the sale screen.
        /// </summary>
        private void changeTheme(Entity.Enumerators.Theme theme)
        {
            string xamlPath = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            ResourceDictionary xamlResource = new ResourceDictionary() { Source = new Uri(xamlPath, UriKind.RelativeOrAbsolute) };

            string fileName = Common.getThemeFileName(theme);
            string styleAtualizacao = "pack://application:,,,/Gourmet;component/Resources/styles/" + fileName;
            ResourceDictionary styleAtualizado = new ResourceDictionary() { Source = new Uri(styleAtualizacao, UriKind.RelativeOrAbsolute) };

            // Clearing first keeps repeated calls from piling up dictionaries. The theme file is
            // added after the default one, so in WPF lookup its keys override matching default
            // keys.
            this.Resources.MergedDictionaries.Clear();

            this.Resources.MergedDictionaries.Add(xamlResource);
            this.Resources.MergedDictionaries.Add(styleAtualizado);

            vendaRapidaUi.changeTheme(theme);
        }

        /// <summary>
        /// Validates the selected table before asking the sale screen to cancel the movement's
        /// commission; any failure is rethrown to `btnCancelaComissao_Click`.
        /// </summary>
        private void callCancelaComissao()
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.callCancelaComissaoMovimento();
            }
            catch { throw; }
        }

        /// <summary>
        /// Validates the table, then opens the totals screen; exceptions go to
        /// `btnVerifTotais_Click`.
        /// </summary>
        private void callVerificaTotais()
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.callTelaTotaisMovimento();
            }
            catch { throw; }
        }

        /// <summary>
        /// Rule check that throws an `ExceptionFP` when the sequence is desefetivada, blocking
        /// fiscal note emission.
        /// </summary>
        private void validEnviaNFe()
        {
            if (vendaRapidaUi.selObject.Desefetivado)
                throw new ExceptionFP("Sequência desefetivada, não é possível enviar Nota Fiscal");
        }

        /// <summary>
        /// Validates the table and that the movement can still be changed. It then closes the
        /// non-effective table directly when the logged-in user holds the special permission;
        /// otherwise it asks for another user's credentials with the matching input type.
        /// </summary>
        private void callCancelaMesa()
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();

                if (CommonBLL.valPermissao(Tela.Fecha_Mesa_Nao_Efetivada_Gourmet, Tipo.Especial, Login.get.User))
                    vendaRapidaUi.fechaMesaNaoEfetivada(Login.get.User);
                else
                    vendaRapidaUi.principal.callInputUserAndPassword(
                        "Cancelar Mesa", Input_View.TIPO_INPUT.LIBERA_FECHAMENTO_MESA_NAO_EFETIVADA,
                        Tela.Fecha_Mesa_Nao_Efetivada_Gourmet, Tipo.Especial, false
                    );
            }
            catch { throw; }
        }

        /// <summary>
        /// Same validate-then-permission pattern as cancelling a table, but for the delivery fee.
        /// </summary>
        private void btnCancelarTaxaEntrega_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                // `funcLiberacao` is reset to a blank `Funcionario` before either path, so no
                // releasing employee from an earlier action stays in place.
                vendaRapidaUi.funcLiberacao = new Funcionario();
                if (CommonBLL.valPermissao(Tela.Cancelar_Taxa_Delivery, Tipo.Especial, Login.get.User))
                    vendaRapidaUi.callCancelarTaxaDelivery(Login.get.User);
                else
                    vendaRapidaUi.principal.callInputUserAndPassword(
                        "Cancelar taxa de delivery", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_TAXA_DELIVERY,
                        Tela.Cancelar_Taxa_Delivery, Tipo.Especial, false
                    );

                //Refresh na tela "DeliveryUIMovimento_RecebimentoView"
                if (vendaRapidaUi.recebUI != null)
                    vendaRapidaUi.recebUI.atualizaForm(false);
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Closes the auxiliary screens with all three flags false.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        { vendaRapidaUi.callCloseTelasAuxiliares(false, false, false); }

        private void btnCancelaComissao_Click(object sender, EventArgs e)
        {
            try { callCancelaComissao(); }
            catch (Exception ex) { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Opens the people-count input seeded with the current `Qtde_Pessoas`, cast to decimal.
        /// Errors are written as a message to `bResult`, not passed through `setResult`.
        /// </summary>
        private void btnQtdePessoas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                vendaRapidaUi.principal.callInputInformaQtdePessoas((decimal)vendaRapidaUi.movimentoOrDesmembrado.Movimento_Mesa.Qtde_Pessoas);
            }
            catch (Exception erro)
            { vendaRapidaUi.principal.bResult.Content = erro.getExceptionMessage(); }
        }

        /// <summary>
        /// One button serves two actions with the same `TIPO_INPUT` and the same `callJuntarMesas`.
        /// A sale with a table checks the `Juntar_Mesas` permission; a counter sale (empty table
        /// Guid) checks `MoverBalcaoParaMesa` and shows a different prompt title.
        /// </summary>
        private void btnJuntarMesas_Click(object sender, RoutedEventArgs e)
        {
            try
            {


                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                vendaRapidaUi.funcLiberacao = new Funcionario();

                if (vendaRapidaUi.selObject.Movimento_Mesa.Mesa.Ide.isNotEmpty())
                {
                    if (CommonBLL.valPermissao(Tela.Juntar_Mesas, Tipo.Especial, Login.get.User))
                        vendaRapidaUi.callJuntarMesas(Login.get.User);
                    else
                        vendaRapidaUi.principal.callInputUserAndPassword(
                            "Juntar mesas", Input_View.TIPO_INPUT.LIBERA_JUNTAR_MESAS,
                            Tela.Juntar_Mesas, Tipo.Especial, false
                        );
                }
                else
                {
                    if (CommonBLL.valPermissao(Tela.MoverBalcaoParaMesa, Tipo.Especial, Login.get.User))
                        vendaRapidaUi.callJuntarMesas(Login.get.User);
                    else
                        vendaRapidaUi.principal.callInputUserAndPassword(
                            "Mover pedidos balcão para mesa", Input_View.TIPO_INPUT.LIBERA_JUNTAR_MESAS,
                            Tela.MoverBalcaoParaMesa, Tipo.Especial, false
                        );
                }
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Checks the movement state but not the table. It then chooses the plain conference cancel
        /// when there is no associated movement (empty Ide), or the variant that also handles the
        /// association.
        /// </summary>
        private void btnCancelarConferencia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                if (vendaRapidaUi.selMovMesa_Associada.Ide.isEmpty())
                    vendaRapidaUi.callCancelaConferenciaDeMesa();
                else
                    vendaRapidaUi.callCancelaConferenciaDeMesaComAssociacao();
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.bResult.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Recalculates promotions before printing, so the conference ticket shows current prices
        /// for the movement or its split part.
        /// </summary>
        private void callPrintTicket()
        {
            try
            {
                vendaRapidaUi.calcPromocao(null);
                vendaRapidaUi.principal.printConferencia(vendaRapidaUi.movimentoOrDesmembrado);
            }
            catch { throw; }
        }

        /// <summary>
        /// Prints one conference ticket per movement linked through comandas to the associated
        /// table. Each list entry is used only for its `Ide` and is reloaded with
        /// `MovimentoBLL.get` before printing.
        /// </summary>
        private void callPrintTicketComandasAssociadas()
        {
            try
            {
                vendaRapidaUi.validConferenciaMesaComAssociacao();
                List<Movimento> movs = MovimentoBLL.listMovimentosWithComandas(vendaRapidaUi.selMovMesa_Associada);

                foreach (Movimento item in movs)
                {
                    Movimento mov = MovimentoBLL.get(item.Ide);
                    vendaRapidaUi.principal.printConferencia(mov);
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// The result area is cleared before the branch, so only a failure from this print stays on
        /// screen. The comanda-aware path runs only when the associated table has comandas.
        /// </summary>
        private void btnPrintTicket_Click(object sender, RoutedEventArgs e)
        {
            vendaRapidaUi.principal.clearResult();
            try
            {
                if (!vendaRapidaUi.selMovMesa_Associada.HasComandasAssociadas)
                    callPrintTicket();
                else
                    callPrintTicketComandasAssociadas();
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        private void btnVerifTotais_Click(object sender, RoutedEventArgs e)
        {
            try
            { callVerificaTotais(); }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Before the discount/surcharge input opens, every entry/exit product line is recalculated
        /// and then the movement totals, so the dialog starts from up-to-date values. The order
        /// matters because `calcTotais` sums the line results.
        /// </summary>
        private void btnAplicarDescAcresc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();

                Movimento mov = vendaRapidaUi.movimentoOrDesmembrado;

                mov.ProdutosOnlyEntradaSaida.ForEach(i =>
                {
                    new Movimento_ProdutoBLL().calcularTotais(mov, i, true, false, false);
                });

                mov.calcTotais();
                vendaRapidaUi.principal.callInputDescAcrescMovimento(mov);
            }
            catch (Exception erro)
            { vendaRapidaUi.principal.bResult.Content = erro.getExceptionMessage(); }
        }

        /// <summary>
        /// After recalculating promotions, the auxiliary screens are closed to return to the sale.
        /// </summary>
        private void btnCalcPromocao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                vendaRapidaUi.calcPromocao(null);
                vendaRapidaUi.callCloseTelasAuxiliares(false, false, false);
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// No validation happens here; `emitirDfe` receives only the NFC-e model.
        /// </summary>
        private void btnPrintNFCe_Click(object sender, RoutedEventArgs e)
        { vendaRapidaUi.emitirDfe(Movimento_NFe.MODELO.NFCe); }

        /// <summary>
        /// Cancellation is tagged with the quick-sale origin and `true`. Only the table is
        /// validated beforehand.
        /// </summary>
        private void btnCancelNFCe_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.callCancelNFCe(ORIGEM_CANCELAMENTO_NFCE.VendaRapida, true);
            }
            catch (Exception erro)
            { vendaRapidaUi.principal.bResult.Content = erro.getExceptionMessage(); }
        }

        /// <summary>
        /// Same as the NFC-e button, with the CF-e model.
        /// </summary>
        private void btnPrintCfe_Click(object sender, RoutedEventArgs e)
        { vendaRapidaUi.emitirDfe(Movimento_NFe.MODELO.CFe); }

        private void btnPrintCancelaCfe_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.callCancelCfe(ORIGEM_CANCELAMENTO_NFCE.VendaRapida, true);
            }
            catch (Exception erro)
            { vendaRapidaUi.principal.bResult.Content = erro.getExceptionMessage(); }
        }

        private void btnCancelaMesa_Click(object sender, RoutedEventArgs e)
        {
            try
            { callCancelaMesa(); }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// With no associated table (null or empty `Mesa.Ide`), this validates and creates an
        /// association for the logged-in user. Otherwise the button acts as a shortcut: it closes
        /// the auxiliary screens and opens the quick sale of the associated table.
        /// </summary>
        private void btnAssociarMesa_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada == null ||
                    vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada.Mesa.Ide.Equals(Guid.Empty))
                {
                    vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                    vendaRapidaUi.callAssociarMesa(Login.get.User);
                }
                else
                {
                    vendaRapidaUi.callCloseTelasAuxiliares(false, false, false);
                    vendaRapidaUi.principal.callVendaRapidaUI(vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada.Mesa);
                }
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        private void btnRemoveAssociacaoMesa_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The returned `Movimento_Mesa` replaces the one on the selected movement, so the
                // following check reads the updated association.
                vendaRapidaUi.selObject.Movimento_Mesa = Movimento_MesaBLL.removeAssociacaoComMesa(vendaRapidaUi.selObject.Movimento_Mesa);

                // Buttons return to their unassociated state only when the refreshed association's
                // `Mesa_Associada__Ide` is empty.
                if (vendaRapidaUi.selObject.Movimento_Mesa.Mesa_Associada.Mesa_Associada__Ide.Equals(Guid.Empty))
                {
                    this.btnRemoveAssociacaoMesa.Visibility = Visibility.Collapsed;
                    this.btnAssociarMesa.Content = "Associar Mesa";
                }
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Validates the table and the movement before opening the observation input for the
        /// selected movement.
        /// </summary>
        private void btnObservacaoDoMovimento_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MesaBLL.validMesaForOperacoesGourmet(vendaRapidaUi.selMesa);
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                vendaRapidaUi.principal.callInputObsParaMovimento(vendaRapidaUi.selObject);
            }
            catch (Exception erro)
            { vendaRapidaUi.principal.setResult(erro); }
        }

        private void btnDesefetivar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The origin is set before the permission check, so it is in place on both the
                // direct path and the credential-prompt path.
                vendaRapidaUi.origem = ORIGEM_CANCELAMENTO_NFCE.VendaRapida;
                if (CommonBLL.valPermissao(Tela.Desefetivar_Saida, Tipo.Especial, Login.get.User))
                    vendaRapidaUi.desefetivarMovimento(Login.get.User);
                else
                    vendaRapidaUi.principal.callInputUserAndPassword(
                        "Desfetivar Movimento", Input_View.TIPO_INPUT.LIBERA_DESEFETIVAR_MOVIMENTO,
                        Tela.Desefetivar_Saida, Tipo.Especial, false
                    );
            }
            catch (Exception ex)
            {
                vendaRapidaUi.principal.setResult(ex);
            }
        }

        /// <summary>
        /// The returned flag is stored back, so a later `Loaded` event passes the updated value to
        /// `App.resizeSimpleButtons`.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void callCancelarTransitoDelivery()
        { vendaRapidaUi.callCancelTransitoDelivery(); }

        private void btnCancelarTransito_Click(object sender, RoutedEventArgs e)
        {
            try
            { callCancelarTransitoDelivery(); }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Delivery cancel skips table and movement validation; it only resets `funcLiberacao` and
        /// applies the permission pattern.
        /// </summary>
        private void btnCancelarDelivery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                vendaRapidaUi.funcLiberacao = new Funcionario();
                if (CommonBLL.valPermissao(Tela.Cancelar_Delivery, Tipo.Especial, Login.get.User))
                    vendaRapidaUi.callCancelarDelivery(Login.get.User);
                else
                    vendaRapidaUi.principal.callInputUserAndPassword(
                        "Cancelar delivery", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY,
                        Tela.Cancelar_Delivery, Tipo.Especial, false
                    );
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Validation uses the static `MovimentoBLL` check on the movement or its split part with
        /// `false`, instead of the sale screen's own check. The CPF UI is then built with the main
        /// window.
        /// </summary>
        private void btnInformarCpf_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(vendaRapidaUi.movimentoOrDesmembrado, false);
                InformaCpfUI informaCpf = new InformaCpfUI(vendaRapidaUi.principal);
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Same static validation as the CPF button, followed by building the operation search UI.
        /// </summary>
        private void btnTrocarOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(vendaRapidaUi.movimentoOrDesmembrado, false);
                OperacaoSearchUI operacaoSearch = new OperacaoSearchUI(vendaRapidaUi.principal);
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Also serves as the callback of the release dialog. The first press without permission
        /// creates `LiberarPermissaoUI` and subscribes this method to its `ButtonClick` and
        /// `KeyPress`. When the dialog fires, this method runs again, and `validPermissao` then
        /// finds the released permission, so the commission UI opens.
        /// </summary>
        private void btnComissao_Click(object sender, EventArgs e)
        {
            try
            {
                vendaRapidaUi.validMovimentoEfetivadoOuMesclado();
                // Passes when the stored release dialog granted `AlterarComissao`/`Especial`, or
                // when `CommonBLL.valPermissaoBool` allows it.
                if (validPermissao(Tela.AlterarComissao, Tipo.Especial) ||
                    CommonBLL.valPermissaoBool(Tela.AlterarComissao, Tipo.Especial))
                {
                    ComissaoUI comissao = new ComissaoUI(vendaRapidaUi.principal);
                }
                else
                {
                    liberaPermissao = new LiberarPermissaoUI(vendaRapidaUi.principal, this,
                        "Alterar comissão", Tela.AlterarComissao, Tipo.Especial, false,
                        LiberarPermissaoUI.RETORNAR_PARA.OPCOES_VENDA_RAPIDA);

                    liberaPermissao.ButtonClick += btnComissao_Click;
                    liberaPermissao.KeyPress += btnComissao_Click;
                }
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// True only when a release dialog exists, reports `Permitido`, and matches both the
        /// requested screen and type; for example, a dialog released for another `Tela` returns
        /// false.
        /// </summary>
        private bool validPermissao(Tela tela, Tipo tipo)
        {
            bool valid = false;

            if (liberaPermissao != null && liberaPermissao.Permitido &&
                liberaPermissao.Tela.Equals(tela) && liberaPermissao.Tipo.Equals(tipo))
                valid = true;

            return valid;
        }

        /// <summary>
        /// Opens the freight dialog modally, owned by the main window, on the current movement or
        /// its split part. Only a true result copies the edited movement back and saves it with a
        /// values refresh.
        /// </summary>
        private void btnFrete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaidaUIFrete saidaUiFrete = new SaidaUIFrete(vendaRapidaUi.movimentoOrDesmembrado, false, false, false){Owner = vendaRapidaUi.principal};
                var resultado = saidaUiFrete.ShowDialog().Value;
                if (resultado)
                {
                    vendaRapidaUi.movimentoOrDesmembrado = saidaUiFrete.movimento;
                    vendaRapidaUi.gravarMovimentoGourmetAndRefreshValues();
                }
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        /// <summary>
        /// Finalises the sale after validating it against the cash financial type.
        /// </summary>
        private void btnEfetivar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool transformarEmCredito = false;
                vendaRapidaUi.principal.clearResult();

                MovimentoBLL.isValidEfetivar(vendaRapidaUi.selObject, Movimento_Financeiro.TIPO.DINHEIRO);

                // Looks for an active financial entry whose type matches the `Troco` description.
                // The question appears only when such an entry exists and the Gourmet setting
                // `TrocoEmCredito` is on; otherwise change stays as is (false).
                Movimento_Financeiro trocoProp = vendaRapidaUi.movimentoOrDesmembrado.FinanceiroOnlyAtivos.FirstOrDefault(i =>
                    i.Tipo.Equals(Financeiro_Conta.TIPO.Troco.toStringDescription()));

                if (trocoProp != null && Login.get.Gourmet.TrocoEmCredito)
                    transformarEmCredito = MessageBox.Show("Deseja transformar o troco em crédito ?", "Confirmar troco", MessageBoxButton.YesNo)
                                                        .Equals(MessageBoxResult.Yes);

                // Passes `movDesmembrado` and `selObject` by ref, so the transaction can replace
                // those fields on the sale screen. The split lines, the split flag, the credit
                // choice and the stock-check setting are passed as well.
                MovimentoBLL.concluiRecebimentoGourmetTransaction(vendaRapidaUi.movimentoOrDesmembrado, ref vendaRapidaUi.movDesmembrado, 
                    ref vendaRapidaUi.selObject, vendaRapidaUi.linhasADesmembrar, vendaRapidaUi.desmembramentoMesaAtivo,
                    transformarEmCredito, Login.get.Gourmet.VerificarEstoque);
                // Footer icons and the success message are set only after the transaction returns
                // without throwing.
                vendaRapidaUi.principal.setIconsFooter(vendaRapidaUi.movimentoOrDesmembrado);
                vendaRapidaUi.principal.bResult.Content = "Movimento efetivado com sucesso.";
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }

        private void btnMensagemCozinha_Click(object sender, RoutedEventArgs e)
        { callMensagemCozinha(); }

        /// <summary>
        /// Builds the kitchen message UI for the sale screen with the selected table's number;
        /// failures are reported through `setResult`.
        /// </summary>
        private void callMensagemCozinha()
        {
            try
            {
                MensagemCozinhaUI messageAdd = new MensagemCozinhaUI(vendaRapidaUi, vendaRapidaUi.selMesa.Numero); 
            }
            catch (Exception ex)
            { vendaRapidaUi.principal.setResult(ex); }
        }
    }
}
