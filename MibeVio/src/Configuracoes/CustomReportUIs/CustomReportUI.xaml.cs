using BLL;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using static System.Net.Mime.MediaTypeNames;
using Binding = System.Windows.Data.Binding;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace MibeVio.Configuracoes.CustomReportUIs
{
    /// <summary>
    /// Classe CustomReportUI.
    /// </summary>
    public partial class CustomReportUI
        : ThemedWindow
    {
        /// <summary>
        /// Instancia objeto da view pai
        /// </summary>
        private CustomReportView winPai;

        /// <summary>
        /// Instancia objeto que será manipulado
        /// </summary>
        private CustomReport selObject;

        /// <summary>
        /// Instancia objeto de report
        /// </summary>
        private XtraReport selReport = new XtraReport();

        /// <summary>
        /// Instancia os backup para restore
        /// </summary>
        private List<FilterCustomReport> listBackupFilters = new List<FilterCustomReport>();

        /// <summary>
        /// Inicializa uma nova instância da classe CustomReportUI para nova inserção.
        /// </summary>
        /// <param name="pai">Objeto da CustomReportView</param>
        public CustomReportUI(CustomReportView pai)
        {
            initializeWindow(pai);
            selObject = new CustomReport();
        }

        /// <summary>
        /// Inicializa uma nova instância da classe CustomReportUI para edição.
        /// </summary>
        /// <param name="o">Objeto CustomReport que será editado</param>
        /// <param name="pai">Objeto da CustomReportView</param>
        public CustomReportUI(CustomReport o, CustomReportView pai)
        {
            initializeWindow(pai);
            selObject = o;
            fillForm();
        }

        /// <summary>
        /// Inicializa o Window.
        /// </summary>
        /// <param name="pai">Objeto da CustomReportView</param>
        private void initializeWindow(CustomReportView pai)
        {
            // This runs before InitializeComponent. If it throws, the window is never built.
            CommonBLL.verifBlockedByModoBridge();

            InitializeComponent();

            winPai = pai;

            txtNome.focusAndSelectAll();
        }

        /// <summary>
        /// Preenche o form com os dados ja informados.
        /// </summary>
        private void fillForm()
        {
            try
            {
                txtNome.EditValue = selObject.Nome;
                txtComandoSql.EditValue = selObject.ComandoSql;
                // The stored report bytes are loaded into a fresh XtraReport, so fillReport shows
                // the name from this design; if they cannot be read, selReport is left null so
                // saving keeps the stored design.
                selReport = new XtraReport();
                selReport.fromByteArray(selObject.Report);
                fillReport();

                //favoritos
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, selObject.Ide));
            }
            catch (Exception ex) 
            { 
                selReport = null;
                setStatus(ex.getExceptionMessage()); 
            }
        }

        /// <summary>
        /// Verifica o form com os dados ja informados e salva.
        /// </summary>
        /// <returns>Boleano de resultado de gravação.</returns>
        private bool saveForm()
        {
            setStatus();
            try
            {
                selObject.Nome = txtNome.DisplayText;
                selObject.ComandoSql = txtComandoSql.DisplayText;
                // The null guard keeps the previously stored design when no report object is
                // present.
                if (selReport != null)
                    selObject.Report = selReport.toByteArray();
                CustomReportBLL.saveTransaction(selObject);
                setStatus("Gravado com sucesso!");
                return true;
            }
            catch (Exception ex) 
            { 
                setStatus(ex.getExceptionMessage());
                return false;
            }
        }

        /// <summary>
        /// Limpa form.
        /// </summary>
        private void clearForm()
        {
            setStatus();
            // Fresh objects are created so the next save or design edit does not carry over the
            // previous record or report.
            selObject = new CustomReport();
            selReport = new XtraReport();
            // The grid source is set to null so the designer cannot be opened against data from
            // the previous report.
            gridControl.ItemsSource = null;
            txtNome.EditValue =
            txtComandoSql.EditValue =
            txtReport.Text = string.Empty;

            txtNome.focusAndSelectAll();

            //favoritos
            fillFavorito(new FuncionarioRelatorioFavorito());
        }

        /// <summary>
        /// Seta objeto da statusbar
        /// </summary>
        /// <param name="status">Mensagem da statusbar</param>
        public void setStatus(string status = "")
        {
            bStatus.Content = status;
        }

        /// <summary>
        /// Realiza o evento de visualizar
        /// </summary>
        private void callVisualizar()
        {
            setStatus();
            try
            {
                List<FilterCustomReport> listFiltros = CustomReportBLL.listFilterByQuery(txtComandoSql.getStringValue());

                // Values from the last confirmed run are restored by filter name before the dialog
                // opens, so the user sees the previous entries.
                restoreFilter(listFiltros);

                // This short-circuits: the filter dialog opens only when the query declares
                // filters. ShowDialog returns a nullable bool, and closing the dialog without
                // confirming gives false, so nothing is loaded.
                if (listFiltros.isEmpty() || new CustomReportUIFilter(listFiltros) { Owner = this }.ShowDialog().Value)
                {
                    App.setSplashScreen("Carregando visualização, aguarde...", true);
                    // The backup is taken only after confirmation, so values typed into a
                    // cancelled dialog are not remembered.
                    backupFilter(listFiltros);

                    DataTable data = CustomReportBLL.listCustom(txtComandoSql.DisplayText, listFiltros);
                    // Columns are regenerated on every run because the SQL may have changed its
                    // column list since the last load.
                    gridControl.Columns.Clear();
                    foreach (DataColumn column in data.Columns)
                    {
                        GridColumn col = new GridColumn();

                        col.Header = column.ColumnName;
                        col.FieldName = column.ColumnName;

                        col.AllowBestFit = DefaultBoolean.False;

                        gridControl.Columns.Add(col);
                    }

                    gridControl.ItemsSource = data;
                }
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
            finally
            {
                // This runs in finally and also on paths where no splash was shown, such as no
                // confirmation or an error. ContextIdle priority delays hiding until the grid has
                // finished rendering.
                Dispatcher.BeginInvoke(
                    DispatcherPriority.ContextIdle,
                    new Action(() =>
                    {
                        App.hideSplashScreen();
                    }));
            }
        }

        /// <summary>
        /// Realiza o evento de busacar design do report existente
        /// </summary>
        private void callSearch()
        {
            try
            {

                string pathFile = CommonBLL.searchFile("repx");
                if (pathFile.isNotEmpty())
                {
                    // With the second argument true, the loaded design replaces selReport
                    // immediately. The null check turns an unreadable file into a status message.
                    selReport = XtraReport.FromFile(pathFile, true);
                    if (selReport == null)
                        throw new ExceptionFP("Não foi possível carregar o arquivo.");
                    fillReport();
                }
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Preenche o form com os dados ja informados.
        /// </summary>
        private void fillReport()
        {
            txtReport.Text = selReport.Name;
        }

        /// <summary>
        /// Realiza a valiação das informações antes de abrir o editor de report.
        /// </summary>
        private void validEditReport()
        {
            // The cast assumes ItemsSource holds a DataTable, as set by callVisualizar. A null
            // source or zero columns blocks the designer, since it would have no fields to bind.
            if (gridControl.ItemsSource == null || ((DataTable)gridControl.ItemsSource).Columns.Count.isZero())
                throw new ExceptionFP("Carregue dados para a grid antes de criar/editar o design do relatório.");
        }

        /// <summary>
        /// Manipula o evento editor de report.
        /// </summary>
        /// <param name="rep">Objeto de report da DevExpress</param>
        private void callEditReport(XtraReport rep)
        {
            try
            {
                validEditReport();

                // The report is bound to the grid's current data so that the designer offers the
                // same fields the query returned.
                rep.DataSource = gridControl.ItemsSource;
                ReportDesignTool reportDesignTool = new ReportDesignTool(rep);

                reportDesignTool.ShowRibbonDesignerDialog(UserLookAndFeel.Default);

                // Changes made in the designer are not copied back into selReport here. The design
                // has to be saved to a file and loaded again through the search button.
                setStatus("Não se esqueça de carregar o arquivo do relatório após criação ou edição.");
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Realizar o evento de exportar 
        /// </summary>
        private void callExport()
        {
            try
            {
                // The form is saved first so the exported file carries the values on screen. If
                // saving fails, the export is skipped and the save error stays in the status bar.
                if (saveForm() && CustomReportBLL.exportReport(selObject))
                    setStatus("Gerado com sucesso!");
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Realizar o evento de importar 
        /// </summary>
        private void callImport()
        {
            try
            {
                string pathFile = CommonBLL.searchFile(CustomReport.FileExtension);
                if (pathFile.isNotEmpty())
                {
                    // Import replaces the edited object completely. fillForm then reloads the
                    // name, SQL, report design and favourite state from it.
                    selObject = CustomReportBLL.import(pathFile);
                    fillForm();
                }
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        #region Eventos da classe

        /// <summary>
        /// Evento click do botão procurar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void searchReport_Click(object sender, RoutedEventArgs e)
        {
            callSearch();
        }

        /// <summary>
        /// Evento click do botão new.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void newReport_Click(object sender, RoutedEventArgs e)
        {
            callEditReport(new XtraReport());
        }

        /// <summary>
        /// Evento click do botão editar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void editReport_Click(object sender, RoutedEventArgs e)
        {
            callEditReport(selReport);
        }

        /// <summary>
        /// Evento evento dos atalhos do teclado.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Only F2, F5 and F8 are acted on. Any other key is ignored, and errors from these
                // actions go to the status bar.
                if (e.Key.Equals(Key.F2))
                    saveForm();

                else if (e.Key.Equals(Key.F5))
                    clearForm();

                else if (e.Key.Equals(Key.F8))
                    callVisualizar();
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Evento que formata os comandos permitidos ao pressionar espaço.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void txtComandoSql_KeyUp(object sender, KeyEventArgs e)
        {
            // Formatting runs when a word is finished with a space, not on every keystroke.
            if (e.Key.Equals(Key.Space))
                CustomReportBLL.formatCaseAllowedCommands(txtComandoSql);
        }

        /// <summary>
        /// Evento click no cabeçalho da coluna; com Ctrl, acrescenta o nome da coluna ao comando SQL.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void TableView1_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // Control.ModifierKeys reads the live keyboard state, so the Ctrl check works inside a
            // WPF event. Setting Handled stops the header click from also sorting the column.
            if ((Control.ModifierKeys & System.Windows.Forms.Keys.Control).Equals(System.Windows.Forms.Keys.Control))
            {
                // The header text is appended at the end of the SQL, not at the cursor.
                txtComandoSql.EditValue = $"{txtComandoSql.Text}{e.Column.Header}";
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restaura the filtros
        /// </summary>
        /// <param name="lo">Lista de filtros da custom report</param>
        private void restoreFilter(List<FilterCustomReport> lo)
        {
            foreach (var item in lo)
            {
                // Filters are matched by Nome. A filter that was not in the previous run gets a
                // null value and starts empty.
                item.Value = listBackupFilters
                    .FirstOrDefault(i => i.Nome.Equals(item.Nome))?.Value ?? null;
            }
        }

        /// <summary>
        /// Salva backup dos filtros
        /// </summary>
        /// <param name="lo">Lista de filtros da custom report</param>
        private void backupFilter(List<FilterCustomReport> lo)
        {
            // A deep copy keeps later edits to the live filter objects from changing the saved
            // values.
            listBackupFilters = lo.deepClone();
        }

        /// <summary>
        /// Preenche o form com os dados do relatorio favorito.
        /// </summary>
        /// <param name="relatorioFavorito">Objeto do relatório favorito do funcionário</param>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            //favoritos
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            // An empty Ide means the report is not a favourite. Exactly one of the two buttons is
            // visible at a time.
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Realiza o evento de salvar relatorio favorito.
        /// </summary>
        private void callSaveFavorito()
        {
            try
            {
                FuncionarioRelatorioFavorito relatorioFavorito = new FuncionarioRelatorioFavorito();
                relatorioFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relatorioFavorito.CustomReport__Ide = selObject.Ide;

                FuncionarioRelatorioFavoritoBLL.save(relatorioFavorito);

                // Button visibility follows the Ide held by this object once the save has
                // returned.
                fillFavorito(relatorioFavorito);
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Realiza o evento de remover relatorio favorito.
        /// </summary>
        private void callRemoveFavorito()
        {
            try
            {
                FuncionarioRelatorioFavorito relatorioFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, selObject.Ide);

                // The favourite is looked up again by user and report so the delete uses the
                // stored Ide.
                FuncionarioRelatorioFavoritoBLL.del(relatorioFavorito.Ide);

                // An empty favourite object switches the buttons back to the "add" state.
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                setStatus(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Evento click do botão AdcionarFavorito.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            callSaveFavorito();
        }

        /// <summary>
        /// Evento click do botão RemoverFavorito.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            callRemoveFavorito();
        }

        #endregion

        #region Eventos Botões Ribbon

        /// <summary>
        /// Evento click do botão salvar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm();
        }

        /// <summary>
        /// Evento click do botão exportar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biExportar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callExport();
        }

        /// <summary>
        /// Evento click do botão novo.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Evento click do botão importar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biImportar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callImport();
        }

        /// <summary>
        /// Evento click do botão visualizar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biVisualizar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callVisualizar();
        }

        /// <summary>
        /// Evento click do botão ajuda.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biAjuda_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            AbrirNavegador.padrao("https://www.suporte.example/publico/post.aspx?Id=ddb70b45-139b-46b2-bfb1-badb8cc492a9");
        }

        /// <summary>
        /// Evento click do botão modelos.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biModelos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            AbrirNavegador.padrao("https://www.suporte.example/publico/post.aspx?Id=2efd20b6-d654-4eed-97c9-f7e9d295de6c");
        }

        /// <summary>
        /// Evento click do botão curso.
        /// </summary>
        /// <param name="sender">Objeto que disparou o prórpio evento</param>
        /// <param name="e">Parâmetros do evento</param>
        private void biCurso_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            AbrirNavegador.padrao("https://cursos.example/cursosql");
        }

        #endregion
    }
}
