/*
 * Dialog that asks for extra data about an add-on sale item and writes it straight into the
 * Movimento_Produto passed in. The constructor decides which of three panels to show: type,
 * quantity or observation. Every confirm path (window Enter, field Enter, button) leads to
 * confirmForm. confirmForm copies only the requested values onto the item and closes with
 * DialogResult true. On error it keeps the window open and shows the message in the status bar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Util;
using Entity;
using BLL;
using MibeVio;
using Util.Exceptions;
using Util.Extensions;

namespace PDV {
    /// <summary>
    /// Interaction logic for VendaRapidaUIAdicionaisSolicitaDados.xaml
    /// </summary>
    public partial class VendaRapidaUIAdicionaisSolicitaDados {
        public Cli_For selObject;
        /// <summary>
        /// The item is edited in place, so the caller sees the changes through its own reference.
        /// </summary>
        private Movimento_Produto selAdicional;
        private Boolean solicitaTipoAdicional;
        private Boolean solicitaQtde;
        private Boolean solicitaObs;
        /// <summary>
        /// Contrutor
        /// </summary>
        public VendaRapidaUIAdicionaisSolicitaDados(Movimento_Produto prodAdicional, Int32 tipoAdicional, Boolean solicitarQtde, Boolean solicitarObservacao) {
            this.InitializeComponent();
            this.selAdicional = prodAdicional;
            // The type choice is offered only when the add-on kind is COMPLEMENTO; any other kind
            // keeps it hidden.
            this.solicitaTipoAdicional = tipoAdicional.Equals(Entity.Adicional.TIPO_ADICIONAL.COMPLEMENTO.toInt());
            this.solicitaQtde = solicitarQtde;
            this.solicitaObs = solicitarObservacao;
            // All panels start collapsed and each flag below reopens its own, so with all flags
            // false only the confirm button remains.
            this.llyTipo.Visibility = Visibility.Collapsed;
            this.llyQtde.Visibility = Visibility.Collapsed;
            this.llyObservacao.Visibility = Visibility.Collapsed;
            if(this.solicitaTipoAdicional) {
                // The default answer is rdbCom, which confirmForm turns into SIM.
                this.rdbCom.IsChecked = true;
                this.llyTipo.Visibility = Visibility.Visible;
            }
            if(this.solicitaObs)
                this.llyObservacao.Visibility = Visibility.Visible;
            if(this.solicitaQtde)
                this.llyQtde.Visibility = Visibility.Visible;
            this.setFocusForm();
        }


        #region EVENTS

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            try {
                if(e.Key.Equals(Key.Escape))
                    this.Close();
                else if(e.Key.Equals(Key.Enter))
                    this.confirmForm();
                else if(e.Key.Equals(Key.F4))
                    this.rdbCom.IsChecked = true;
                else if(e.Key.Equals(Key.F5))
                    this.rdbSem.IsChecked = true;
            } catch (Exception ex) {
                // Key errors go to the status bar instead of closing the dialog.
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Efetua o confirmar na tela
        /// </summary>
        private void confirmForm() {
            try {
                // Each value is copied only if its panel was shown, so hidden fields never
                // overwrite the item.
                if(this.solicitaTipoAdicional)
                    selAdicional.Adicional__Tipo = (this.rdbCom.IsChecked.Value)
                        ? Entity.Adicional.TIPO_ADICIONAL.SIM.toInt() 
                        : Entity.Adicional.TIPO_ADICIONAL.NAO.toInt();
                    
                if(this.solicitaQtde) { 
                    // A zero or negative quantity is rejected; for example, 0 throws here and the
                    // item's Qtde stays unchanged.
                    if(this.txtQtd.getDecimalValue().isLessThanEqualToZero())
                        throw new ExceptionFP("Valor deve ser maior que 0 (zero)");
                    selAdicional.Qtde = this.txtQtd.getDecimalValue();
                }
                if(this.solicitaObs)
                    selAdicional.Complemento = this.txtObservacao.DisplayText;
                
                // Setting DialogResult closes the modal window and makes ShowDialog return true.
                this.DialogResult = true;
            } catch (Exception ex) {
                this.bStatus.Content = ex.getExceptionMessage();
                // Focus goes back to the first requested field so the user can correct it.
                this.setFocusForm();
            }
        }
        private void txtQtd_KeyUp(object sender, KeyEventArgs e) {
            if(e.Key.Equals(Key.Enter)) {
                // When both fields are asked for, Enter moves from quantity to observation, and
                // Handled is set so this Enter is not processed again further along the routed
                // event.
                if (this.solicitaObs) {
                    this.txtObservacao.Focus();
                    e.Handled = true;
                } else 
                    this.confirmForm();
            }
        }
        private void txtObservacao_KeyUp(object sender, KeyEventArgs e) {
            if(e.Key.Equals(Key.Enter))
                this.confirmForm();
        }
        /// <summary>
        /// Confirma os dados do adicional
        /// </summary>
        private void btnAddAdicional_Click(object sender, RoutedEventArgs e) {
            this.confirmForm();
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Seta o focus do form
        /// </summary>
        private void setFocusForm() {
            // Quantity takes precedence over observation; when neither is requested, focus is left
            // as is.
            if(this.solicitaQtde)
                this.txtQtd.Focus();
            else if (this.solicitaObs) {
                this.txtObservacao.Focus();
            }
        }
        
        #endregion
    }
}
