/*
 * Shows boleto HTML passed in as a string in an embedded browser, for either a movement or a
 * financial account. The window can print the page or open the email sending dialog. Each
 * constructor fills only its own source, and the other keeps a default instance. The email button
 * uses whichever source has a non-empty Ide, checking the movement first.
 */
using System.Windows;
using System.Windows.Controls;
using BLL;
using DevExpress.Xpf.Bars;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    #region [ CLASS ]

    public partial class SaidaUI_Boletos : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        #region [ AUXILIAR ]

        private Entity.Movimento mov = new Entity.Movimento();
        private Entity.Financeiro_Conta fin = new Entity.Financeiro_Conta();
        private string boletos;

        /// <summary>
        /// Construtor da tela
        /// </summary>
        public SaidaUI_Boletos(Entity.Movimento o, string htmlBoletos)
        {
            InitializeComponent();
            // Swaps the window's resources for the subWindowResources dictionary stored inside
            // them.
            Resources = (ResourceDictionary)Resources["subWindowResources"];

            mov = o;
            boletos = htmlBoletos;
        }

        /// <summary>
        /// Construtor da tela
        /// </summary>
        public SaidaUI_Boletos(Entity.Financeiro_Conta obj, string htmlBoletos)
        {
            InitializeComponent();
            Resources = (ResourceDictionary)Resources["subWindowResources"];

            fin = obj;
            boletos = htmlBoletos;
        }

        public void setTitle(string title) { Title = title; }

        #endregion

        #region [ EVENTOS ]

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The HTML is loaded on Loaded rather than in the constructor, after the browser
            // control exists.
            Browser.NavigateToString(boletos);
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            var wb = Browser.Document as mshtml.IHTMLDocument2;
            // The true argument asks MSHTML to show the print dialog instead of printing silently.
            wb.execCommand("Print", true, null);
        }

        private void btnEnviarEmail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If neither source has an Ide, the click does nothing.
                if (mov.Ide.isNotEmpty())
                {
                    var frmBol = new SaidaUI_Enviar_EmailBoleto(mov);
                    frmBol.ShowDialog();
                }
                else if (fin.Ide.isNotEmpty())
                {
                    var frmBol = new SaidaUI_Enviar_EmailBoleto(fin);
                    frmBol.ShowDialog();
                }
            }
            catch (ExceptionFP ex) { bStatus.Content = ex.Message; }
            catch (System.Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) { Close(); }

        #endregion
    }

    #endregion
}
