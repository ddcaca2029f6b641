/*
 * Lets the user find and pick an employee from a grid that loads its rows page by page, with an
 * optional password check before the choice is returned. The constructor stores the filters in
 * static fields, because the static FetchRows callback reads them instead of instance state.
 * callBuscar calls updateGrid, which attaches a fresh InfiniteSource to the grid. Double-click,
 * Enter or the select button calls selectedRowDataGrid, which either returns the row at once or
 * switches to the password panel. TxtSenha_KeyUp then calls callCheckUserPassword. A result is
 * returned by setting selectedObject and DialogResult and then hiding the window.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using static BLL.FuncionarioBLL;
using static Entity.Extensions;
using static Entity.Login;
using Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;
using static Util.Extensions.EnumExtension;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.IntExtension;
using static Util.Extensions.StringExtension;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs
{
    public partial class FuncionarioUI_Search : ThemedWindow, IDisposable
    {
        private string searchCriteria;
        /// <summary>
        /// These statics are shared by every instance, so constructing a new search window replaces
        /// the filters that any open one pages with.
        /// </summary>
        public static bool onlyAtivo;
        public static bool onlyVendedor;
        public static bool onlyFilialAtual;
        public static bool onlyEntregador;
        /// <summary>
        /// Search text read by FetchRows; updateGrid copies it from txtBuscar.
        /// </summary>
        public static string strNome;
        /// <summary>
        /// PDV is 1 and MIBEVIO is 2.
        /// </summary>
        public enum TIPO_BUSCA_VENDEDOR { PDV=1, MIBEVIO}

        /// <summary>
        /// PDV mode blocks closing without a result and can turn on the password check.
        /// </summary>
        private TIPO_BUSCA_VENDEDOR calledBy;
        public Entity.Funcionario selectedObject { get; private set; }

        private bool requirePassword = false; 
        private HashSet<Entity.Funcionario> issuesHistory = new HashSet<Entity.Funcionario>();
        /// <summary>
        /// Set by a first Up press on row 0; a second Up press there moves focus back to the search
        /// box.
        /// </summary>
        private bool firstRow = false;

        public FuncionarioUI_Search(string filtro, bool onlyAtivos = false, TIPO_BUSCA_VENDEDOR tipo = TIPO_BUSCA_VENDEDOR.MIBEVIO, bool onlyVendedores = false, bool onlyFilialAcesso = false, bool requirepassword = false, bool onlyEntregadores = false)
        {
            // Falls back to the BlackWhite theme description when there is no logged-in user.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Entity.Login.get?.User?.getTheme() ?? ThemeFuncionario.BlackWhite.toStringDescription());
            InitializeComponent();
            // A blank employee is set so the caller never reads null, even when nothing is chosen.
            selectedObject = new Entity.Funcionario();
            calledBy = tipo;
            onlyFilialAtual = onlyFilialAcesso;
            txtBuscar.Text = filtro;
            onlyAtivo = onlyAtivos;
            onlyVendedor = onlyVendedores;
            onlyEntregador = onlyEntregadores;
            gridControl.ShowLoadingPanel = false;
            callBuscar();

            // caso forçar o uso de senha ou caso for no pdv, e o adm não marcou "não utilizar senha"
            requirePassword = (calledBy.Equals(TIPO_BUSCA_VENDEDOR.PDV) && Entity.Login.get.PDV != null && Entity.Login.get.PDV.Solicitar_Senha_Vendedor) || requirepassword;
            
            // Queued at Loaded priority so the grid and box exist. With a filter the first row is
            // selected; otherwise the search box is focused.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new System.Action(() => {
                
                if (filtro.isNotEmpty())
                    gridControl.selectFirstItem();
                else
                    txtBuscar.selectAllAndFocus();
                
            }));
            
        }

        public void Dispose()
        {

        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape) && WindowStyle != WindowStyle.None)
            {
                e.Handled = true;
                Close();
            }

        }

        private void ThemedWindow_Closing(object sender, CancelEventArgs e)
        {
            // In PDV mode any close attempt is cancelled until DialogResult is set. This includes
            // Escape and btnFechar.
            if (!DialogResult.HasValue && calledBy.Equals(TIPO_BUSCA_VENDEDOR.PDV))
                e.Cancel = true;
        }


        public void updateGrid()
        {
            try
            {
                strNome = txtBuscar.Text;

                // A new source is created for every search. Each one adds its own Unloaded
                // handler, so every source built is disposed when the window unloads.
                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Entity.Funcionario) };
                Unloaded += (o, e) => source.Dispose();
                // The callback reads only the static filters, never the controls.
                source.FetchRows += (o, e) => {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Asks the BLL for one page, starting e.Skip rows in, using the user's Linhas setting
            // as page size or the default from a new Funcionario.
            List<Entity.Funcionario> list = BLL.FuncionarioBLL.list(strNome, e.getOrderBy(getOnlyTableAlias()), e.Skip, Entity.Login.get?.User?.Linhas ?? new Entity.Funcionario().Linhas, onlyAtivo, onlyVendedor, onlyFilialAtual, onlyEntregador);

            var rows = list.ToArray();
            // A full page means more may follow. With a page size of 50, 50 rows returned asks for
            // another page and 37 ends it. Exactly 50 matches costs one extra fetch that comes
            // back empty.
            var hasMoreRows = list.Count == (Entity.Login.get?.User?.Linhas ?? new Entity.Funcionario().Linhas);
            return new FetchRowsResult(rows, hasMoreRows);
        }


        private void btnBuscar_Click(object sender, RoutedEventArgs e) => callBuscar();

        private void callBuscar()
        {
            searchCriteria = txtBuscar.getStringValue();
            updateGrid();
        }

        private void selectedRowDataGrid()
        {
            try
            {
                // Exactly one selected row is required.
                if (gridControl.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                if (requirePassword)
                {

                    llcItemSenha.Visibility = Visibility.Visible;
                    // Swaps the list for the password panel; Escape in the password box swaps it
                    // back.
                    llcButtonSelect.Visibility = llcBuscaTexto.Visibility = gridControl.Visibility = Visibility.Collapsed;

                   // ContextIdle priority lets the visibility changes take effect before the
                   // password box takes focus.
                   Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                    new Action(() => {
                        txtSenha.Focus();
                    }));
                    bStatus.Content = "Insira a senha do vendedor " + BLL.FuncionarioBLL.get(gridControl.getStringValueFromSelectedItem("Ide").toGuid()).Apelido;
                }
                else
                {
                    Guid ide = gridControl.getValueFromRow<Guid>(tableView, "Ide", -1);
                    selectedObject = BLL.FuncionarioBLL.get(ide);
                    // Hide keeps the instance alive, so the caller can still read selectedObject
                    // after ShowDialog returns.
                    DialogResult = true;
                    Hide();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TableView_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e) => selectedRowDataGrid();

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) => selectedRowDataGrid();

        public void desabFecharTelaSemVendedor() {
            // With WindowStyle None, ThemedWindow_KeyUp ignores Escape, and hiding btnFechar
            // removes the other way to close the window.
            WindowStyle = WindowStyle.None;
            btnFechar.Visibility = Visibility.Collapsed;
        }

        private void TxtSenha_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // ExceptionFP thrown by the password check lands in the catch below and is shown
                // in the status bar.
                if (e.Key.Equals(Key.Return))
                {
                    bStatus.Content = string.Empty;
                    callCheckUserPassword();
                    e.Handled = true;
                }
               
                else if (e.Key.Equals(Key.Escape))
                {
                    // Clears the password and restores the list and search box without closing the
                    // window.
                    e.Handled = true;
                    bStatus.Content = string.Empty;
                    txtSenha.EditValue = null;
                    llcItemSenha.Visibility = Visibility.Collapsed;
                    gridControl.Visibility = llcButtonSelect.Visibility = llcBuscaTexto.Visibility = Visibility.Visible;
                    txtBuscar.Focus();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TxtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                e.Handled = true;
                callBuscar();
            }
            else if (e.Key.Equals(Key.Down))
            {
                // Down moves from the search box into the grid.
                gridControl.selectFirstItem();
                e.Handled = true;
            }
        }

        private void ThemedWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Only a prefilled search box gets focus here; the constructor's queued action handles
            // the empty case.
            if (txtBuscar.getStringEditValue().isNotEmpty())
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                {
                    txtBuscar.selectAllAndFocus();

                }));
        }

        private void GridControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                e.Handled = true;
                selectedRowDataGrid();
            }
            else if (e.Key.Equals(Key.Up) && tableView.FocusedRowHandle.isZero() && firstRow)
            {
                firstRow = false;
                txtBuscar.focusAndSelectAll();

            }
            else if (e.Key.Equals(Key.Up) && tableView.FocusedRowHandle.isZero())
                firstRow = true;
            else
                firstRow = false;
        }

        private void callCheckUserPassword()
        {
            // An empty password fails at once without loading the employee.
            if (this.txtSenha.DisplayText.isEmpty())
                throw new ExceptionFP("Senha inválida");

            // The employee is reloaded by the Ide of the selected row, so the check uses the
            // stored record.
            Entity.Funcionario funcionarioSelected = BLL.FuncionarioBLL.get(gridControl.getStringValueFromSelectedItem("Ide").toGuid());

            // Requires a non-empty Ide and a case-insensitive match between CryptoSenha and the
            // upper-cased typed text.
            if (funcionarioSelected.Ide.isNotEmpty() && funcionarioSelected.CryptoSenha.Equals(txtSenha.Text.ToUpper(), StringComparison.CurrentCultureIgnoreCase))
            {
                selectedObject = funcionarioSelected;
                DialogResult = true;
                Hide();
            }
            else
            {
                // Selecting the text lets the user retype at once after the error shown by
                // TxtSenha_KeyUp.
                txtSenha.SelectAll();
                throw new ExceptionFP("Senha inválida");
            }
        }
    }
}
