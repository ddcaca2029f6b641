/*
 * Lets the user type several amounts for one form of payment, lists each one in a grid with a
 * running sum, and shows their total in lblTotal. Each entry is kept as an anonymous object in the
 * list lo. The grid is bound to lo, and the total is recomputed from it. getValorTotal parses
 * lblTotal's text, so the caller reads the total after the dialog closes with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using BLL;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using System.Data;
using MibeVio.KeyboardsUIs;
using System.Windows.Threading;

namespace MibeVio.Financeiro.CaixaUIs.CommonUIs
{
    public partial class ContagemOutraFormaUI : ThemedWindow, IDisposable
    {
        public void Dispose(){}

        /// <summary>
        /// Holds anonymous objects with Valores (the running sum up to and including the entry) and
        /// Valor (the amount entered). Their properties are read by reflection, because the list is
        /// typed as object.
        /// </summary>
        List<object> lo = new List<object>();

        public ContagemOutraFormaUI()
        {
            InitializeComponent();

            txtValorInformado.focusAndSelectAll();
        }

        public decimal getValorTotal() => lblTotal.Content.ToString().toDecimal();

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                confirmForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.Key.Equals(Key.Escape))
                closeForm();
        }

        private void txtValorInformado_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // An amount is added only on Enter and only when the editor reports no validation
                // error.
                if (e.Key.Equals(Key.Return) && !txtValorInformado.HasValidationError)
                {
                    // Valores is the sum of earlier entries plus the new one. For example,
                    // entering 10 and then 5.50 gives rows (10, 10) and (15.50, 5.50).
                    lo.Add(new { Valores = lo.Sum(i => i.GetType().GetProperty("Valor").GetValue(i).ToString().toDecimal()) + txtValorInformado.getDecimalValue(), Valor = txtValorInformado.getDecimalValue() });

                    gridControl.ItemsSource = lo;
                    // The list raises no change notifications, so the grid has to be refreshed
                    // after each addition.
                    gridControl.RefreshData();

                    lblTotal.Content = lo.Sum(i => i.GetType().GetProperty("Valor").GetValue(i).ToString().toDecimal()).ToString("n2");
                    txtValorInformado.Clear();
                    txtValorInformado.focusAndSelectAll();

                    // Moving to the last row is queued at background priority, so it runs after
                    // the grid has taken in the new row.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                    new Action(() =>
                    {
                        gridControl.View.MoveLastRow();
                    }));
                }
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }

        private void txtValorInformado_PreviewMouseDown(object sender, MouseButtonEventArgs e) => callTecladoNumerico((ButtonEdit)sender);
        private void callTecladoNumerico(ButtonEdit sender)
        {
            if (Entity.Login.get.Gourmet?.ModoTouch ?? false)
            {
                Teclado_Numerico tec = new Teclado_Numerico("n2");
                if (tec.ShowDialog().Value) sender.EditValue = tec.Valor;
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => confirmForm();

        private void confirmForm()
        {
            try
            {
                DialogResult = true;
                Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();
        private void clearForm()
        {
            try
            {
                txtValorInformado.Clear();
                // A new list replaces the old one, and ItemsSource is cleared so the grid stops
                // showing the discarded entries.
                lo = new List<object>();
                gridControl.ItemsSource = null;
                gridControl.RefreshData();
                lblTotal.Content = decimal.Zero.ToString("n2");

                txtValorInformado.focusAndSelectAll();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => closeForm();

        private void closeForm()
        {
            try
            {
                DialogResult = false;
                Close();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }
    }
}
