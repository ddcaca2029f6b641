/*
 * Shows employees in a grid that loads rows page by page from FuncionarioBLL through a DevExpress
 * InfiniteSource, filtered by the name in the search box and by two static flags, active-only and
 * sellers-only. The name filter and both flags are static because the static FetchRows reads them
 * each time the grid asks for a page, and updateGrid copies the text box into strNome before it
 * binds a new source. Toolbar handlers open the edit window, delete after confirmation, sync
 * biometric prints, or move the parent Principal's document frame to related screens. Handlers
 * catch exceptions and show the message in the parent's bResult status area.
 */
using BLL;
using DevExpress.Data.Linq;
using DevExpress.Xpf.WindowsUI;
using Entity;
using Entity.Enumerators;
using MibeVio.Configuracoes.FuncionarioUIs.PermissaoUIs;
using MibeVio.Outros.GourmetUIs;
using Util;
using System;
using System.Windows;
using System.Windows.Input;
using static Entity.Extensions;
using Util.Exceptions;
using MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs;
using static BLL.LeitorBiometrico.LeitorBiometricoBLL;
using DevExpress.Xpf.Data;
using MibeVio.Comercial.MdfeUIs;
using MibeVio.Comercial.TransporteUIs;
using MibeVio.Configuracoes.FuncionarioUIs.FuncionarioSetorUIs;
using MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs;

namespace MibeVio.Configuracoes.FuncionarioUIs
{
    public partial class Funcionario_View
    {

        #region Variaveis Globais
        /// <summary>
        /// Static, so it is shared by every instance and keeps its value between openings of the
        /// screen. It starts true, only the advanced search changes it, and the constructor does
        /// not reset it.
        /// </summary>
        public static bool onlyAtivos = true;
        private DevExpress.Data.Linq.LinqInstantFeedbackSource linq = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
        private Principal winPai;
        /// <summary>
        /// Holds the search text that updateGrid last copied, not the live text box. Typing has no
        /// effect until Enter or Buscar rebuilds the source. The constructor resets it to empty.
        /// </summary>
        private static string strNome;
        private bool habilitaHome;
        /// <summary>
        /// The constructor overwrites this from its onlyVendedor argument, so opening any new
        /// instance also changes the filter that FetchRows reads.
        /// </summary>
        public static bool onlyVendedores = false;
        /// <summary>
        /// Picks the screen that biHome navigates to.
        /// </summary>
        private ViewTipo viewsTipo;
        #endregion

        #region Metodos Construtoras
        /// <summary>
        /// The current user is checked before the XAML loads. The sellers flag and name filter are
        /// set before updateGrid, so the first page request already uses them.
        /// </summary>
        public Funcionario_View(Principal p, ViewTipo telaOrigem, bool habilitaHome = false, bool onlyVendedor = false)
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            onlyVendedores = onlyVendedor;
            this.winPai = p;
            this.habilitaHome = habilitaHome;
            this.viewsTipo = telaOrigem;
            strNome = String.Empty;
            // Starts with the loading panel off; from then on the async started and completed
            // handlers toggle it.
            this.gridControl.ShowLoadingPanel = false;
            updateGrid();
            habilitaBtnHome();
        }

        

        /// <summary>
        /// The Home button is visible only when the caller asked for it.
        /// </summary>
        private void habilitaBtnHome()
        {
            if (!habilitaHome)
                biHome.IsVisible = false;
        }
        #endregion


