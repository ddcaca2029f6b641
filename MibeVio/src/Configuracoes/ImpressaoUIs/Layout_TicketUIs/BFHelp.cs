/*
 * Holds several DevExpress WPF screens for print layouts and product label reports, and each one
 * calls BLL classes for its data. LayoutImpressaoUISearch lists ticket layouts of one ticket type
 * in a grid and hands the chosen layout back through selObj and DialogResult. LayoutImpressaoView
 * pages layouts through an InfiniteSource; its FetchRows callback asks the BLL for one page at a
 * time, using the name filter and the grid's current sort. PreviewImpressao reads a sequence
 * number and starts a ticket print preview. EtiquetaReportProdutoUI edits a label record that
 * stores a serialized XtraReport, and it refreshes its parent view's grid when closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using MibeVio;
using System.Windows.Threading;
using DevExpress.Xpf.WindowsUI;
using System.ComponentModel;
using System.Windows.Interop;
using DevExpress.Xpf.Grid;
using System.Collections.Generic;
using System.Data;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Printing;
using Entity;
using Util.Extensions;
using MibeVio.Configuracoes.ImpressaoUIs.LayoutImpressaoUIs;

namespace MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs
{
    public partial class LayoutImpressaoUISearch : DXWindow, System.IDisposable {
        
        /// <summary>
        /// Ticket type passed to listTicket on every search; the constructor default is NA.
        /// </summary>
        private Entity.LayoutImpressao.TIPO_IMPRESSAO_TICKET tipoBusca;
        
        /// <summary>
        /// Starts as an empty LayoutImpressao, so a caller that reads it after a cancelled dialog
        /// gets a non-null object; it is replaced only when a row is confirmed.
        /// </summary>
        public Entity.LayoutImpressao selObj {get; private set;}

        public LayoutImpressaoUISearch(Entity.LayoutImpressao.TIPO_IMPRESSAO_TICKET tipoBusca = Entity.LayoutImpressao.TIPO_IMPRESSAO_TICKET.NA) {
            this.InitializeComponent();

            selObj = new Entity.LayoutImpressao();
            this.tipoBusca = tipoBusca;

            // tipoBusca must already be assigned here, because the query reads the field and not
            // the parameter.
            callBuscar();

            Entity.Extensions.selectFirstItem(this.gridControl);
        }
        
        /// <summary>
        /// Closing here leaves DialogResult unset, so a ShowDialog caller sees false and selObj
        /// stays the empty object.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Escape))
                this.Close();
        }

        public void Dispose() {

        }

        private void callBuscar() {
            // Replaces the whole ItemsSource in one unpaged load, unlike the InfiniteSource used
            // by LayoutImpressaoView.
            this.gridControl.ItemsSource = BLL.LayoutImpressaoBLL.listTicket(tipoBusca);
        }
        
        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            callBuscar();
        }

        /// <summary>
        /// Exactly one selected row is required; zero or several rows throw ExceptionFP, whose text
        /// goes to the status bar. Other errors, such as an Ide that won't parse as a Guid, go to a
        /// message box. In both cases the dialog stays open.
        /// </summary>
        private void selectedRowDataGrid() {
            try {
                if (this.tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new Util.Exceptions.ExceptionFP("Selecione um registro");

                // The first selected row handle is turned into an int, and that row's Ide display
                // text is read; it must be in Guid text format for the parse below.
                string strIdeProduto = this.gridControl.GetCellDisplayText(int.Parse(this.tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), this.tableView1.Grid.Columns["Ide"]).ToString();

                // Reloads the full record from the BLL by its Guid instead of using the grid row
                // object.
                this.selObj = BLL.LayoutImpressaoBLL.get(Guid.Parse(strIdeProduto));

                // Set only after selObj is loaded, so a true result always comes with the fetched
                // layout.
                this.DialogResult = true;
                this.Close();
            } catch (Util.Exceptions.ExceptionFP f) {
                bStatus.Content = f.getExceptionMessage();
            } catch (Exception x) {
                MessageBox.Show(x.getExceptionMessage());
            }
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            selectedRowDataGrid();
        }

        /// <summary>
        /// PreviewKeyDown tunnels, so Return is seen here before the grid itself handles the key.
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return)
                selectedRowDataGrid();
        }
        
        private void btnFechar_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void btnSelecoinar_Click(object sender, RoutedEventArgs e) {
            selectedRowDataGrid();
        }

    }

    public partial class LayoutImpressaoView : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Main window; used for its bResult status label and its documentFrame navigation.
        /// </summary>
        private Principal winPai;
        
        /// <summary>
        /// Snapshot of the search box taken in updateGrid and read by FetchRows on each page
        /// request, so editing the box without searching doesn't change later pages.
        /// </summary>
        private String strNome;

        public LayoutImpressaoView(Principal p) {

            App.valCurrentUserActive(Entity.Login.get.TipoSerial);

            this.InitializeComponent();

            winPai = p;
            this.strNome = String.Empty;
            // No ItemsSource is set here; the grid stays empty until updateGrid runs from a search
            // action.
            this.gridControl.ShowLoadingPanel = false;
        }
        
        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                // The editor opens modeless, and this view doesn't refresh its grid afterwards.
                LayoutImpressaoUI form = new LayoutImpressaoUI();
                form.Show();
            } catch (Exception x) {
                this.winPai.bResult.Content = x.getExceptionMessage();
            }
        }


        public void updateGrid() {
            try {
                // If the view permission check throws, the current ItemsSource is kept and the
                // message shows in the parent's status label.
                BLL.CommonBLL.valPermissaoNegativa(Entity.Tela.NaoPermiteVisualizarLayoutImpressao, BLL.Tipo.Visualizar);

                // Captured before the source is built, so every page of this source uses the same
                // filter.
                this.strNome = txtSearch_Nome.Text;



                //cria o objeto de customização da grid e informa o tipo para herança de campos
                DevExpress.Xpf.Data.InfiniteSource source = new DevExpress.Xpf.Data.InfiniteSource() { ElementType = typeof(Entity.LayoutImpressao) };
                //Define o evento que será disparado quando a grid estiver sendo descarregada
                this.Unloaded += (o, e) => {
                    source.Dispose();
                };

                //Define o método que será executado quando a grid solicitar os dados
                source.FetchRows += (o, e) => {
                    //chama o método para buscar os dados
                    DevExpress.Xpf.Data.FetchRowsResult result = FetchRows(e);
                    //Define os dados que a grid vai receber
                    e.Result = result.Rows;
                    //Define se ainda existe dados a serem buscados na consulta
                    e.HasMoreRows = result.HasMoreRows;
                };

                //define o ItemsSource da grid com o objeto de customização criado
                gridControl.ItemsSource = source;
            } catch (Exception x) {
                this.winPai.bResult.Content = x.getExceptionMessage();
            }
        }

        /// <summary>
        /// e.Skip is how many rows the grid already holds. HasMoreRows is true only when the page
        /// size equals the user's Linhas setting exactly: with Linhas 50, a page of 50 asks for
        /// another fetch, and a page of 37 ends paging.
        /// </summary>
        private DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e) {
            List<Entity.LayoutImpressao> lsObj = BLL.LayoutImpressaoBLL.listPagination(strNome, customOrderBy(e), e.Skip);

            return new DevExpress.Xpf.Data.FetchRowsResult(lsObj.ToArray(), lsObj.Count.Equals(Entity.Login.get.User.Linhas),null);
        }


        /// <summary>
        /// Turns the grid's sort columns into an ordering string, mapping each property through
        /// getCustomOrderByName. Example: Nome ascending, then Ide descending, gives "X ASC, Y
        /// DESC", with X and Y the mapped names. With no sort it returns an empty string.
        /// </summary>
        private static string customOrderBy(DevExpress.Xpf.Data.FetchRowsEventArgs e) {

            if (e.SortOrder.Length != 0) {
                String strRetorno = String.Empty;
                foreach (var item in e.SortOrder) {
                    string customOrderBy = BLL.LayoutImpressaoBLL.getCustomOrderByName(item.PropertyName);

                    // The comma goes in only once the string already has text, so the first entry
                    // has no leading separator.
                    string strFim = Util.Extensions.StringExtension.isEmpty(strRetorno) ? String.Empty : ", ";
                    strRetorno += item.Direction.Equals(ListSortDirection.Ascending) ? strFim + customOrderBy + " ASC" : strFim + customOrderBy + " DESC";
                }
                return strRetorno;
            } else
                return String.Empty;
        }
        
        /// <summary>
        /// Checks that a row is selected first, then reloads the record by its Ide Guid and opens
        /// it in a modeless editor.
        /// </summary>
        private void callEdit() {
            try {
                Entity.Extensions.validSelectedRow(gridControl);

                LayoutImpressaoUI form = new LayoutImpressaoUI(BLL.LayoutImpressaoBLL.get(Entity.Extensions.getGuidValueFromSelectedItem(gridControl, "Ide")));
                form.Show();
            } catch (Exception x) {
                this.winPai.bResult.Content = x.getExceptionMessage();
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            updateGrid();
        }
        
        private void biHome_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            // Replaces this view in the parent frame with a new Impressao_View.
            this.winPai.documentFrame.Navigate(new Impressao_View(this.winPai));
        }
        
        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            callEdit();
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            callEdit();
        }

        /// <summary>
        /// Checks run in this order: bridge-mode block, row selection, clearing the status text,
        /// delete permission, then confirmation. Any throw stops before the delete and shows its
        /// message in the parent's status label.
        /// </summary>
        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                BLL.CommonBLL.verifBlockedByModoBridge();

                Entity.Extensions.validSelectedRow(gridControl);

                this.winPai.bResult.Content = String.Empty;

                BLL.CommonBLL.valPermissao(Entity.Tela.Layout_Ticket, BLL.Tipo.Excluir);

                // The row's Nome is the message text and the question is the caption; only OK
                // deletes.
                if (WinUIMessageBox.Show(Window.GetWindow(this), Entity.Extensions.getStringValueFromSelectedItem(gridControl, "Nome"), "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None).Equals(MessageBoxResult.OK)) {
                    BLL.LayoutImpressaoBLL.del(Entity.Extensions.getGuidValueFromSelectedItem(gridControl, "Ide"));
                    // Rebuilds the paged source so the removed row goes away.
                    updateGrid();
                }
            } catch (Exception x) {
                this.winPai.bResult.Content = x.getExceptionMessage();
            }
        }

        /// <summary>
        /// Enter in the name box acts like the search button.
        /// </summary>
        private void txtSearch_Nome_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Return))
                updateGrid();
        }

    }
}

namespace MibeVio.Configuracoes.ImpressaoUIs.LayoutImpressaoUIs
{
    public partial class PreviewImpressao : ThemedWindow {
        
        private Entity.LayoutImpressao selLayoutImpressao;
        
        /// <summary>
        /// Public so the caller can read the chosen sequence after the dialog closes; it stays 0
        /// unless a positive seq is passed or Enter is pressed.
        /// </summary>
        public int sequencia;
        
        public PreviewImpressao(Entity.LayoutImpressao layoutImpressao, int seq) {
            this.InitializeComponent();

            selLayoutImpressao = layoutImpressao;

            // Zero or negative seq leaves both the field and the box as they are.
            if (Util.Extensions.IntExtension.isGreaterThanZero(seq)) {
                sequencia = seq;
                txtSequencia.EditValue = sequencia;
            }

            // Focuses the box and selects its text, so typing replaces the prefilled value.
            Entity.Extensions.focusAndSelectAll(txtSequencia);
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e) {
            // Enter reads the typed number, sets a true result, asks the BLL for the ticket
            // preview of this layout and sequence, then closes. Escape closes without a result.
            if (e.Key.Equals(Key.Return)) {
                sequencia = Entity.Extensions.getIntValue(this.txtSequencia);

                this.DialogResult = true;

                BLL.LayoutImpressaoBLL.callTicketPrintPreview(this.selLayoutImpressao, this.sequencia);

                this.Close();

            } else if (e.Key.Equals(Key.Escape))
                this.Close();
        }
    }
}

namespace MibeVio.Configuracoes.ImpressaoUIs.Etiqueta_ReportUIs.Produto
{
    public partial class EtiquetaReportProdutoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow {
        /// <summary>
        /// Optional parent whose grid is refreshed when this window closes.
        /// </summary>
        private EtiquetaReportProdutoView formPai;
        private Entity.EtiquetaReport selObject;
        /// <summary>
        /// In-memory report; null means none is loaded, and then saving leaves the record's stored
        /// Report bytes unchanged.
        /// </summary>
        private DevExpress.XtraReports.UI.XtraReport selReport = null;

        public EtiquetaReportProdutoUI(EtiquetaReportProdutoView pai) {
            initializeWindow(pai);

            // initializeWindow has already reset selObject through clearForm; this assigns another
            // empty record.
            selObject = new Entity.EtiquetaReport();
        }

        public EtiquetaReportProdutoUI(Entity.EtiquetaReport o, EtiquetaReportProdutoView pai) {
            initializeWindow(pai);

            selObject = o;

            // Runs after initializeWindow, because clearForm inside it would wipe the fields this
            // fills.
            fillForm(selObject);
        }

        /// <summary>
        /// Runs for both new and edit modes: it checks the Incluir permission and writes an access
        /// log before the form is used, and a throw here aborts construction.
        /// </summary>
        private void initializeWindow(EtiquetaReportProdutoView pai = null) {
            App.valCurrentUserActive();

            InitializeComponent();

            if (pai != null)
                this.formPai = pai;

            BLL.CommonBLL.valPermissao(Entity.Tela.Etiqueta_Report, BLL.Tipo.Incluir);

            BLL.LogBLL.save(BLL.Tipo.Incluir, Entity.Tela.Etiqueta_Report.logAcessou(), Entity.Tela.Etiqueta_Report);


            clearForm();
            // Event Binding ------------------------------------------
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
            TextBox.GotFocusEvent, new RoutedEventHandler((s, e) => {
                DevExpress.Xpf.Editors.TextEdit tb = (DevExpress.Xpf.Editors.TextEdit)s;

                tb.Dispatcher.BeginInvoke(new SimpleDelegate(tb.SelectAll));
            })
            );
        }
        private delegate void SimpleDelegate();

        private void clearForm() {
            this.bStatus.Content = string.Empty;

            // Drops the loaded record, so a save after clearing works on a fresh EtiquetaReport.
            this.selObject = new Entity.EtiquetaReport();
            this.txtNome.Text = string.Empty;
            this.txtNome.Focus();

            this.selReport = null;
            this.txtReport.Text = string.Empty;
        }
        private void fillForm(Entity.EtiquetaReport o) {
            try {
                this.txtNome.Text = o.Nome;

                // Deserializes the stored bytes into a new report. If that fails, selReport goes
                // back to null, so a later save keeps the original bytes.
                selReport = new DevExpress.XtraReports.UI.XtraReport();
                selReport.fromByteArray(o.Report);
               
                fillReport();
            } catch (Exception x) {
                this.selReport = null;
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        private void fillReport() {
            this.txtReport.Text = this.selReport != null ? this.selReport.Name : string.Empty;
        }

        private void saveForm(bool close) {
            try {
                this.bStatus.Content = "Aguarde, salvando...";

                this.selObject.Nome = this.txtNome.Text;
                // Tipo is always forced to Produto, whatever the record held.
                this.selObject.Tipo = Entity.EtiquetaReport.TIPO.Produto.toInt();

                if (this.selReport != null)
                    selObject.Report = this.selReport.toByteArray();

                // Failures land in the catch, which replaces the "saving" text with the error; the
                // window then stays open even when close is true.
                BLL.EtiquetaReportBLL.saveTransaction(this.selObject);

                this.bStatus.Content = "Gravado com sucesso!";
                if (close)
                    this.Close();
            } catch (Exception x) {
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        private void callEditReport(DevExpress.XtraReports.UI.XtraReport rep) {
            if (rep == null)
                throw new Util.Exceptions.ExceptionFP("Não foi possível editar o arquivo, selecione um modelo para edição");

            // Gives the designer ten sample products as data, so fields show values while editing.
            rep.DataSource = BLL.ProdutoBLL.produtosMocados(10);

            DevExpress.XtraReports.UI.ReportDesignTool reportDesignTool = new DevExpress.XtraReports.UI.ReportDesignTool(rep);
            reportDesignTool.ShowRibbonDesignerDialog(DevExpress.LookAndFeel.UserLookAndFeel.Default);

            // Designer changes are not copied back into selReport here; the user has to load the
            // saved file through the search button.
            this.bStatus.Content = "Não se esqueça de carregar o arquivo da etiqueta após criação ou edição";
        }


        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) {
            this.saveForm(false);
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) {
            this.saveForm(true);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e) {
            this.clearForm();
        }

        private void searchReport_Click(object sender, RoutedEventArgs e) {
            try {
                // An empty path, such as a cancelled file dialog, leaves the current report
                // untouched.
                string strReport = BLL.CommonBLL.searchFile("repx");
                if (strReport.isNotEmpty()) {
                    // The loaded report is only kept in memory; it reaches the record when
                    // saveForm serializes it.
                    selReport = DevExpress.XtraReports.UI.XtraReport.FromFile(strReport, true);
                    if (selReport == null)
                        throw new Util.Exceptions.ExceptionFP("Não foi possível carregar o arquivo");

                    fillReport();
                }
            } catch (Exception x) {
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        private void newReport_Click(object sender, RoutedEventArgs e) {
            try {
                // Opens the designer on the BLL's default report without storing it in selReport.
                callEditReport(BLL.EtiquetaReportBLL.callDefaultReport());

            } catch (Exception x) {
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        private void editReport_Click(object sender, RoutedEventArgs e) {
            try {
                callEditReport(this.selReport);

            } catch (Exception x) {
                this.bStatus.Content = x.getExceptionMessage();
            }
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e) {
            // F2 saves and closes, F3 saves and stays open, and F5 clears the form.
            if (e.Key.Equals(Key.F2))
                this.saveForm(true);
            else if (e.Key.Equals(Key.F3))
                this.saveForm(false);
            else if (e.Key.Equals(Key.F5))
                this.clearForm();
        }

        private void DXRibbonWindow_Closed(object sender, EventArgs e) {
            // Refreshes the parent grid on every close, whether or not anything was saved.
            if (this.formPai != null)
                this.formPai.updateGrid();
        }
    }
}
