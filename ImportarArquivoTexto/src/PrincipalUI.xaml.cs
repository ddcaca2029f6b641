/*
 * Main window: it shows the application version in its status bar and opens a separate, modeless
 * import window for products, customers or receivables.
 */
using System;
using System.Windows;

namespace ImportarArquivoTexto
{
    /// <summary>
    /// Interação lógica para PrincipalUI.xam
    /// </summary>
    public partial class PrincipalUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        public PrincipalUI()
        {
            InitializeComponent();
            bStatus.Content = "Versão: " + App.Version;
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Each click creates a new window, so several import windows of one kind can be open at
        /// once.
        /// </summary>
        private void tlProdutos_Click(object sender, EventArgs e)
        {
            Import_ProdutoUI importProduto = new Import_ProdutoUI();
            importProduto.Show();
        }

        private void tlCliente_Click(object sender, EventArgs e)
        {
            Import_ClienteUI importCliente = new Import_ClienteUI();
            importCliente.Show();
        }

        private void tlRecebiveis_Click(object sender, EventArgs e)
        {
            Import_RecebiveisUI importRecebiveis = new Import_RecebiveisUI();
            importRecebiveis.Show();
        }

    }
}
