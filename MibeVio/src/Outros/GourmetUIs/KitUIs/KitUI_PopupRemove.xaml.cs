/*
 * Modal popup that asks for a required classification line number and an optional additional line
 * number, then exposes both as public integer fields for the opener to read. OK parses the text
 * boxes and closes the window, Cancel closes it with DialogResult false, and Escape only hides it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;

namespace MibeVio.Outros.GourmetUIs.KitUIs
{
    public partial class KitUI_PopupRemove : DXWindow, IDisposable
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Read by the opener once the dialog ends; 0 is both the initial value and the value kept
        /// when the additional box is left empty.
        /// </summary>
        public int AdicionalLinha = 0;
        public int ClassificacaoLinha = 0;
        
        public KitUI_PopupRemove()
        {
            InitializeComponent();
            ClassificacaoLinha = 0;
            AdicionalLinha = 0;
            // PreviewKeyDown lets Escape be caught before the focused editor handles the key; the
            // window is hidden, not closed, so DialogResult is not set.
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Hide();
        }

        private void click_OK()
        {
            // btnOK_Click swallows this exception, so a blank classification leaves the dialog
            // open with no message shown.
            if (string.IsNullOrEmpty(txtLinhaClass.Text))
                throw new Exception("Selecione a classificação");                       
            // Non-numeric text makes int.Parse throw here, which also keeps the dialog open
            // silently.
            ClassificacaoLinha = int.Parse(txtLinhaClass.Text);
            if (string.IsNullOrEmpty(txtLinha.Text))
                AdicionalLinha = 0;
            else
            {
                // The value is parsed and DialogResult set to true only when the decimal read of
                // the text is below int.MaxValue; otherwise the window still closes with
                // DialogResult unset.
                if (App.getDecimalTextBox(txtLinha.Text) < int.MaxValue)
                {
                    AdicionalLinha = int.Parse(txtLinha.Text);
                    DialogResult = true;
                }

            }
            Close();
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                click_OK();

            }
            catch (Exception) { }

        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Searches the window's visual tree for the template's close button by part name and
            // collapses it, leaving OK, Cancel and Escape as the ways out.
            var CloseButton = LayoutHelper.FindElement(sender as FrameworkElement, frameworkElement => frameworkElement?.Name == "PART_CloseButton") as DXButton;
            if (CloseButton != null)
                CloseButton.Visibility = Visibility.Collapsed;

            txtLinhaClass.Focus();
        }
    }
}
