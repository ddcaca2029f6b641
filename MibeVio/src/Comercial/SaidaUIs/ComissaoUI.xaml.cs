/*
 * Shows a Movimento's product total, additions, commission, percentage and final total, and
 * previews a new commission typed as a value, a percentage or a final total. Each KeyUp handler
 * clears the other two inputs and recomputes on a clone of selMov through
 * MovimentoBLL.definirComissaoByValorFinal, then redraws the labels from that clone. The original
 * is untouched until confirmForm applies the label values to selMov, saves it and closes the host
 * window with DialogResult true. getNovoValorComissao and getNovoValorFinal read those same
 * labels.
 */
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using System.Collections.Generic;
using Util.Extensions;
using MibeVio.Interfaces;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class ComissaoUI : UserControl, IDisposable, IBuildable
    {
        #region Atributos

        /// <summary>
        /// The movement being edited. Only confirmForm changes and saves it; the calc methods work
        /// on clones, so cancelling leaves it as received.
        /// </summary>
        private Movimento selMov;

        public decimal novoValorComissao = 0;
        /// <summary>
        /// Reset to 0 by the value and percentage calculations, so the BLL call gets no final
        /// total, and set from txtValorFinal in calcValorFinal.
        /// </summary>
        public decimal novoTotalFinal = 0;

        #endregion Atributos

        #region Propriedades

        /// <summary>
        /// Window settings exposed for whatever hosts this control in a window; WindowWidth and
        /// WindowHeight can only be changed inside the class.
        /// </summary>
        private System.Windows.WindowStartupLocation windowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        public System.Windows.WindowStartupLocation WindowStartupLocation
        {
            get { return windowStartupLocation; }
            set { windowStartupLocation = value; }
        }

        private System.Windows.WindowStyle windowStyle = System.Windows.WindowStyle.None;
        public System.Windows.WindowStyle WindowStyle
        {
            get { return windowStyle; }
            set { windowStyle = value; }
        }

        private bool showIcon = false;
        public bool ShowIcon
        {
            get { return showIcon; }
            set { showIcon = value; }
        }

        private System.Windows.ResizeMode resizeMode = System.Windows.ResizeMode.NoResize;
        public System.Windows.ResizeMode ResizeMode
        {
            get { return resizeMode; }
            set { resizeMode = value; }
        }

        string title = "Comissão";
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        double windowWidth = 370;
        public double WindowWidth
        {
            get { return windowWidth; }
            private set { windowWidth = value; }
        }

        double windowHeight = 380;
        public double WindowHeight
        {
            get { return windowHeight; }
            private set { windowHeight = value; }
        }

        #endregion Propriedades

        public ComissaoUI(Movimento mov)
        {
            InitializeComponent();
            // A null argument becomes an empty Movimento, so fillFields and the calculations never
            // dereference null.
            this.selMov = mov != null ? mov : new Movimento();
            fillFields(selMov);
            // PreviewKeyDown tunnels, so Escape reaches HandleEsc before the focused editor can
            // consume it.
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
            this.txtComissaoValor.Focus();
        }

        public void Dispose()
        {
        }

        private void fillFields(Movimento mov)
        {
            this.txtValorTotal.EditValue = mov.getTotalProdutoMenosDescontoAndComissaoQueSomar;
            // Additions that are zero or negative are shown as 0.
            this.txtAcrescimos.EditValue = (mov.getTotalAcrescimosSemComissao().isGreaterThanZero() ? mov.getTotalAcrescimosSemComissao() : 0).ToString("n");
            this.lblComissao.Content = mov.Total_Comissao.ToString("n");
            // A percentage typed by the user takes precedence; only when the field is empty or
            // zero is the movement's own percentage shown.
            this.lblPerc.Content = ((txtComissaoPerc.getDecimalValue().isZero()) ? mov.getPercentualComissao() : txtComissaoPerc.getDecimalValue()).ToString("n");
            this.lblValor_Final.Content = mov.Total_Final.ToString("n");
            // The final total can only be edited when the operation adds the commission to the
            // total.
            this.txtValorFinal.IsEnabled = mov.Operacao.TotalSomaComissao;
        }

        public decimal getNovoValorComissao()
        {
            return lblComissao.getDecimalValue();
        }

        public decimal getNovoValorFinal()
        {
            return lblValor_Final.getDecimalValue();
        }

        #region Confirmar

        public void confirmForm()
        {
            try
            {
                // Applies the previewed label values, not the input fields, so what the user saw
                // is what gets saved.
                MovimentoBLL.definirComissaoByValorFinal(selMov, lblValor_Final.getDecimalValue(), lblComissao.getDecimalValue());

                MovimentoBLL.save(selMov);

                // Reloads the saved movement by Ide before closing. If any step throws, the
                // message is shown, DialogResult is not set and the dialog stays open.
                selMov = MovimentoBLL.get(selMov.Ide);
                (this.Parent as System.Windows.Window).DialogResult = true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            confirmForm();
        }

        #endregion Confirmar

        #region Calcular

        private void calcComissaoValor()
        {
            try
            {
                // Clearing the other inputs keeps a single source of truth: the last field typed
                // in decides the commission.
                txtComissaoPerc.Clear();
                txtValorFinal.Clear();
                novoTotalFinal = 0;

                decimal comissaoValor = txtComissaoValor.getDecimalValue();
                decimal totalLiquidoProdutos = selMov.getTotalProdutoMenosComissao;

                // A negative value aborts after the other fields were already cleared, so the
                // labels keep the previous preview.
                if (comissaoValor.isLessThanZero())
                    return;

                var movTemp = selMov.Clone() as Movimento;

                // A final total of 0 is passed with the typed commission value and applied to the
                // clone only.
                MovimentoBLL.definirComissaoByValorFinal(movTemp, novoTotalFinal, comissaoValor);

                fillFields(movTemp);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtComissaoValor_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab, Shift and F13 are excluded so moving focus or shifting does not recompute and
            // wipe the other fields.
            if (txtComissaoValor.getDecimalValue().isGreaterThanEqualToZero()
                && (new List<Key> { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13 }).Contains(e.Key) == false)
                calcComissaoValor();
        }

        private void calcComissaoPerc()
        {
            try
            {
                txtComissaoValor.Clear();
                txtValorFinal.Clear();
                novoTotalFinal = 0;

                decimal txtDescontoPerc = txtComissaoPerc.getDecimalValue();

                // The percentage is applied to getTotalLiquidoProdutos, a different base than
                // calcComissaoValor uses.
                decimal totalLiquidoProdutos = selMov.getTotalLiquidoProdutos();

                decimal descontoValor = 0;
                // With a zero percentage or a non-positive base the commission stays 0. Otherwise
                // it is converted with 2 decimal places and MidpointRounding.ToEven.
                if (txtDescontoPerc.isNotZero() && totalLiquidoProdutos.isGreaterThanZero())
                    descontoValor = totalLiquidoProdutos.calcValorDesconto(txtDescontoPerc, 2, MidpointRounding.ToEven);

                if (descontoValor.isLessThanZero())
                    return;

                var movTemp = selMov.Clone() as Movimento;

                MovimentoBLL.definirComissaoByValorFinal(movTemp, novoTotalFinal, descontoValor);

                fillFields(movTemp);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtComissaoPerc_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtComissaoPerc.getDecimalValue().isGreaterThanEqualToZero()
                && (new List<Key> { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13 }).Contains(e.Key) == false)
                calcComissaoPerc();
        }

        private void calcValorFinal()
        {
            try
            {
                decimal novoComissaoValor = txtComissaoValor.getDecimalValue();
                decimal novoComissaoPerc = txtComissaoValor.getDecimalValue();

                txtComissaoValor.Clear();
                txtComissaoPerc.Clear();

                decimal descontoPerc = 0, novoDescontoValor = 0, acrescimoItemValor = 0, totalLiquidoProdutos = 0;
                novoTotalFinal = txtValorFinal.getDecimalValue();
                // Commission is the difference between the typed final total and
                // getTotalLiquidoProdutos; e.g. 110 typed over 100 gives 10. A non-positive final
                // leaves both at 0.
                if (novoTotalFinal.isGreaterThanZero())
                {
                    novoDescontoValor = novoTotalFinal - selMov.getTotalLiquidoProdutos();
                    totalLiquidoProdutos = selMov.getTotalProdutoMenosComissao;
                    descontoPerc = novoDescontoValor.calcPercByValor(totalLiquidoProdutos, 2);
                }

                Movimento movTemp = selMov.Clone() as Movimento;

                MovimentoBLL.definirComissaoByValorFinal(movTemp, novoTotalFinal, novoDescontoValor);

                fillFields(movTemp);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtValorFinal_KeyUp(object sender, KeyEventArgs e)
        {
            // Requires a strictly positive final total, unlike the other two handlers, which
            // accept zero.
            if (txtValorFinal.getDecimalValue().isGreaterThanZero()
                && (new List<Key> { Key.Tab, Key.LeftShift, Key.RightShift, Key.F13 }).Contains(e.Key) == false)
                calcValorFinal();
        }

        #endregion Calcular

        /// <summary>
        /// Closes without saving; selMov was never modified by the previews.
        /// </summary>
        private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ((UserControl)this).Close();
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape is only handled when the control sits directly in a Window; it is marked
                // handled so nothing else reacts to it.
                if (e.Key == System.Windows.Input.Key.Escape && this.Parent is System.Windows.Window)
                {
                    e.Handled = true;
                    ((UserControl)this).Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
