/*
 * Shows a client's prescription records in a master-detail grid, opens ReceituarioPessoaUI dialogs
 * to add or edit them, and saves the client. Every action works on the cliente field. fillGrid
 * loads its pessoaReceituarios list from PessoaReceituarioBLL, the grid shows only the active
 * records, and closeAndSave persists the whole client after a permission check. Errors of type
 * ExceptionFP go to the status bar and any other exception to a message box.
 */
using BLL;
using DevExpress.Xpf.Grid;
using MibeVio.CRM.PessoaUIs.ReceituarioPessoaUIs;
using Entity;
using static Entity.Keys;
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using static BLL.CommonBLL;

namespace MibeVio.CRM.PessoaUIs.ReceituarioPessoaUIs
{
    public partial class ReceituarioPessoaUISearch : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        public void Dispose()
        {

        }

        /// <summary>
        /// fillGrid loads records only when this object's Ide is not empty, so the parameterless
        /// constructor shows data only if the default object has an Ide.
        /// </summary>
        Cli_For cliente = new Cli_For();
        PessoaReceituario pessoa = new PessoaReceituario();

        public ReceituarioPessoaUISearch()
        {
            this.initializeWindow();
            this.fillGrid();
        }

        public ReceituarioPessoaUISearch(Cli_For selectedCliente)
        {
            // Runs before cliente is assigned so the grid controls exist when fillGrid uses them.
            this.initializeWindow();

            this.cliente = selectedCliente;
            this.fillGrid();
        }

        private void initializeWindow()
        {
            // Must come first because verifBlockedByModoBridge and later grid calls rely on the
            // loaded controls.
            InitializeComponent();
            App.valCurrentUserActive(TIPO_SERIAL.NONE);
            verifBlockedByModoBridge();
        }

        private void clearGridReceituario()
        {
            cliente.pessoaReceituarios = new System.Collections.Generic.List<PessoaReceituario>();
            gridReceituario.ItemsSource = cliente.pessoaReceituarios;
            gridReceituario.RefreshData();
        }

        private void fillGrid()
        {
            if (cliente.Ide.isNotEmpty())
            {
                // Replaces the in-memory list with a fresh load, dropping any earlier unsaved
                // changes to it.
                cliente.pessoaReceituarios = PessoaReceituarioBLL.list(this.cliente.Ide);

                // The grid gets only the active subset, while cliente keeps every loaded record
                // for saving.
                gridReceituario.ItemsSource = cliente.pessoaReceituarios.onlyAtivos();
                gridReceituario.RefreshData();

                // Expands each visible master row so its detail rows show without a click.
                for (int i = 0; i < gridReceituario.VisibleRowCount; i++)
                    gridReceituario.ExpandMasterRow(i);
            }
        }

        private void callInserirReceituario()
        {
            try
            {
                // Throws if the client may not be accessed, which skips the dialog and the reload.
                Cli_ForBLL.isValidAcessarPessoa(cliente);
                ReceituarioPessoaUI item = new ReceituarioPessoaUI(cliente);
                item.ShowDialog();
                this.fillGrid();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void callEditReceituario()
        {
            try
            {
                Cli_ForBLL.isValidAcessarPessoa(cliente);
                // Looks up the selected row's Ide in the full list, and First throws if no record
                // matches, which the general catch shows in a message box.
                ReceituarioPessoaUI item = new ReceituarioPessoaUI(cliente, cliente.pessoaReceituarios.First(i => i.Ide.Equals(gridReceituario.getIdeFromSelectedItemAndValidateRow("Ide"))));
                item.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void closeAndSave()
        {
            try
            {
                tableViewReceituario.Focus();

                // If this throws, the window stays open and the error is shown.
                Cli_ForBLL.saveWithValidPermission(cliente, Cli_For.VALIDACAO_CADASTRO_CLIENTE.RECEITUARIO);

                bStatus.Content = "Gravado com sucesso!";
                this.Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnDesmarcarTodos_Click(object sender, RoutedEventArgs e)
        {
            tableViewReceituario.Focus();
            // Clears Imprimir on every loaded record, including inactive ones the grid hides.
            cliente.pessoaReceituarios.ForEach(i => i.Imprimir = false);
            gridReceituario.RefreshData();
        }

        private void tableViewReceituario_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => callEditReceituario();

        private void biInserir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callInserirReceituario();

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => closeAndSave();

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 inserts and F5 clears Imprimir. KeyEventArgs can be passed
            // on because it derives from RoutedEventArgs.
            if (e.Key.Equals(Key.F2))
                this.closeAndSave();
            else if (e.Key.Equals(Key.F3))
                this.callInserirReceituario();
            else if (e.Key.Equals(Key.F5))
                this.btnDesmarcarTodos_Click(sender, e);
        }
    }
}
