/*
 * Drives a ribbon window for creating, editing, searching and concluding a Romaneio and for
 * linking it to a Movimento. The window runs in one of two modes. EDICAO shows the edit tab for
 * the romaneio held in obj. LOCALIZAR shows a grid filled page by page from RomaneioBLL.list
 * through an InfiniteSource. Most actions reassign obj, then call fillModoTela to set the mode and
 * ribbon visibility, and fillForm to copy obj into the controls. Search filters live in static
 * fields, so the static FetchRows callback can read them and every open instance shares them.
 * Function keys F2 to F12 trigger the same actions as the ribbon buttons.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Data;
using MibeVio.Outros.GourmetUIs.VeiculoUIs;
using Entity;
using Entity.Configs;
using System;
using System.Windows;
using System.Windows.Input;
using Util;
using Util.Exceptions;
using Util.Extensions;
using BLL;
using BLL.Configs;
using System.Linq;

namespace MibeVio.Comercial.TransporteUIs.RomaneioUIs
{
    public partial class RomaneioUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// The romaneio currently shown or edited. It starts as a new Romaneio rather than null,
        /// and every later path replaces it with a loaded or new instance.
        /// </summary>
        private Romaneio obj = new Romaneio();
        /// <summary>
        /// Set only when a caller passes a movimento. Otherwise it stays a new Movimento, so code
        /// checks its Ide with isNotEmpty instead of testing for null. A non-empty Ide enables the
        /// localizar, associate and remove actions.
        /// </summary>
        private Movimento movimento = new Movimento();
        /// <summary>
        /// Static filters read by the static FetchRows. They must be set, by updateForSearch or the
        /// constructor, before updateLinq binds the grid.
        /// </summary>
        private static DateTime dataIn;
        private static DateTime dataFn;
        private static int situacao;
        public enum MODO_TELA_ROMANEIO { LOCALIZAR, EDICAO }
        /// <summary>
        /// Only fillModoTela changes this after construction.
        /// </summary>
        private MODO_TELA_ROMANEIO modoTela = MODO_TELA_ROMANEIO.EDICAO;
        /// <summary>
        /// Replaced in the constructor by the saved configuration. ExibirPrecoReport is persisted
        /// again on every toggle of biConfigExibirPreco.
        /// </summary>
        Entity.Configs.RomaneioConfig configTela = new Entity.Configs.RomaneioConfig();

        /// <summary>
        /// The three ifs are independent, not else-if. With no arguments, it opens an empty edit
        /// form. With only a romaneio, it edits that one. With a movimento, obj comes from
        /// movimento.Romaneio, so a romaneio passed alongside it is overwritten. In every case
        /// fillForm runs last.
        /// </summary>
        public RomaneioUI(Romaneio romaneio = null, Movimento movimento = null)
        {
            InitializeComponent();

            // The user and permission checks run before any configuration or data is loaded.
            App.valCurrentUserActive(Keys.TIPO_SERIAL.RODOANDO);
            CommonBLL.valPermissao(Tela.Romaneio, Tipo.UI);

            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);

            configTela = RomaneioConfigBLL.get();
            biConfigExibirPreco.EditValue = configTela.ExibirPrecoReport;

            txtSearch_DataIN.EditValue = txtSearch_DataFN.EditValue = DateTime.Now.Date;

            if (romaneio == null && movimento == null)
            {
                CommonBLL.verifBlockedByModoBridge();

                fillModoTela(MODO_TELA_ROMANEIO.EDICAO);
            }
            if (romaneio != null)
            {
                // The bridge-mode block check is skipped when the window is opened from a
                // movimento.
                if (movimento == null)
                    CommonBLL.verifBlockedByModoBridge();

                obj = romaneio;
                fillModoTela(MODO_TELA_ROMANEIO.EDICAO);
            }
            if (movimento != null)
            {
                this.movimento = movimento;
                obj = movimento.Romaneio;

                // A movimento that already has a romaneio opens it for editing. Otherwise the
                // window starts in search mode so the user can pick one to associate.
                if (obj.Ide.isNotEmpty())
                    fillModoTela(MODO_TELA_ROMANEIO.EDICAO);
                else
                {
                    // Lists every situation from the default date up to today, so the first fetch
                    // shows all romaneios rather than only today's.
                    dataIn = Tool.getDefaultDateTime();
                    dataFn = DateTime.Now.Date;
                    situacao = (int)Romaneio.SITUACAO.TODOS;
                    updateLinq();
                    fillModoTela(MODO_TELA_ROMANEIO.LOCALIZAR);
                    gridControl.selectFirstItem();
                }
            }

            fillForm();

            // A class handler reaches every TextEdit in the application, not only this window.
            // SelectAll goes through the Dispatcher so it runs after the current focus event has
            // finished.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var c = (DevExpress.Xpf.Editors.TextEdit)s;
                c.Dispatcher.BeginInvoke(new SimpleDelegate(c.SelectAll));
            }));
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            // Escape closes the window unless it has no window chrome.
            if (e.Key == Key.Escape && WindowStyle != WindowStyle.None) this.Close();
        }

        private void DXRibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handled in the preview phase, so F5 clears the form before the focused control sees
            // the key.
            if (e.Key == Key.F5) clearForm();
        }

        /// <summary>
        /// Any exception thrown by the mapped actions ends up as text in the status bar.
        /// </summary>
        private void DXRibbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.F2) saveForm();
                else if (e.Key == Key.F3) callLocalizar();
                else if (e.Key == Key.F4) callImprimir();
                else if (e.Key == Key.F5) clearForm();
                else if (e.Key == Key.F6) associarMovimento();
                else if (e.Key == Key.F7) callAbrir();
                else if (e.Key == Key.F8) callConcluirRomaneio();
                else if (e.Key == Key.F9) removerMovimento();
                else if (e.Key == Key.F11) callSearchBasico();
                else if (e.Key == Key.F12) callSearchCompleto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Everything mode-specific is hidden first, then the chosen mode re-enables its own items.
        /// For example, in EDICAO with a movimento Ide but an empty obj Ide, Localizar is shown,
        /// while associate and remove stay hidden because both Ides are required. In LOCALIZAR,
        /// associate and remove stay visible whenever a movimento is present, so a grid row can be
        /// linked.
        /// </summary>
        private void fillModoTela(MODO_TELA_ROMANEIO modotela)
        {
            modoTela = modotela;

            tabNovo.Visibility = lycRomaneioSearch.Visibility = Visibility.Collapsed;
            biLocalizar.IsVisible = biAbrir.IsVisible = false;
            biAssociarMovimento.IsVisible = biRemoverAssociarMovimento.IsVisible = grpNovoMovimento.IsVisible = movimento.Ide.isNotEmpty();
            biSalvarRomaneio.IsVisible = false;

            if (modoTela.Equals(MODO_TELA_ROMANEIO.EDICAO))
            {
                tabNovo.Visibility = Visibility.Visible;
                biLocalizar.IsVisible = movimento.Ide.isNotEmpty();
                grpNovoMovimento.IsVisible = obj.Ide.isNotEmpty();
                biAssociarMovimento.IsVisible = biRemoverAssociarMovimento.IsVisible = grpNovoMovimento.IsVisible = movimento.Ide.isNotEmpty() && obj.Ide.isNotEmpty();
                biSalvarRomaneio.IsVisible = true;
            }
            else if (modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR))
            {
                lycRomaneioSearch.Visibility = Visibility.Visible;
                biAbrir.IsVisible = true;
            }
        }

        private enum MODO_PESQUISA { BASICO, COMPLETO }

        private void callSearchBasico()
        {
            // Acts only in LOCALIZAR, where the search controls are visible.
            if (modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR)) updateForSearch();
        }

        private void callSearchCompleto()
        {
            if (modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR)) updateForSearch();
        }

        /// <summary>
        /// The vehicle is filled first because fillVeiculo also recomputes the capacity fields from
        /// obj and movimento.
        /// </summary>
        private void fillForm()
        {
            fillVeiculo();

            txtTotalMovimentoPesoBruto.EditValue = obj.TotalMovimento__PesoBruto;
            lblTotal_Final.Label = obj.TotalMovimento__TotalFinal.ToString("n");

            txtIde.EditValue = obj.Ide;

            lblNumero.Label = obj.Numero.ToString();

            txtDescricao.EditValue = obj.Descricao;
            cbSituacao.selectIndexFromIntValue(obj.Situacao);

            // A romaneio with no date yet shows today, and saveForm later parses this label back
            // into obj.Data.
            lblData.Label = (!obj.Data.isDefaultDate()) ?
                             obj.Data.Date.ToShortDateString() :
                             DateTime.Now.Date.ToShortDateString();

            // The grids are bound to obj's own collections, so they follow a new obj only when
            // fillForm runs again.
            gridProdutos.ItemsSource = obj.MovimentoRelacionado;
            gridClientes.ItemsSource = obj.ClienteRelacionado;
        }

        private void fillUsoFields()
        {
            // Both values come from Romaneio methods that take the current movimento into account.
            // The combined-capacity row is shown only when a movimento is present.
            txtCapacidadeCombinada.EditValue = obj.getCapacidadeCalculada(movimento);
            txtCapacidadeRestante.EditValue = obj.getCapacidadeRestante(movimento);

            lliCapacidadeCombinada.Visibility = Visibility.Collapsed;
            if (movimento.Ide.isNotEmpty())
                lliCapacidadeCombinada.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Does nothing unless a movimento was passed in. The romaneio shown in the form is not
        /// touched.
        /// </summary>
        private void removerMovimento()
        {
            try
            {
                if (movimento.Ide.isNotEmpty())
                {
                    bStatus.Content = string.Empty;

                    RomaneioBLL.removerAssociarMovimento(movimento);

                    bStatus.Content = "Associação do romaneio foi removida do movimento.";
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BiRemoverMovimento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            removerMovimento();
        }

        /// <summary>
        /// Throws unless exactly one grid row is selected. It then reloads that row's romaneio by
        /// its Ide column with RomaneioBLL.get, not getFull.
        /// </summary>
        private Romaneio localizarLinhaSelecionadaRomaneio()
        {
            validSelectedRow();

            var ide = gridControl.getStringValueFromSelectedItem("Ide").toGuid();

            var romaneio = RomaneioBLL.get(ide);

            return romaneio;
        }

        /// <summary>
        /// Links the movimento to the selected grid row in LOCALIZAR, or to obj in EDICAO. The
        /// window closes only after a successful association. A failure leaves it open with the
        /// full exception message.
        /// </summary>
        private void associarMovimento()
        {
            try
            {
                if (movimento.Ide.isNotEmpty())
                {
                    bStatus.Content = string.Empty;

                    if (modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR)) RomaneioBLL.associarMovimento(localizarLinhaSelecionadaRomaneio(), movimento);
                    else if (modoTela.Equals(MODO_TELA_ROMANEIO.EDICAO)) RomaneioBLL.associarMovimento(obj, movimento);
                    else throw new ExceptionFP("Não conseguimos identificar o modo da tela de Romaneio.");

                    this.Close();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BiAssociarMovimento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            associarMovimento();
        }

        private void BiNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Prepares a new romaneio in edit mode. The fresh Guid goes only into txtIde, not into
        /// obj.Ide. saveForm later uses the text box value to look the record up.
        /// </summary>
        private void clearForm()
        {
            try
            {
                bStatus.Content = string.Empty;
                CommonBLL.verifBlockedByModoBridge();

                obj = new Romaneio();

                fillModoTela(MODO_TELA_ROMANEIO.EDICAO);

                fillForm();

                txtIde.EditValue = Guid.NewGuid();
                lblData.Label = DateTime.Now.Date.ToShortDateString();
                txtVeiculo.Focus();
                txtVeiculo.SelectAll();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Loads the selected row in full, switches to EDICAO and refills the form. It is ignored
        /// outside LOCALIZAR.
        /// </summary>
        private void callAbrir()
        {
            try
            {
                if (modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR))
                {
                    bStatus.Content = string.Empty;
                    validSelectedRow();

                    var selecionadoIde = gridControl.getStringValueFromSelectedItem("Ide").toGuid();

                    obj = RomaneioBLL.getFull(selecionadoIde);

                    fillModoTela(MODO_TELA_ROMANEIO.EDICAO);

                    fillForm();

                    txtVeiculo.focusAndSelectAll();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiAbrir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callAbrir();
        }

        /// <summary>
        /// Search mode is reachable only when the window was opened for a movimento.
        /// </summary>
        private void callLocalizar()
        {
            if (movimento.Ide.isNotEmpty())
            {
                fillModoTela(MODO_TELA_ROMANEIO.LOCALIZAR);
                txtSearch_DataIN.focusAndSelectAll();
            }
        }

        private void BiLocalizar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callLocalizar();
        }

        /// <summary>
        /// Opens a non-modal print window for obj. It is ignored while obj has no Ide.
        /// </summary>
        private void callImprimir()
        {
            try
            {
                if (obj.Ide.isNotEmpty())
                {
                    bStatus.Content = string.Empty;

                    var r = new RomaneioUIPrintResult(obj);
                    r.Show();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiImprimir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callImprimir();
        }

        private void BiFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rebuilds obj from storage by the Ide in txtIde, then overlays the edited header fields.
        /// The vehicle is kept aside first because the reload replaces obj. The branch comes from
        /// the logged-in user's filial, and the date is parsed back from lblData's short-date text.
        /// </summary>
        private void saveForm()
        {
            try
            {
                bStatus.Content = string.Empty;

                CommonBLL.verifBlockedByModoBridge();

                var veiculoSave = obj.Veiculo;
                obj = RomaneioBLL.getFull(txtIde.DisplayText.toGuid());
                obj.Veiculo = veiculoSave;
                obj.Filial__Codigo = Login.get.Filial.Codigo;
                obj.Descricao = txtDescricao.DisplayText;
                obj.Situacao = cbSituacao.getIntValue();
                obj.Data = lblData.Label.ToString().toDateTime();

                RomaneioBLL.saveTransaction(obj);

                bStatus.Content = "Salvo com sucesso.";
                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiSalvarRomaneio_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm();
        }

        /// <summary>
        /// Down arrow opens the vehicle search. ExceptionFP messages go to the status bar, and
        /// other exceptions to a message box.
        /// </summary>
        private void txtVeiculo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                if (e.Key == Key.Down) callSearchVeiculo();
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

        /// <summary>
        /// The dialog's SelObject is assigned whatever the dialog returned. The catch rethrows, so
        /// callers decide how errors are shown.
        /// </summary>
        private void callSearchVeiculo()
        {
            try
            {
                using (VeiculoUI_Search search = new VeiculoUI_Search(txtVeiculo.Text))
                {
                    var result = search.ShowDialog();
                    obj.Veiculo = search.SelObject;
                    fillVeiculo();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Numeric text loads that vehicle, so "12" fetches vehicle 12. Empty or non-numeric text,
        /// such as "abc", resets it to a new Veiculo, which fillVeiculo shows as blank fields.
        /// </summary>
        private void txtVeiculo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtVeiculo.Text))
                {
                    int id;
                    if (int.TryParse(txtVeiculo.Text, out id)) obj.Veiculo = VeiculoBLL.get(id);
                    else obj.Veiculo = new Veiculo();
                }
                else obj.Veiculo = new Veiculo();

                fillVeiculo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A vehicle with Codigo 0 blanks the code and both capacity fields. The m³ row is hidden
        /// when that capacity is zero. fillUsoFields runs at the end, so capacities are recomputed
        /// after every vehicle change.
        /// </summary>
        private void fillVeiculo()
        {
            txtVeiculo.EditValue = obj.Veiculo.Codigo.ToString();
            lblVeiculo__Nome.Label = obj.Veiculo.getNome;
            txtKg.EditValue = obj.Veiculo.CapacidadeKG;
            txtM3.EditValue = obj.Veiculo.CapacidadeM3;

            if (obj.Veiculo.Codigo.Equals(0)) txtVeiculo.EditValue = txtKg.EditValue = txtM3.EditValue = string.Empty;

            if (obj.Veiculo.CapacidadeM3.Equals(decimal.Zero)) llcCapacidadeM3.Visibility = Visibility.Collapsed;
            else llcCapacidadeM3.Visibility = Visibility.Visible;

            fillUsoFields();
        }

        private void searchVeiculo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                callSearchVeiculo();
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

        /// <summary>
        /// Opens the vehicle editor modally and adopts whatever vehicle it holds when it closes.
        /// </summary>
        private void newVeiculo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                using (VeiculoUI w = new VeiculoUI())
                {
                    w.ShowDialog();
                    obj.Veiculo = w.obj;
                    fillVeiculo();
                }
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

        /// <summary>
        /// Copies the search controls into the static filters and passes the dates to
        /// RomaneioBLL.isValidForSearch before rebinding the grid. This method has no catch, so its
        /// callers see any exception.
        /// </summary>
        public void updateForSearch()
        {
            dataIn = txtSearch_DataIN.DisplayText.toDateTime();
            dataFn = txtSearch_DataFN.DisplayText.toDateTime();
            situacao = cbSearchSituacao.getIntValue();

            RomaneioBLL.isValidForSearch(dataIn, dataFn);

            updateLinq();
            gridControl.selectFirstItem();
        }

        /// <summary>
        /// Each call binds a new InfiniteSource and adds another Unloaded handler that disposes it.
        /// Rows are requested lazily through FetchRows as the grid scrolls.
        /// </summary>
        public void updateLinq()
        {
            try
            {
                bStatus.Content = string.Empty;
                InfiniteSource source = new InfiniteSource
                {
                    ElementType = typeof(Romaneio),
                };
                this.Unloaded += (o, e) => { source.Dispose(); };
                source.FetchRows += (o, e) =>
                {
                    FetchRowsResult result = FetchRows(e);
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

        /// <summary>
        /// The page size is the user's Linhas setting. A full page means more rows may follow. With
        /// Linhas 50, a fetch of 50 rows asks for another page, and a fetch of 37 ends the list. If
        /// exactly 50 rows remained, the next fetch returns 0 and stops.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var rows = RomaneioBLL.list(dataIn, dataFn, situacao, e.getOrderBy(""), e.Skip, Login.get.User.Linhas);
            var a = rows.ToArray();
            return new FetchRowsResult(a, rows.Count.Equals(Login.get.User.Linhas), null);
        }

        private void validSelectedRow()
        {
            // Exactly one selected row is required. Both zero and several rows throw.
            if (!tableView1.Grid.GetSelectedRowHandles().Length.Equals(1)) throw new Exception("Selecione um registro.");
        }

        /// <summary>
        /// Double-clicking a row associates it with the movimento, the same as F6.
        /// </summary>
        private void TableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            associarMovimento();
        }

        /// <summary>
        /// In LOCALIZAR, the selected row is concluded and the search is rerun to refresh the grid,
        /// even when obj is empty. In EDICAO, obj must have an Ide, and the form is refilled
        /// afterwards.
        /// </summary>
        private void callConcluirRomaneio()
        {
            try
            {
                if (obj.Ide.isNotEmpty() || modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR))
                {
                    bStatus.Content = string.Empty;

                    if (modoTela.Equals(MODO_TELA_ROMANEIO.LOCALIZAR))
                    {
                        RomaneioBLL.concluirMovimento(localizarLinhaSelecionadaRomaneio());
                        updateForSearch();
                    }
                    else if (modoTela.Equals(MODO_TELA_ROMANEIO.EDICAO))
                    {
                        RomaneioBLL.concluirMovimento(obj);
                        fillForm();
                    }
                    else throw new ExceptionFP("Não conseguimos identificar o modo da tela de Romaneio.");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BiConcluirRomaneio_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callConcluirRomaneio();
        }

        private void BiConfigExibirPreco_EditValueChanged(object sender, RoutedEventArgs e)
        {
            // The new value is saved immediately on every change.
            configTela.ExibirPrecoReport = biConfigExibirPreco.EditValue.ToString().toBool();
            RomaneioConfigBLL.save(configTela);
        }

        private void BiBasico_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callSearchBasico();
        }

        private void BiCompleto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callSearchCompleto();
        }

        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) updateForSearch();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateForSearch();
        }

        /// <summary>
        /// Lets TextEdit.SelectAll be queued through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
