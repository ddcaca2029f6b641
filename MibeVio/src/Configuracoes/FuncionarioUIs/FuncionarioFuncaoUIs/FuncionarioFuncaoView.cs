/*
 * Lists employee roles in a DevExpress grid that loads rows page by page, filtered by the name
 * typed in the search box. updateLinq builds a fresh InfiniteSource whose FetchRows handler calls
 * the static FetchRows, which reads the static strNome filter and asks FuncionarioFuncaoBLL for
 * one page. New and edit open FuncionarioFuncaoUI with a reference to this page, and delete
 * removes the selected row after a confirmation prompt and then reloads. Errors from any action
 * are shown in the Principal status bar rather than rethrown.
 */
using BLL;
using Entity;
using MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs;
using System;
using System.Windows;
using System.Windows.Input;

namespace MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs
{
    public partial class FuncionarioFuncaoView
    {
        private readonly Funcionario_View funcionarioView;
        private readonly Principal principal;
        /// <summary>
        /// Static, so it is shared by every instance of this page and by the static FetchRows;
        /// updateLinq sets it just before the grid fetches.
        /// </summary>
        private static string strNome;

        public FuncionarioFuncaoView(Funcionario_View funcionarioView, Principal principal)
        {
            // Runs before InitializeComponent, so if it throws, no controls are built and the page
            // is never created.
            App.valCurrentUserActive();

            InitializeComponent();
            this.funcionarioView = funcionarioView;
            this.principal = principal;
            strNome = String.Empty;
            updateLinq();
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                FuncionarioFuncaoUI funcionarioFuncaoUI = new FuncionarioFuncaoUI(this);
                funcionarioFuncaoUI.Show();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                // The selected row's id is passed to FuncionarioFuncaoBLL.get, and the loaded
                // entity goes to the edit window; a failure here goes to the status bar.
                FuncionarioFuncaoUI funcionarioFuncaoUI = new FuncionarioFuncaoUI(FuncionarioFuncaoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow()), this);
                funcionarioFuncaoUI.Show();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callEdit();
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => callEdit();

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                // Clears any old message before the permission check, so a later failure shows
                // only its own message.
                principal.bResult.Content = String.Empty;
                CommonBLL.valPermissao(Tela.FuncionarioFuncao, Tipo.Excluir);

                // The prompt shows the selected row as "Codigo - Nome", and only OK goes on to
                // delete and reload.
                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getStringValueFromSelectedItem("Codigo") + " - " +
                    gridControl.getStringValueFromSelectedItem("Nome"),
                    "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel).Equals(MessageBoxResult.OK))
                {
                    FuncionarioFuncaoBLL.del(gridControl.getIdeFromSelectedItemAndValidateRow());
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        public void updateLinq()
        {
            try
            {
                // If this check throws, the grid keeps its previous ItemsSource and the message
                // goes to the status bar.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFuncionarioFuncao, Tipo.Exibir);
                // Captured here because FetchRows is static and reads only this field, not the
                // text box.
                strNome = txtSearch_Nome.Text;

                var source = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Entity.FuncionarioFuncao) };
                // Each call adds another handler, so every source created on this page is disposed
                // when the page unloads.
                Unloaded += (o, e) => { source.Dispose(); };

                source.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private static DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // e.Skip is the offset, and the page size comes from the logged-in user's Linhas
            // setting.
            var rows = FuncionarioFuncaoBLL.list(strNome,
                 e.getOrderBy(),
                 e.Skip,
                 Login.get.User.Linhas);

            object[] array = rows.ToArray();
            // More rows are requested only when a full page came back: with Linhas 50, 50 rows
            // means fetch again and 30 means stop; an exact multiple costs one extra empty fetch.
            return new DevExpress.Xpf.Data.FetchRowsResult(array, rows.Count.Equals(Login.get.User.Linhas));
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateLinq();
        private void setStatusBar(string msg) => principal.bResult.Content = msg;

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Home replaces this page in the document frame with a new Funcionario_View.
                principal.documentFrame.Navigate(new Funcionario_View(principal, Entity.Enumerators.ViewTipo.Novo, false, false));
            }
            catch (Exception ex)
            {
                setStatusBar(ex.getExceptionMessage());
            }
        }
    }
}
