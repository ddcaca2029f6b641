/*
 * Lists work-journey types in a grid that loads page by page from TipoJornadaTrabalhoBLL, the same
 * way the employee list does. updateLinq snapshots the search text into a static field and binds a
 * new InfiniteSource whose static FetchRows reads it. Toolbar actions open TipoJornadaTrabalhoUI
 * for a new or selected record, or delete after confirmation. Home replaces this screen with a new
 * Funcionario_View in the Principal's document frame. Errors go to the Principal's bResult.
 */
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using Entity;
using System.Windows.Controls;
using static Entity.Extensions;
using Util;
using System.Data.SqlClient;
using Util.Exceptions;
using System.Windows.Input;
using DevExpress.Xpf.Data;
using System;
using System.Windows;

namespace MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs
{
    /// <summary>
    /// Lógica interna para TipoJornadaTrabalhoView.xaml
    /// </summary>
    public partial class TipoJornadaTrabalhoView : UserControl
    {

        #region VARIAVEIS GLOBAIS
        private Funcionario_View funcionarioView;
        private Principal principal;
        /// <summary>
        /// Separate from Funcionario_View's field of the same name. It holds the last text that
        /// updateLinq copied, and the constructor resets it.
        /// </summary>
        private static string strNome;
        #endregion

        #region MÉTODOS CONSTRUTOR
        public TipoJornadaTrabalhoView(Funcionario_View funcionarioView, Principal principal)
        {
            // The active-user check uses the fixed serial type X, not the logged-in user's serial
            // type.
            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.X);

            InitializeComponent();
            this.funcionarioView = funcionarioView;
            this.principal = principal;
            strNome = String.Empty;
            updateLinq();
        }
        #endregion


        #region METODOS PRIVADOS
        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                TipoJornadaTrabalhoUI tipoJornadaUI = new TipoJornadaTrabalhoUI();
                tipoJornadaUI.Show();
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
                // Loads the record by the selected row's Ide before the edit window opens.
                TipoJornadaTrabalhoUI tipoJornadaUI = new TipoJornadaTrabalhoUI(TipoJornadaTrabalhoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")));
                tipoJornadaUI.Show();
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            callEdit();
        }

        /// <summary>
        /// First the bridge-mode block and the delete permission are checked, after the status bar
        /// is cleared. Codigo and Descricao are read for the prompt. The Ide is read and the row
        /// validated only after OK. The delete runs in a transaction, and the grid is rebuilt.
        /// </summary>
        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                CommonBLL.verifBlockedByModoBridge();
                principal.bResult.Content = string.Empty;
                
                CommonBLL.valPermissao(Tela.TipoJornadaTrabalho, Tipo.DEL);
                String codigo = gridControl.getStringValueFromSelectedItem("Codigo");
                String nome = gridControl.getStringValueFromSelectedItem("Descricao");

               

                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result.Equals(MessageBoxResult.OK))
                {
                    Guid ide = gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                    
                    TipoJornadaTrabalhoBLL.delWithTransaction(ide);
                    updateLinq();
                }
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Each call binds a new source and adds another Unloaded handler, so every source is
        /// disposed when the view unloads.
        /// </summary>
        public void updateLinq()
        {
            try
            {
                strNome = txtSearch_Nome.Text;
                InfiniteSource infSource = new InfiniteSource() { ElementType = typeof(TipoJornadaTrabalho) };
                this.Unloaded += (o, e) =>
                {
                    infSource.Dispose();
                };
                infSource.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridControl.ItemsSource = infSource;
            }
            catch (Exception ex)
            {
                principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Unlike the employee list, the sort is taken without a table alias. A page equal in
            // size to Linhas signals more rows, so a short page ends loading.
            var data = TipoJornadaTrabalhoBLL.list(strNome, e.getOrderBy(), e.Skip, Login.get.User.Linhas);

            return new FetchRowsResult(data.ToArray(),data.Count.Equals(Login.get.User.Linhas));
        }


        #endregion

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                updateLinq();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateLinq();
        }

        /// <summary>
        /// Seta a mensagem no rodapé da tela principal
        /// </summary>
        private void setStatusBar(string msg)
        {
            principal.bResult.Content = msg;
        }


        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The new Funcionario_View gets the maintenance origin and default arguments. Its
                // Home button is hidden, its sellers filter is set to false and its name filter is
                // emptied, but the static active-only choice is kept.
                principal.documentFrame.Navigate(new Funcionario_View(principal, Entity.Enumerators.ViewTipo.VIEW_MANUTENCAO));
            }
            catch (Exception ex)
            {
                setStatusBar(ex.getExceptionMessage());
            }
        }
    }
}
