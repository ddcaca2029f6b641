
/*
 * Asks for a branch number and checks that the given movement has products in
 * ProdutosOnlyEntradaSaida for that branch. The chosen number is returned to the caller through
 * the public Filial field. The constructor stores the movement and resets Filial. OK validates,
 * parses the text and closes the window, Cancel closes it with DialogResult false, and Escape only
 * hides it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using Entity;
using ConstantManager;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Lógica interna para Popup_SelecionaFilial.xaml.
    /// </summary>
    public partial class Popup_SelecionaFilial : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// Movement whose ProdutosOnlyEntradaSaida list is searched for the typed branch when OK is
        /// pressed.
        /// </summary>
        private Movimento selMovimento;
        /// <summary>
        /// Read by the caller after the dialog ends; it stays 0 unless a number was accepted.
        /// </summary>
        public int Filial = 0;
        public Popup_SelecionaFilial(Movimento o)
        {
            InitializeComponent();

            selMovimento = o;
            Filial = 0;

            // A preview (tunnelling) event reaches the window before the focused text box, so
            // Escape is seen wherever the focus is.
            PreviewKeyDown += HandleEsc;
        }
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Hide();
        }

        void validSelecionarFilial()
        {
            // Matches each product's Pedido_Filial against the typed number; for example, typing 3
            // when the products belong to branches 1 and 2 throws, and the window stays open.
            if (!selMovimento.ProdutosOnlyEntradaSaida.Any(i=>i.Pedido_Filial.Equals(txtFilial.getIntValue())))
                throw new Util.Exceptions.ExceptionFP("Não há produtos para a filial selecionada");
        }
        void click_OK()
        {
            try
            {
                validSelecionarFilial();

                if (string.IsNullOrEmpty(txtFilial.Text))
                    Filial = 0;
                else
                {
                    // Only a value below int.MaxValue is parsed and sets DialogResult to true;
                    // otherwise Filial keeps its previous value and the window still closes below.
                    if (App.getDecimalTextBox(txtFilial.Text) < int.MaxValue)
                    {
                        Filial = int.Parse(txtFilial.Text);
                        DialogResult = true;
                    }
                        
                }

                Close();
            }
            catch(Exception)
            {
                throw;
            }
        }
        #region Botoes
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from click_OK, including the validation message, is shown in a message
            // box instead of closing the window.
            try { click_OK(); }
            catch (Exception Ex) { MessageBox.Show(Ex.getExceptionMessage()); }
        }
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        #endregion
        #region FormEvents
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Finds the title-bar close button by its template part name and collapses it, so the
            // dialog is left through OK, Cancel or Escape.
            var closeButton = DevExpress.Xpf.Core.Native.LayoutHelper.FindElement(sender as FrameworkElement,
                (frameworkElement) => frameworkElement != null && frameworkElement.Name == "PART_CloseButton")
                as DevExpress.Xpf.Core.DXButton;

            if (closeButton != null)
            {
                closeButton.Visibility = Visibility.Collapsed;
            }

            txtFilial.Focus();
        }
        #endregion
        public void Dispose()
        {
            
        }
    }
}