        #region Metodos Privados
        /// <summary>
        /// Checks the negative permission first, so a denied user keeps the old source and sees the
        /// message. Each call binds a fresh InfiniteSource, which makes the grid reload from the
        /// first page. Each call also adds another Unloaded handler, so every source created here
        /// is disposed when the view unloads.
        /// </summary>
        public void updateGrid()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFuncionario, Tipo.VIEW);
                strNome = txtSearch_Nome.Text;
                InfiniteSource infSource = new InfiniteSource() { ElementType = typeof(Funcionario) };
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
                winPai.bResult.Content = ex.getExceptionMessage();
            }

        }

        /// <summary>
        /// Asks the BLL for at most Login.get.User.Linhas rows starting at e.Skip, with the grid's
        /// sort turned into ordering against the table alias. More rows are reported only when the
        /// page came back full. With Linhas 50, a page of 50 makes the grid ask again at Skip 50,
        /// and a page of 37 ends loading. If the total is an exact multiple of 50, one more request
        /// returns empty.
        /// </summary>
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var data = FuncionarioBLL.list(strNome, e.getOrderBy(FuncionarioBLL.getOnlyTableAlias()), e.Skip, Login.get.User.Linhas, onlyAtivos, onlyVendedores);
            return new FetchRowsResult(data.ToArray(), data.Count == Login.get.User.Linhas);
        }

        /// <summary>
        /// Zero or several selected rows both throw, and the caller shows the message in the status
        /// bar.
        /// </summary>
        private void validSelectedRow()
        {
            if (gridControl.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                FuncionarioUI fUI = new FuncionarioUI(this);
                fUI.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callEdit()
        {
            try
            {
                // Takes the Ide of the selected row and loads the full employee before the window
                // opens. Passing this gives the window a link back to this list.
                FuncionarioUI fUI = new FuncionarioUI(FuncionarioBLL.getFullFuncionario(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")), this);
                fUI.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }


        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = false;
        }
        #endregion

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            this.gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callEdit();
        }

        /// <summary>
        /// Checks for exactly one selected row and delete permission, then reads Ide, Codigo and
        /// Nome from the grid for the prompt. Cancel does nothing. After OK the permission is
        /// checked again, a log entry is written, the record is fetched again by Ide and deleted,
        /// and the grid is rebuilt.
        /// </summary>
        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                CommonBLL.valPermissao(Tela.Funcionario, Tipo.DEL);
                Guid ide = gridControl.getValueFromRow<Guid>(tableView1, "Ide");
                String codigo = gridControl.getStringValueFromSelectedItem("Codigo");
                String nome = gridControl.getStringValueFromSelectedItem("Nome");

                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), codigo + " - " + nome, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    CommonBLL.valPermissao(Tela.Funcionario, Tipo.DEL);
                    LogBLL.save(Tipo.DEL, Tela.Funcionario.logApagou(codigo + " - " + nome), Tela.Funcionario);
                    FuncionarioBLL.del(FuncionarioBLL.get(ide));
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Enter in the name box reapplies the search, the same as the Buscar button.
        /// </summary>
        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        /// <summary>
        /// These navigation handlers pass this view and the parent window to the new screen, which
        /// replaces this one in the parent's document frame.
        /// </summary>
        private void biPermissoesGrupo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Permissao_Grupo_View(this,winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biPonto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new JornadaTrabalhoView(this, winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Only the Gourmet, MDF-e and transport origins have a destination. Any other
                // value, such as VIEW_MANUTENCAO, throws ExceptionFP, and its message is shown in
                // the status bar.
                if (viewsTipo.Equals(ViewTipo.VIEW_GOURMET))
                    winPai.documentFrame.Navigate(new Gourmet_View(winPai));
                else if (viewsTipo.Equals(ViewTipo.VIEW_MDFE))
                    winPai.documentFrame.Navigate(new MdfeView(winPai));
                else if (viewsTipo.Equals(ViewTipo.VIEW_TRANSPORTE))
                    winPai.documentFrame.Navigate(new TransporteView(winPai));
                else throw new ExceptionFP("Não encontramos um destino!");

            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biRelLog_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                 RelLogUI relLog = new RelLogUI();
                relLog.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            callEdit();
        }

       
        /// <summary>
        /// The modal dialog starts from the current active-only flag and writes its choice back to
        /// it. Because the flag is static, later instances of this screen keep that choice. The
        /// grid is then rebuilt.
        /// </summary>
        private void BiBuscaAvancada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                using (FuncionarioSuperBuscaUI superB = new FuncionarioSuperBuscaUI(onlyAtivos))
                {
                    superB.ShowDialog();
                    onlyAtivos = superB.onlyAtivo;
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
        private void biSyncDigitais_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) =>
            syncDigitais();

        /// <summary>
        /// The permission check runs before the splash screen appears. The splash is hidden on the
        /// success path and in the catch, so a failed sync does not leave it open.
        /// </summary>
        private void syncDigitais()
        {
            try
            {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteSincronizarDigitais, Tipo.VIEW);
                App.setSplashScreen("Sincronizando as digitais de funcionários.", true);
                BLL.LeitorBiometrico.LeitorBiometricoBLL.voidSyncLeitor();
                winPai.bResult.Content = "Digitais de funcionários sincronizadas.";
                App.hideSplashScreen();
            }
            catch (Exception ex)
            {
                App.hideSplashScreen();
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biFuncaoFuncionario_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new FuncionarioFuncaoView(this,winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biFuncionarioSetor_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new FuncionarioSetorView(this,winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biTipoJornada_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new TipoJornadaTrabalhoView(this,winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
