/*
 * Grid page that lists work schedules inside the main window, with ribbon actions to create, edit,
 * delete and return home. updateLinq copies the name box into the static strNome and binds a fresh
 * InfiniteSource, whose FetchRows pulls pages from JornadaTrabalhoBLL.list. The constructor, the
 * search button, the Return key and a confirmed delete all go through updateLinq. Errors from
 * every action are written to principal.bResult rather than thrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using DevExpress.Xpf.Bars;
using BLL;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.WindowsUI;
using Entity.Enumerators;
using System.Windows.Threading;

namespace MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs
{
    /// <summary>
    /// Lógica interna para JornadaTrabalhoView.xam
    /// </summary>
    public partial class JornadaTrabalhoView : UserControl
    {

        Funcionario_View funcionarioView;
        Principal principal;
        /// <summary>
        /// Static because the static FetchRows reads it; the constructor clears it, then updateLinq
        /// resets it from the box.
        /// </summary>
        private static string strNome;

        public JornadaTrabalhoView(Funcionario_View funcionarioView, Principal principal)
        {
            App.valCurrentUserActive();
            InitializeComponent();
            this.funcionarioView = funcionarioView;
            this.principal = principal;
            strNome = string.Empty;
            updateLinq();
        }
        private void biNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The editor for a new record receives no reference to this view, while callEdit
                // passes this.
                JornadaTrabalhoUI ar = new JornadaTrabalhoUI();
                ar.Show();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }
        void callEdit()
        {
            try
            {
                // Loads the full record of the selected row by its Ide column before opening the
                // editor; any exception from reading the selection or loading ends up in the
                // status bar.
                JornadaTrabalhoUI op = new JornadaTrabalhoUI(JornadaTrabalhoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")), this);
                op.Show();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void biEdit_ItemClick(object sender, ItemClickEventArgs e) => callEdit();
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => callEdit();
        /// <summary>
        /// Runs its checks in order: the bridge-mode block, clearing the old status, then the
        /// delete permission; if any of them throws, the confirmation box never appears. The box
        /// shows Codigo - Descricao of the selected row, e.g. 12 - Comercial. Only OK deletes the
        /// row by Ide inside a transaction and reloads the grid.
        /// </summary>
        private void biDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                principal.bResult.Content = string.Empty;
                CommonBLL.valPermissao(Tela.JornadaTrabalho, BLL.Tipo.deletar);
                if (WinUIMessageBox.Show(Window.GetWindow(this), gridControl.getIntValueFromSelectedItem("Codigo") + " - " + gridControl.getStringValueFromSelectedItem("Descricao"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None).Equals(MessageBoxResult.OK))
                {
                    JornadaTrabalhoBLL.delWithTransaction(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                principal.bResult.Content =  ex.getExceptionMessage();
            }
        }
        public void updateLinq()
        {
            try
            {
                strNome = txtSearch_Nome.getStringValue();
                InfiniteSource source = new InfiniteSource(){
                    ElementType = typeof(JornadaTrabalho)
                };
                // Disposes this source when the control unloads.
                Unloaded += (o, e) => {
                    source.Dispose();
                };
                source.FetchRows += (o, e) => {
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
        /// <summary>
        /// Fetches up to Login.get.User.Linhas rows after e.Skip, filtered by strNome. HasMoreRows
        /// is true only when the page comes back full, e.g. 50 of 50, so the grid stops asking once
        /// fewer rows arrive.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e){
            var data = JornadaTrabalhoBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);
            object[] rows = data.ToArray();
            return new FetchRowsResult(rows, data.Count.Equals(Login.get.User.Linhas), null);
        }
        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                updateLinq();
        }
        private void btnBuscar_Click(object sender, RoutedEventArgs e) => updateLinq();
        private void setStatusBar(string msg) => principal.bResult.Content = msg;
        private void biHome_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Replaces this page in the main frame with a new Funcionario_View in view mode.
                principal.documentFrame.Navigate(new Funcionario_View(principal, ViewTipo.view, false, false));
            }
            catch (Exception ex)
            {
                setStatusBar(ex.getExceptionMessage());
            }
        }
    }
}
