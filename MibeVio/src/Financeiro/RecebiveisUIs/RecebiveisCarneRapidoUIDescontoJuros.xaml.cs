/*
 * A dialog that adjusts interest or discount across a list of Financeiro_Conta entries that the
 * caller passes in, and changes those same objects in place. The amount can be entered three ways:
 * as a value, as a percentage, or as a target final total. Each way clears the other two inputs,
 * calls Financeiro_ContaBLL.recalculaValorContas on the live list, and then redraws the summary
 * labels through fillFields. Confirming checks the label values, applies them once more and
 * returns true. Cancel or Esc restores the entries from a copy taken at construction.
 */
using BLL;
using Entity;
using Entity.Enumerators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using Binding = System.Windows.Data.Binding;
using MessageBox = System.Windows.MessageBox;
using Util.Extensions;
using Entity.Enumerators.FinanceiroContaEnumerators;
using DevExpress.Xpf.Core;

namespace MibeVio.Financeiro.RecebiveisUIs {
    /// <summary>
    /// Interaction logic for RecebiveisCarneRapidoUIDescontoJuros.xaml
    /// </summary>
    public partial class RecebiveisCarneRapidoUIDescontoJuros : ThemedWindow{
        public decimal novoValorComissao = 0;
        public decimal novoTotalFinal = 0;
        /// <summary>
        /// The caller's list itself, not a copy, so every recalculation here changes the caller's
        /// entries.
        /// </summary>
        private List<Financeiro_Conta> financeiroContas = new List<Financeiro_Conta>();
        /// <summary>
        /// Snapshot taken before any edits; fecharJanela hands it to
        /// resetValoresFinanceiroContaDescontoJuros to undo all changes on cancel.
        /// </summary>
        private List<Financeiro_Conta> cloneContas = new List<Financeiro_Conta>();


        #region Constructor

        public RecebiveisCarneRapidoUIDescontoJuros(List<Financeiro_Conta> financeiroContasSelecionados) {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            this.InitializeComponent();
            financeiroContas = financeiroContasSelecionados;

            // The copy must be taken before rbtJuros is checked and before fillFields runs, so it
            // holds the values as they were when the dialog opened.
            cloneContas = Util.CustomClasses.DeepCopyByExpressionTrees.deepCloneByExpressionTree(financeiroContas);

            rbtJuros.IsChecked = true;

            fillFields();
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
            txtCalcularValor.Focus();
        }

        public void Dispose()
        { }

        #endregion Constructor

        /// <summary>
        /// Refreshes the read-only summary from the current entries. In interest mode the amount
        /// label shows total interest; otherwise it shows the computed discount. The percentage is
        /// negated in discount mode, so a discount appears as a negative percent.
        /// </summary>
        private void fillFields() {
            txtValorTotal.EditValue = financeiroContas.Sum(i => i.Valor);
            lblCalcularValor.Content = (getTipoCalculo().Equals(TipoCalculo.Juros) ? financeiroContas.Sum(i => i.getJurosTotais).ToString("n") : financeiroContas.Sum(i => i.getDesconto_Calculado).ToString("n"));
            lblCalcularPerc.Content = (Financeiro_ContaBLL.calcularPercJurosContas(financeiroContas) * (getTipoCalculo().Equals(TipoCalculo.Juros) ? 1 : -1)).ToString("n");
            lblValor_Final.Content = (financeiroContas.Sum(i => i.getValorFinalCalculadoJurosDesconto())).ToString("n");
        }

        public decimal getNovoValorComissao()
        {
            // Reads the amount label that fillFields last wrote, so it reflects the most recent
            // recalculation rather than the raw input box.
            return lblCalcularValor.getDecimalValue();
        }

        public decimal getNovoValorFinal()
        {
            return lblValor_Final.getDecimalValue();
        }

        public TipoCalculo getTipoCalculo()
        {
            // Discount applies only when rbtDesconto is checked; any other state counts as
            // interest.
            return rbtDesconto.IsChecked.Value ? TipoCalculo.Desconto : TipoCalculo.Juros;
        }

