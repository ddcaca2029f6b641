/*
 * Lets the user count cash by entering how many of each coin and note they hold, and keeps a
 * running total in lblTotal. Every edit in any count field recalculates the total, which is stored
 * as formatted text in lblTotal and read back by getValorTotal after the dialog closes. Enter
 * moves focus through the coin group, then the note group, and confirms at the end. F2, F5 and
 * Escape confirm, clear and cancel. DialogResult tells the caller whether the counted total should
 * be used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using BLL;
using Entity;
using Util.Exceptions;
using System.Windows.Threading;
using MibeVio.KeyboardsUIs;
using LayoutControl = DevExpress.Xpf.LayoutControl;

namespace MibeVio.Financeiro.CaixaUIs.CommonUIs
{

    public partial class ContagemDinheiroUI : ThemedWindow, IDisposable
    {
        public void Dispose(){}

        public ContagemDinheiroUI()
        {
            // The theme is applied before InitializeComponent, so the controls are built with the
            // user's theme.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());

            InitializeComponent();

            clearForm();
            calculateTotal();

            txtMoeda01.focusAndSelectAll();
        }

        /// <summary>
        /// The value is parsed back from the label's formatted text, so the caller gets the total
        /// as last shown on screen.
        /// </summary>
        public decimal getValorTotal() => lblTotal.getDecimalValue();

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => confirmForm();

        private void confirmForm()
        {
            try
            {
                // Setting DialogResult is only valid on a window opened with ShowDialog, and only
                // ExceptionFP is caught here.
                DialogResult = true;
                Close();
            }
            catch (ExceptionFP ex){ bStatus.Content = ex.getCompleteExceptionMessage(); }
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

        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();
        private void clearForm()
        {
            try
            {
                // Clearing each field raises EditValueChanged, so the total may be recalculated
                // several times before the explicit call below.
                txtMoeda01.Clear();
                txtMoeda05.Clear();
                txtMoeda010.Clear();
                txtMoeda025.Clear();
                txtMoeda050.Clear();
                txtMoeda100.Clear();
                txtNota200.Clear();
                txtNota500.Clear();
                txtNota1000.Clear();
                txtNota2000.Clear();
                txtNota5000.Clear();
                txtNota10000.Clear();
                txtNota20000.Clear();

                calculateTotal();
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                confirmForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
            else if (e.Key.Equals(Key.Escape))
                closeForm();
        }

        private void calculateTotal()
        {
            // Each count is multiplied by its face value. For example, 3 in txtMoeda025 and 2 in
            // txtNota1000 give 0.75 + 20.00 = 20.75, shown with two decimals in the current
            // culture's format.
            lblTotal.Content = (((decimal)0.01 * txtMoeda01.getIntValue())
                                      + ((decimal)0.05 * txtMoeda05.getIntValue())
                                      + ((decimal)0.10 * txtMoeda010.getIntValue())
                                      + ((decimal)0.25 * txtMoeda025.getIntValue())
                                      + ((decimal)0.50 * txtMoeda050.getIntValue())
                                      + ((decimal)1.00 * txtMoeda100.getIntValue())
                                      + ((decimal)2.00 * txtNota200.getIntValue())
                                      + ((decimal)5.00 * txtNota500.getIntValue())
                                      + ((decimal)10.00 * txtNota1000.getIntValue())
                                      + ((decimal)20.00 * txtNota2000.getIntValue())
                                      + ((decimal)50.00 * txtNota5000.getIntValue())
                                      + ((decimal)100.00 * txtNota10000.getIntValue())
                                      + ((decimal)200.00 * txtNota20000.getIntValue())).ToString("n2");
        }

        private void txtMoeda_KeyUp(object sender, KeyEventArgs e) => mudaFocoValores(sender, e, lygMoeda);
        private void txtNota_KeyUp(object sender, KeyEventArgs e)
        {
            // An invalid note count is reset to 0 before focus moves on, so the total never uses a
            // rejected entry.
            if (((SpinEdit)sender).HasValidationError) ((SpinEdit)sender).EditValue = 0;
            mudaFocoValores(sender, e, lygNota);
        }

        private void mudaFocoValores(object sender, KeyEventArgs e, LayoutControl.LayoutGroup lyg)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    // The group's children are scanned in order, and the first visible SpinEdit
                    // whose TabIndex is greater than the sender's gets focus. This is the first
                    // such item in child order, not necessarily the one with the next TabIndex.
                    foreach (UIElement layItem in lyg.Children)
                    {
                        if (layItem.GetType() != typeof(LayoutControl.LayoutItem)) continue;

                        LayoutControl.LayoutItem lay = (LayoutControl.LayoutItem)layItem;
                        if (lay.IsVisible && lay.Content.GetType() == typeof(SpinEdit))
                        {
                            TextEdit next = (TextEdit)lay.Content;
                            if ((SpinEdit)sender != next && next.TabIndex > ((SpinEdit)sender).TabIndex)
                            {
                                next.focusAndSelectAll();
                                return;
                            }
                        }
                    }

                    // When no later field exists in the group, the last coin field jumps to the
                    // first note field and the last note field confirms the dialog.
                    if (lyg.Name.Equals("lygMoeda")) txtNota200.focusAndSelectAll();
                    else if (lyg.Name.Equals("lygNota")) confirmForm();
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void txt_PreviewMouseDown(object sender, MouseButtonEventArgs e) => callTecladoNumerico((ButtonEdit)sender);
        private void callTecladoNumerico(ButtonEdit sender)
        {
            // The on-screen keypad opens only in touch mode, and a missing Gourmet object counts
            // as not touch. The field is written only when the keypad returns true.
            if (Entity.Login.get.Gourmet?.ModoTouch?? false)
            {
                Teclado_Numerico tec = new Teclado_Numerico("n2");
                if (tec.ShowDialog().Value) sender.EditValue = tec.Valor;
            }
        }
        private void txt_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) => calculateTotal();
    }
}
