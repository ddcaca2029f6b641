/*
 * Lists contingency outgoing movements in a lazily paged grid and sends them, one at a time or in
 * bulk, through the send dialog. The search criteria are date range, sequence and an optional cash
 * register movement. callBuscar and callLastContingencias write them into fields, and updateGrid
 * then attaches a new InfiniteSource whose FetchRows callback reads those fields for each page.
 * Every send reloads the movement by Ide, switches it to NFC-e with a new access key, saves it and
 * opens SaidaUI_EnviarNFe modally; the grid is rebuilt afterwards. Function keys F2, F3, F4 and F6
 * repeat the bulk send, single send, current search and general search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.KeyboardsUIs;
using Util;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial
{
    #region [ CLASS ]

    public partial class ContingenciaUI : DevExpress.Xpf.Core.ThemedWindow, System.IDisposable
    {
        #region [ AUXILIAR ]

        public const string SAIDA = "S";

        /// <summary>
        /// Cash register filter passed to listByContingencia: the user's open cash movement after a
        /// current search, or a blank instance after a general search or on first load.
        /// </summary>
        private Entity.Financeiro_Caixa_Mov caixa_mov = new Entity.Financeiro_Caixa_Mov();
        /// <summary>
        /// Date range shared by FetchRows and the bulk send, so both always use the last search's
        /// dates.
        /// </summary>
        private Util.Collections.DateRange dtmData = new DateRange();
        /// <summary>
        /// Sequence filter parsed from txtSearch_Seq; stays 0 until a search runs.
        /// </summary>
        private int intSequencia = 0;
        /// <summary>
        /// The issues history
        /// </summary>
        private HashSet<Movimento> issuesHistory = new HashSet<Movimento>();
        /// <summary>
        /// Movement being sent; replaced by a fresh load before every send and read by setNfce and
        /// the send dialogs.
        /// </summary>
        private Movimento selObject = new Movimento();
        private Entity.Keys.TIPO tipoTela = Entity.Keys.TIPO.NONE;

        /// <summary>
        /// Construtor da tela
        /// </summary>
        public ContingenciaUI(bool showVisualizar, bool validatePermissao = false, Entity.Keys.TIPO tipo = Entity.Keys.TIPO.NONE)
        {
            // Runs before InitializeComponent, so these user and permission checks happen before
            // any control exists.
            App.valCurrentUserActive(tipo, Entity.Login.get.TipoSerial);
            if (validatePermissao) CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarNotasContingencia);

            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Entity.Login.get.User.getTheme());
            InitializeComponent();

            intSequencia = 0;
            gridControl.ShowLoadingPanel = false;
            tipoTela = tipo;
            // Must follow the tipoTela assignment, because the layout branch reads that field.
            configureByTipoTela();
            cbShortcutData.fillShortcutData();
            grpVisualizar.IsVisible = showVisualizar;
        }

        public void Dispose()
        {
        }

        #endregion

        #region [ EVENTOS ]

        private void biBuscaAtual_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callBuscar(true);
        private void biBuscaGeral_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callBuscar(false);
        private void biEnviarSel_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callSendNFe();
        private void biEnviarTodas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callSendAllNFCe();
        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => Close();
        private void biVisualizar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callEdit();
        private void btnItensDown_Click(object sender, RoutedEventArgs e) => tableView1.scrollDown(7);
        private void btnItensUp_Click(object sender, RoutedEventArgs e) => tableView1.scrollUp(7);
        private void btnVisualizar_Click(object sender, RoutedEventArgs e) => callEdit();
        private void cbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) => cbShortcutData.setDataEdits(txtSearch_DataIN, txtSearch_DataFN);

        /// <summary>
        /// Handles the AsyncOperationCompleted event of the gridControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;

            // An empty result shows the "not found" message; when rows appear, only that exact
            // message is cleared, so other statuses such as "Processo concluído." survive a
            // reload.
            if (gridControl.VisibleRowCount.isZero()) bStatus.Content = "Nenhum registro encontrado";
            else if (bStatus.Content != null && bStatus.Content.Equals("Nenhum registro encontrado")) bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Handles the AsyncOperationStarted event of the gridControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) => gridControl.ShowLoadingPanel = true;
        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) => callSendNFe();
        /// <summary>
        /// Both dialogs expect selObject to have been prepared and saved by setNfce first; the bulk
        /// variant differs only by the extra true argument.
        /// </summary>
        private void sendNfce() => new SaidaUI_EnviarNFe(selObject, true).ShowDialog();
        private void sendAllNfce() => new SaidaUI_EnviarNFe(selObject, true, true).ShowDialog();

        /// <summary>
        /// Define a NFC-e como '65'
        /// </summary>
        private void setNfce()
        {
            selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;
            selObject.Dados_NFe.Tipo_Emissao = 9;
            // The key is generated after the model and emission type are set on the movement.
            selObject.Dados_NFe.Chave_Acesso = selObject.genChave_AcessoNF();

            // The movement is saved here, before the send dialog opens.
            MovimentoBLL.saveNfeTransaction(selObject);
        }

        private void ThemedWindow_Loaded(object sender, RoutedEventArgs e) => callLastContingencias();

        private void txtSearch_Seq_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The on-screen numeric keypad opens only for the GOURMET screen type when the login's
            // touch mode is on.
            if (tipoTela.Equals(Entity.Keys.TIPO.GOURMET) && Entity.Login.get.Gourmet.ModoTouch)
                callTecladoNumerico(txtSearch_Seq);
        }

        #endregion

        #region [ CALLS ]

        /// <summary>
        /// Atualiza os itens do Grid
        /// </summary>
        public void updateGrid()
        {
            bStatus.Content = string.Empty;
            // Detaching the old source first makes the grid drop its loaded pages before the new
            // one is attached.
            gridControl.ItemsSource = null;

            var source = new DevExpress.Xpf.Data.InfiniteSource
            {
                ElementType = typeof(Movimento)
            };
            // Each call builds a new source and adds another Unloaded handler, so every source
            // created by this window is disposed when it unloads.
            this.Unloaded += (o, e) => source.Dispose();
            source.FetchRows += delegate (object o, DevExpress.Xpf.Data.FetchRowsEventArgs e)
            {
                // FetchRows reads dtmData, intSequencia and caixa_mov when a page is requested, so
                // those fields must be set before updateGrid is called.
                var rt = FetchRows(e);
                e.Result = rt.Rows;
                e.HasMoreRows = rt.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        private void callBuscar(bool searchInCaixaMov)
        {
            dtmData.StartDate = txtSearch_DataIN.getDateTimeValue();
            dtmData.EndDate = txtSearch_DataFN.getDateTimeValue();
            intSequencia = txtSearch_Seq.Text.toInt();

            // true filters by the current user's open cash movement; false clears the filter with
            // an empty instance.
            if (searchInCaixaMov) caixa_mov = Financeiro_Caixa_MovBLL.getCaixaAbertoByUsuario(Login.get.User.Ide);
            else caixa_mov = new Financeiro_Caixa_Mov();

            updateGrid();
        }

        private void callEdit()
        {
            try
            {
                // The Ide column of the selected row is loaded and opened in SaidaUI; any failure,
                // including no valid selection, is shown in the status bar.
                new SaidaUI(MovimentoBLL.get(gridControl.getIdeFromSelectedItemAndValidateRow("Ide")), tipoTela).ShowDialog();
            }
            catch (System.Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void callLastContingencias()
        {
            // The first load takes its dates from the date edits; sequence and cash movement keep
            // their initial values of 0 and an empty instance.
            dtmData = new DateRange(txtSearch_DataIN.toDateTime(), txtSearch_DataFN.toDateTime());
            updateGrid();
        }

        private void callSendAllNFCe()
        {
            bStatus.Content = "Aguarde enviando...";
            // DoEvents lets the status text paint before the blocking sends start.
            App.DoEvents();

            try
            {
                // A single fetch from offset 0 with at most 1000 rows, so one bulk run covers at
                // most the first 1000 matches of the current filters.
                var movs = MovimentoBLL.listByContingencia(Login.get.Filial.Codigo, dtmData, intSequencia, "S", caixa_mov, 0, 1000);

                foreach (var mov in movs)
                {
                    bStatus.Content = $"Enviando nota {mov.Dados_NFe.Numero_Nota}...";

                    // Reloaded by Ide so setNfce works on the full stored movement rather than the
                    // list row.
                    selObject = MovimentoBLL.get(mov.Ide);
                    setNfce();
                    sendAllNfce();

                    bStatus.Content = "Aguarde enviando...";
                }

                // If an exception stops the loop, notes already sent stay sent and the grid is not
                // rebuilt.
                updateGrid();
                bStatus.Content = "Processo concluído.";
                gridControl.ShowLoadingPanel = false;
            }
            catch (System.Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void callSendNFe()
        {
            try
            {
                bStatus.Content = "Aguarde enviando...";
                App.DoEvents();

                var ide = gridControl.getIdeFromSelectedItemAndValidateRow("Ide");
                // Remembers the row above the first selected handle, so the view can scroll back
                // there after the reload; for example, handle 5 scrolls to 4, and an invalid
                // handle skips the scroll.
                var tvRow = gridControl.GetSelectedRowHandles().GetValue(0).toInt() - 1;
                selObject = MovimentoBLL.get(ide);

                setNfce();
                sendNfce();
                updateGrid();

                if (gridControl.IsValidRowHandle(tvRow)) gridControl.scrollToRowHandle(tvRow);

                bStatus.Content = "Processo concluído.";
                gridControl.ShowLoadingPanel = false;
            }
            catch (System.Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void callTecladoNumerico(TextEdit txt)
        {
            var tld = new Teclado_Numerico("f0");
            tld.Owner = this;
            tld.ShowDialog();
            
            // The keypad value is copied only when the dialog closed with a true result;
            // cancelling leaves the field unchanged.
            if (tld.DialogResult.HasValue && tld.DialogResult.Value) txt.EditValue = tld.Valor;
        }

        private void configureByTipoTela()
        {
            if (tipoTela.Equals(Entity.Keys.TIPO.GOURMET))
            {
                // The GOURMET screen gets a compact date row and shows the scroll buttons group;
                // other types keep the XAML layout.
                lgDataSearch.Height = 35;
                txtSearch_DataIN.Width = txtSearch_DataFN.Width = 105;
                rbnControl.Margin = new Thickness(5, 0, 0, 0);
                grpScrollMesa.Visibility = Visibility.Visible;
            }
        }

        #region [ TECLAS ]

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape is marked handled before closing so the key does not reach other handlers.
            if (e.Key.Equals(Key.F2)) callSendAllNFCe();
            else if (e.Key.Equals(Key.F3)) callSendNFe();
            else if (e.Key.Equals(Key.F4)) callBuscar(true);
            else if (e.Key.Equals(Key.F6)) callBuscar(false);
            else if (e.Key.Equals(Key.Escape)) { e.Handled = true; this.Close(); }
        }

        #endregion

        #region [ DATA ]

        /// <summary>
        /// non-UI method that fetches data for the list
        /// </summary>
        /// <param name="e">The <see cref="DevExpress.Xpf.Data.FetchRowsEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
        private DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            // Pages start at e.Skip, hold the user's Linhas setting as page size and follow the
            // grid's current sort.
            var llt = MovimentoBLL.listByContingencia(Login.get.Filial.Codigo, dtmData, intSequencia, "S", caixa_mov, e.Skip, Login.get.User.Linhas, BLL.GridConfig.GridMovimentoConfigBLL.customOrderBy(e));

            // add to the fetched issues history
            foreach (var issue in llt)
            {
                // Removing by Ide before adding keeps one entry per Ide holding the most recently
                // fetched version, whatever equality Movimento itself defines.
                issuesHistory.RemoveWhere(i => i.Ide.Equals(issue.Ide));
                issuesHistory.Add(issue);
            }

            object[] items = llt.ToArray();
            // More rows are reported only when the page came back full. With Linhas = 50, a page
            // of 50 rows triggers another fetch, while 30 rows ends paging.
            DevExpress.Xpf.Data.FetchRowsResult result = new DevExpress.Xpf.Data.FetchRowsResult(items, llt.Count == Login.get.User.Linhas, null);
            return result;
        }

        #endregion

        #endregion
    }

    #endregion
}
