/*
 * Modal prompt that reads a line number from txtLinha into the public Linha field. OK sets
 * DialogResult true only when App.getDecimalTextBox returns a value below Int32.MaxValue, Cancel
 * sets it false, and Escape only hides the window. On load the title-bar close button is hidden
 * and the text box gets focus.
 */
namespace MibeVio.Comercial {
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Xpf.Core.Native;

    /// <summary>
    /// Lógica interna para Popup_Remove.xaml
    /// </summary>
    public partial class Popup_Remove : DXWindow, IDisposable {
        public void Dispose() {
        }

        /// <summary>
        /// Stays 0 when the text is empty or the value check fails, so callers should check
        /// DialogResult before using it.
        /// </summary>
        public int Linha = 0;

        public Popup_Remove() {
            this.InitializeComponent();

            Linha = 0;
            this.PreviewKeyDown += HandleEsc;
        }
        private void HandleEsc(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape)
                this.Hide();
        }

        void click_OK() {
            if (string.IsNullOrEmpty(txtLinha.Text))
                Linha = 0;
            else {
                // Linha comes from Int32.Parse on the raw text, not from the decimal compared
                // here.
                if (App.getDecimalTextBox(txtLinha.Text) < Int32.MaxValue) {
                    Linha = Int32.Parse(txtLinha.Text);
                    this.DialogResult = true;
                }
            }
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e) {
            click_OK();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            this.Close();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e) {
            var closeButton = LayoutHelper.FindElement(sender as FrameworkElement,
                frameworkElement => frameworkElement != null && frameworkElement.Name == "PART_CloseButton") as DXButton;
            if (closeButton != null) {
                closeButton.Visibility = Visibility.Hidden;
            }
            txtLinha.Focus();
        }
    }
}
