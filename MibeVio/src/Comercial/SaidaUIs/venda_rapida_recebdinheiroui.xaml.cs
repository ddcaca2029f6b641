/*
 * Cash payment dialog for a quick sale: it shows the total, takes the amount received and shows
 * the change as received minus total, never below zero. Confirming by button, Enter in the
 * received field or F2 validates, stores received and change in public fields and closes with
 * DialogResult true. Cancel closes with false, while Escape closes without setting DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Util.Exceptions;
using Entity;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Interaction logic for Venda_Rapida_RecebDinheiroUI.xaml
    /// </summary>
    public partial class Venda_Rapida_RecebDinheiroUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// The total is fixed by the constructor; the two public fields stay 0 unless the form is
        /// confirmed, and the caller reads them afterwards.
        /// </summary>
        decimal dcmTotal = 0.0m;
        public decimal dcmRecebido = 0.0m;
        public decimal dcmTroco = 0.0m;

        public void Dispose()
        {
            
        }

        #region Init

        private delegate void SimpleDelegate();

        public Venda_Rapida_RecebDinheiroUI(decimal total)
        {
            InitializeComponent();

            dcmTotal = total;

            txtValorTotal.EditValue = dcmTotal;
            // Received starts equal to the total, so change starts at 0 and pressing Enter at once
            // accepts the exact amount.
            txtRecebido.EditValue = dcmTotal;
            calcTroco();

            txtRecebido.Focus();

            // A class handler applies to every TextEdit in the application, not only this window;
            // BeginInvoke delays SelectAll until focus handling finishes, so the whole text ends
            // up selected.
            EventManager.RegisterClassHandler(
            typeof(TextEdit),
            UIElement.GotFocusEvent,
            new RoutedEventHandler(delegate (object s, RoutedEventArgs e)
            {
                TextEdit tb = (TextEdit)s;
                tb.Dispatcher.BeginInvoke(new SimpleDelegate(tb.SelectAll));
            }));

        }





        #endregion

        #region Event_Control

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        private void confirmForm()
        {
            try
            {
                validForm();

                // The amounts are parsed again from the displayed text, so the stored values are
                // what the operator sees.
                dcmRecebido = App.getDecimalTextBox(txtRecebido.DisplayText);
                dcmTroco = App.getDecimalTextBox(txtTroco.DisplayText);

                DialogResult = true;
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion
        #region Valid
        private void validForm()
        {

            decimal valorRecebido = App.getDecimalTextBox(txtRecebido.DisplayText);
            decimal valorTroco = App.getDecimalTextBox(txtTroco.DisplayText);

            // Change is floored at 0 by calcTroco, so with total 50 and received 40 the change
            // check passes and this third check rejects it.
            if (valorRecebido <= 0) throw new ExceptionFP("Valor recebido deve ser maior do que Zero");
            if (valorTroco < 0) throw new ExceptionFP("Troco deve ser maior ou igual a Zero");
            if (valorRecebido < dcmTotal) throw new ExceptionFP("Valor recebido deve ser maior ou igual ao total");

        }
        #endregion

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();

        }

        private void txtRecebido_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) confirmForm();
            else
            {
                calcTroco();
            }
        }
        private void calcTroco()
        {
            // Empty text leaves the previous change value untouched.
            if (!(string.IsNullOrEmpty(txtRecebido.DisplayText)))
            {
                decimal valorRecebido = App.getDecimalTextBox(txtRecebido.DisplayText);
                // With total 37.50, received 50 gives change 12.50; received 30 gives -7.50, shown
                // as 0.
                decimal valorTroco = valorRecebido - dcmTotal;
                if (valorTroco >= 0) txtTroco.EditValue = valorTroco;
                else txtTroco.EditValue = decimal.Parse("0");
            }
        }

        /// <summary>
        /// Escape closes without setting DialogResult, unlike Cancel, which sets it to false first.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                confirmForm();
            }
            else if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }


    }


}