        /// <summary>
        /// Validation errors appear in bStatus and the window stays open, so the user can correct
        /// the input.
        /// </summary>
        public void confirmForm() {
            try {
                // Zero is rejected as well as negative values.
                if(lblValor_Final.getDecimalValue().isLessThanEqualToZero())
                    throw new ExceptionFP("Este valor não pode ser negativo");

                if (getTipoCalculo().Equals(TipoCalculo.Juros) && lblCalcularValor.getDecimalValue().isLessThanZero())
                    throw new ExceptionFP("Modo juros o valor final não pode ser menor que as contas.");


                // Applies the values shown in the labels, not the input boxes, so confirmation
                // uses the last state the user saw.
                Financeiro_ContaBLL.recalculaValorContas(financeiroContas, lblValor_Final.getDecimalValue(), lblCalcularValor.getDecimalValue(), getTipoCalculo());
                this.DialogResult = true;
            }
            catch(Exception ex) {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        #region METODO 1: Calular Desconto por Valor

        private void calcularPorValor() {

            try {
                txtCalcularPerc.Clear();
                txtValorFinal.Clear();

                // A zero final total is passed in this mode, so the BLL works from the amount
                // alone.
                decimal novoDesconto = novoTotalFinal = 0;
                decimal novoValor = txtCalcularValor.getDecimalValue();
                var totalFinal = financeiroContas.Sum(i => i.Valor);

                // A negative amount leaves the entries unchanged; the inputs are still cleared.
                if (novoValor.isLessThanZero()) return;


                Financeiro_ContaBLL.recalculaValorContas(financeiroContas, novoTotalFinal, novoValor, getTipoCalculo());

                fillFields();

            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtCalcularValor_KeyUp(object sender, KeyEventArgs e) {
            // Tab, Shift and F13 are ignored so that moving focus does not trigger a
            // recalculation; a value of zero still recalculates.
            if (txtCalcularValor.getDecimalValue().isGreaterThanEqualToZero() && !new List<object> { Key.Tab, Key.LeftShift, Key.RightShift,Key.F13 }.Contains(e.Key))
                calcularPorValor();

        }
        #endregion

        #region METODO 2: Calular Desconto por Percentual

        private void calcularPorPerc() {
            try {
                txtCalcularValor.Clear();
                txtValorFinal.Clear();

                decimal novoDesconto = novoTotalFinal = 0m;
                decimal perc = txtCalcularPerc.getDecimalValue();
                var totalFinal = financeiroContas.Sum(i => i.Valor);
                // The percentage is turned into an amount only when it is non-zero and the total
                // is positive; otherwise zero is applied.
                if (perc.isNotZero() && totalFinal.isGreaterThanZero())
                    novoDesconto = totalFinal.calcValorDesconto(perc);
                if (novoDesconto.isLessThanZero()) return;

                Financeiro_ContaBLL.recalculaValorContas(financeiroContas, novoTotalFinal, novoDesconto, getTipoCalculo());
                fillFields();
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtCalcularPerc_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtCalcularPerc.getDecimalValue().isGreaterThanEqualToZero() && !new List<object> { Key.Tab, Key.LeftShift, Key.RightShift,Key.F13 }.Contains(e.Key))
                calcularPorPerc();
        }
        #endregion

        #region METODO 3: Calcular Valor Final
        private void calcValorFinal() {

            try {
                // In discount mode a final value above the total is reset to zero and reported
                // through the catch below.
                if (txtValorFinal.getDecimalValue() > txtValorTotal.getDecimalValue() && rbtDesconto.IsChecked.Value) {
                    txtValorFinal.EditValue = 0m;
                    throw new ExceptionFP("Não pode dar desconto maior que o valor da conta.");
                }

                decimal valor = txtCalcularValor.getDecimalValue();
                decimal desconto = txtCalcularValor.getDecimalValue();
                txtCalcularValor.Clear();
                txtCalcularPerc.Clear();

                decimal perc = 0;
                decimal novoDesconto = 0;
                // The only mode that sets novoTotalFinal from user input; the other two modes
                // reset it to zero.
                novoTotalFinal = txtValorFinal.getDecimalValue();
                if (novoTotalFinal.isGreaterThanZero()) {
                    // The difference is negative for a reduction: with a total of 1000 and a final
                    // of 900, the value passed on is -100.
                    novoDesconto = novoTotalFinal - financeiroContas.Sum(i => i.Valor);
                    perc = novoDesconto.calcPercByValor(financeiroContas.Sum(i => i.Valor));

                }

                Financeiro_ContaBLL.recalculaValorContas(financeiroContas, novoTotalFinal, novoDesconto, getTipoCalculo());
                fillFields();
            }
            catch(Exception ex) { 
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtValorFinal_KeyUp(object sender, KeyEventArgs e)
        {
            // Unlike the other two inputs, a zero final value does not recalculate.
            if (txtValorFinal.getDecimalValue().isGreaterThanZero() && !new List<object> { Key.Tab, Key.LeftShift, Key.RightShift,Key.F13 }.Contains(e.Key))
                calcValorFinal();
        }

        #endregion

        private void btnCancelar_Click(object sender, RoutedEventArgs e) {
            fecharJanela();
        }

        private void fecharJanela() {
            // Restores the entries from the snapshot before closing, whether closing came from
            // Cancel or Esc.
            Financeiro_ContaBLL.resetValoresFinanceiroContaDescontoJuros(cloneContas, financeiroContas);
            this.DialogResult = false;
            this.Close();
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                // Handled only when the window's Parent is a Window. Marking the key as handled
                // stops it from reaching other handlers.
                if (e.Key == Key.Escape && this.Parent is Window)
                {
                    e.Handled = true;
                    fecharJanela();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e) {
            // F1 switches to discount. F2 switches to interest only when that option is visible.
            if (e.Key.Equals(Key.F1))
                rbtDesconto.IsChecked = true;
            else if (e.Key.Equals(Key.F2) && rbtJuros.Visibility.Equals(Visibility.Visible))
                rbtJuros.IsChecked = true;

        }

        private void marcarTipoDesconto() {
            liCalcularValor.Label = "Desconto $";
            liCalcularPerc.Label = "Desconto %";
            // Switching mode zeroes the amount and recalculates, so any amount entered in the
            // previous mode is not carried across.
            txtCalcularValor.EditValue = 0.00m;
            calcularPorValor();
        }

        private void rbtDesconto_Checked(object sender, System.Windows.RoutedEventArgs e) {
            marcarTipoDesconto();
        }

        private void marcarTipoJuros() {
            liCalcularPerc.Label = "Juros %";
            liCalcularValor.Label = "Juros $";
            txtCalcularValor.EditValue = 0.00m;
            calcularPorValor();
        }
        private void rbtJuros_Checked(object sender, System.Windows.RoutedEventArgs e) {
            marcarTipoJuros();
        }


    }
}
