/*
 * Shows a client's contacts in a grid and lets the user pick one by double click, Enter or the
 * select button. The pick is stored in selectedObject and the window closes without setting
 * DialogResult, so callers read the choice from selectedObject.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Windows.Input;
using Entity;
using System.Linq;

namespace MibeVio.CRM.PessoaUIs
{
    public partial class PessoaUIContatoSearch : ThemedWindow
    {
        public Cli_For_Contato selectedObject { get; private set; }
        public PessoaUIContatoSearch(Cli_For cliente)
        {
            InitializeComponent();
            // Starts as an empty contact, so closing without a pick leaves an empty instance
            // instead of null.
            selectedObject = new Cli_For_Contato();

            // Contacts are loaded only when the client's list is empty. The loaded list is kept on
            // the client, so a later open with the same client reuses it.
            if (!cliente.Contatos.Any()) cliente.Contatos = BLL.Cli_For_ContatoBLL.listByCliFor(cliente.Ide);
            gridControl.ItemsSource = cliente.Contatos;
        }
        #region TrataEventos
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape)) Close();
        }
        #endregion

        private void selectedRowDataGrid()
        {
            try
            {
                // If this check throws, selectedObject keeps its value and the window stays open
                // with the message in bStatus.
                gridControl.validRegistroSelecionado();
                selectedObject = gridControl.getSelectedItem<Cli_For_Contato>();
                Close();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => selectedRowDataGrid();

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return)) selectedRowDataGrid();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

    }


}
