/*
 * User control that takes customer credit as payment for a sale movement and reports the credit
 * used and the change owed. Its single input box works in two modes, chosen by its Mask. With a
 * numeric mask the user types a value directly. With no mask each entry is a credit barcode: its
 * value is added to a running total in lblValorCredito and its code is kept in listHistoryCodes to
 * reject repeats. Plus switches modes and Return or F2 confirms, which validates through
 * Financeiro_ContaBLL, sets valorPago and valorTroco, and closes through Extensions.Close with
 * true; cancel and Escape close with false.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Util;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Interfaces;
using DevExpress.Xpf.Grid;
using BLL;
using System.Windows.Controls;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Interaction logic for Venda_RapidaUI_CreditoCliente.xaml
    /// </summary>
    public partial class Venda_RapidaUI_CreditoCliente : UserControl, IDisposable, IBuildable
    {
        #region configsWindows


        #region WindowStartupLocation

        /// <summary>
        /// Window settings exposed as properties with private setters, except ShowIcon, which also
        /// has a public setter.
        /// </summary>
        private WindowStartupLocation windowStartupLocation = WindowStartupLocation.CenterScreen;

        public WindowStartupLocation WindowStartupLocation
        {
            get { return this.windowStartupLocation; }
            private set { this.windowStartupLocation = value; }
        }

        #endregion



        #region WindowStyle

        private WindowStyle windowStyle = WindowStyle.None;

        public WindowStyle WindowStyle
        {
            get { return this.windowStyle; }
            private set { this.windowStyle = value; }
        }

        #endregion



        #region ResizeMode

        private ResizeMode resizeMode = ResizeMode.NoResize;

        public ResizeMode ResizeMode
        {
            get { return this.resizeMode; }
            private set { this.resizeMode = value; }
        }

        #endregion



        #region ShowIcon

        private Boolean showIcon = false;

        public Boolean ShowIcon
        {
            get
            {
                return this.showIcon;
            }
            set
            {
                this.showIcon = value;
            }
        }
        #endregion



        #region Title

        private String title = "Desconto PDV";

        public String Title
        {
            get { return this.title; }
            private set { this.title = value; }
        }

        #endregion



        #region WindowWidth

        private Double windowWidth = 400.0d;

        public Double WindowWidth
        {
            get { return this.windowWidth; }
            private set { this.windowWidth = value; }
        }

        #endregion



        #region WindowHeight

        private Double windowHeight = 330.0d;

        public Double WindowHeight
        {
            get { return this.windowHeight; }
            private set { this.windowHeight = value; }
        }

        #endregion

        #endregion

        public new void Dispose() { }
        public Movimento mov;
        /// <summary>
        /// Set by confirmForm: valorPago is the credit used and valorTroco the change due. Both
        /// stay 0 when the control closes through cancel or Escape.
        /// </summary>
        public decimal valorPago = 0;
        public decimal valorTroco = 0;
        /// <summary>
        /// Barcodes already read while the control is open. They are passed to the duplicate check
        /// and to the final validation.
        /// </summary>
        private List<string> listHistoryCodes = new List<string>();

        public Venda_RapidaUI_CreditoCliente(Movimento movimento, decimal valorInicial = 0)
        {
            InitializeComponent();
            this.mov = movimento;
            valorPago = 0;

            // A positive starting value opens in numeric mode with that value. Otherwise the box
            // starts in barcode mode with no mask.
            if (valorInicial > 0)
            {
                this.txtValorCredito.Mask = "n2";
                this.txtValorCredito.EditValue = valorInicial;
                this.txtValorCredito.MaskType = MaskType.Numeric;
            }
            else
            {
                this.txtValorCredito.Mask = "";
                this.txtValorCredito.MaskType = MaskType.None;
            }

            this.txtValorCredito.Focus();
            this.txtValorCredito.SelectAll();
        }

        /// <summary>
        /// The value must be positive, and customer code 1 may use credit only by barcode, so
        /// numeric mode is rejected for it. Financeiro_ContaBLL then gets the mode, the raw text,
        /// the read barcodes and the confirmation-source flag.
        /// </summary>
        private void validForm(bool creditoViaConfirmar)
        {
            decimal valorCredito = getValorCredito();

            if (valorCredito <= 0)
                throw new ExceptionFP("Valor de crédito inválido");

            if (mov.Cli_For.Codigo.Equals(1) && this.txtValorCredito.Mask.isNotEmpty())
                throw new ExceptionFP("Cliente 1 só permite utilizar crédido pelo código de barras");

            Financeiro_ContaBLL.isValidRecebimentoCreditoValor(mov, valorCredito, txtValorCredito.Mask.isEmpty(),
                this.txtValorCredito.DisplayText, listHistoryCodes, creditoViaConfirmar);
        }

        /// <summary>
        /// In barcode mode the credit is the accumulated label total; the box only holds the latest
        /// code.
        /// </summary>
        private decimal getValorCredito()
        {
            if (string.IsNullOrEmpty(txtValorCredito.Mask))
                return lblValorCredito.getDecimalValue();

            return this.txtValorCredito.getDecimalValue();
        }
        public void confirmForm(bool creditoViaConfirmar = false)
        {
            try
            {
                validForm(creditoViaConfirmar);
                valorPago = getValorCredito();

                // Value of the linked exchange coupon, read even if that movement was deleted, or
                // 0 when there is no exchange.
                decimal currentValorTrocaCoupom = mov.Troca__Ide.Equals(Guid.Empty) ? 0 : BLL.MovimentoBLL.getOnlyMovimentoMesmoApagado(mov.Troca__Ide).Total_Final;

                // Example: total 100, no exchange, received 30, credit 80 gives valor = 100 − 110
                // = −10, so valorTroco is 10. When valor is 0 or more, change is 0 unless the
                // coupon exceeds the total; in that case the whole credit becomes change.
                decimal valor = ((mov.Total_Final - currentValorTrocaCoupom) - (mov.Recebido_Total + this.valorPago));
                valorTroco = (valor < 0.0m ? valor * -1 : currentValorTrocaCoupom > mov.Total_Final ? valorPago : 0.0m);

                Extensions.Close(this, true);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Each barcode is checked for repeats before it is recorded and its value summed into the
        /// label. The box is then cleared for the next code.
        /// </summary>
        private void confirmCodebarCredito()
        {
            try
            {
                Financeiro_Conta.validCreditoClienteDuplicidadeCodigoBarra(this.txtValorCredito.DisplayText,
                    mov.Cli_For, listHistoryCodes, 0, true);
                listHistoryCodes.Add(this.txtValorCredito.DisplayText);

                decimal valorAddCredito = Financeiro_Conta.getValor_Codebar_Credito(this.txtValorCredito.DisplayText);
                decimal _valor = this.lblValorCredito.getDecimalValue() + valorAddCredito;

                this.lblValorCredito.Content = _valor.ToString("n");
                this.txtValorCredito.EditValue = string.Empty;

                // Example: Total 100, received 30, accumulated credit 80 gives (100 − 110) × −1 =
                // 10, which is 0 or more, so the dialog confirms rallenorlly once the credit
                // covers the sale.
                decimal valor = ((mov.Total_Final - (mov.Recebido_Total + this.lblValorCredito.getDecimalValue())) * -1);

                if (valor >= 0)
                    confirmForm();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Toggles modes. Barcode becomes numeric with a 10-character limit, and numeric becomes
        /// barcode with a 23-character limit. The final clear runs in both cases, so any half-typed
        /// value or code is dropped.
        /// </summary>
        public void configValorCredito()
        {
            if (string.IsNullOrEmpty(this.txtValorCredito.Mask))
            {
                this.txtValorCredito.Mask = "n2";
                this.txtValorCredito.EditValue = 0.0m;
                this.txtValorCredito.MaxLength = 10;
                this.txtValorCredito.MaskType = MaskType.Numeric;
            }
            else
            {
                this.txtValorCredito.Mask = "";
                this.txtValorCredito.MaxLength = 23;
                this.txtValorCredito.MaskType = MaskType.None;
            }

            this.txtValorCredito.EditValue = string.Empty;
            this.txtValorCredito.Focus();
            this.txtValorCredito.SelectAll();
        }

        /// <summary>
        /// Nothing happens while the box is empty. Return confirms in numeric mode or reads a
        /// barcode in barcode mode, and plus from the main row or the keypad switches modes. Errors
        /// refocus the box, then propagate for the caller to display.
        /// </summary>
        public void atalhosTxtValorCredito(Key key)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtValorCredito.DisplayText))
                {
                    if (key == Key.Return && !string.IsNullOrEmpty(this.txtValorCredito.Mask))
                        confirmForm();
                    else if (key == Key.Return)
                        confirmCodebarCredito();
                    else if (key == Key.OemPlus || key == Key.Add)
                        configValorCredito();
                }
            }
            catch (Exception)
            {
                this.txtValorCredito.Focus();
                this.txtValorCredito.SelectAll();
                throw;
            }
        }

        public void txtValorCredito_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                atalhosTxtValorCredito(e.Key);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = (ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The button and F2 pass true, while Return in numeric mode passes false. The flag is
        /// forwarded to the credit validation.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                confirmForm(true);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
                this.txtValorCredito.Focus();
                this.txtValorCredito.SelectAll();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Extensions.Close(this, false);
        }

        private void txtValorCredito_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // F2 confirms as the button does, and Escape closes with false as cancel does.
                if (e.Key == Key.F2)
                    confirmForm(true);
                else if (e.Key == Key.Escape)
                    Extensions.Close(this, false);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
                this.txtValorCredito.Focus();
                this.txtValorCredito.SelectAll();
            }
        }
    }
}
