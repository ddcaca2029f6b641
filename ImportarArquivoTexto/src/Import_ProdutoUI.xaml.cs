/*
 * Loads a CSV or TXT file of products into a grid and lets the user map each file column to a
 * product field through a combo box in its header. It then imports the file in the background.
 * Each mapping is kept as a pair of entries at the same index in camposSelecionados and
 * colunasSelecionadas, while price tables and branches picked as fields are collected for the
 * import. Header combos get their first choice when they load: cleared, filled with the standard
 * layout, or restored from the saved configuration, depending on two flags. Only one import runs
 * at a time through initialTask, and its errors are shown in a dialog when it ends.
 */
using System.Windows;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using System;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using DevExpress.Xpf.Grid.Themes;
using System.Threading.Tasks;
using System.Threading;
using BLL;
using Entity;
using Util;
using Util.Extensions;
using System.Diagnostics;
using DevExpress.Xpf.Ribbon;
using System.Data;
using WinForms = System.Windows.Forms;
using DevExpress.Xpf.Editors;
using System.Windows.Input;
using Entity.Enumerators.EstoqueEnumerators.ProdutoEnumerators;

namespace ImportarArquivoTexto
{
    /// <summary>
    /// Interaction logic for Import_ProdutoUI.xaml
    /// </summary>
    public partial class Import_ProdutoUI : DevExpress.Xpf.Core.ThemedWindow
    {
        #region ATRIBUTOS

        /// <summary>
        /// Import currently running, or null when none; callInitialTask checks it so a second click
        /// reuses the running import.
        /// </summary>
        private Task initialTask = null;
        /// <summary>
        /// Path of the loaded file, reused when the load-standard and clear buttons rebuild the
        /// grid.
        /// </summary>
        private string caminhoArquivo = string.Empty;
        /// <summary>
        /// Written by the import through a ref parameter and copied to the status bar on each
        /// progress report.
        /// </summary>
        private string status = string.Empty;
        /// <summary>
        /// Filled by the import and shown in ResultStory when it finishes.
        /// </summary>
        private List<string> erros = new List<string>();
        private List<Filial> filiais = new List<Filial>();
        /// <summary>
        /// Branches chosen as stock columns; passed to the import along with the mappings, as are
        /// the chosen price tables below.
        /// </summary>
        private List<Filial> filiaisSelecionadas = new List<Filial>();
        private List<TabelaPreco> tabelasPreco = new List<TabelaPreco>();
        private List<TabelaPreco> tabelasPrecoSelecionadas = new List<TabelaPreco>();
        private TabelaPreco custoPadrao = new TabelaPreco();
        /// <summary>
        /// Parallel lists: the field at index i maps to the file column at the same index in
        /// colunasSelecionadas, so every add and remove must touch both.
        /// </summary>
        private List<string> camposSelecionados = new List<string>();
        private List<string> colunasSelecionadas = new List<string>();
        /// <summary>
        /// Read in cbe_LoadedEvent: limparCampos resets each combo to None, camposPadrao applies
        /// the standard layout, and with both false the saved mapping is restored.
        /// </summary>
        private bool camposPadrao = false;
        private bool limparCampos = false;

        /// <summary>
        /// Saved column mapping, loaded once with the window and used by fillCampoSalvo and
        /// saveCampoSelecionado.
        /// </summary>
        private Entity.Configs.ProdutoImportConfig produtoImportConfig = BLL.Configs.ProdutoImportConfigBLL.get(0);

        /// <summary>
        /// Header last clicked, set in tableView1_PreviewMouseDown; its FieldName tells which
        /// column a combo change belongs to.
        /// </summary>
        private GridColumn currentGridColumn = new GridColumn();

        /// <summary>
        /// Replaced on each import by a Progress whose callback refreshes the status bar.
        /// </summary>
        private static IProgress<int> progressList = new Progress<int>();

        #endregion ATRIBUTOS

        #region CONSTRUTOR

        /// <summary>
        /// Logs in before any loading, then fills the price tables before getTabelaCustoPadrao,
        /// which searches them, so this order must stay.
        /// </summary>
        public Import_ProdutoUI()
        {
            InitializeComponent();

            var funcionario = BLL.FuncionarioBLL.getComPermissao(1);

            var filial = BLL.FilialBLL.get(1);
            BLL.FuncionarioBLL.startLogin(filial, funcionario, App.Version, funcionario.CryptoSenha, false, false, 0, false, false);

            fillTabelasPreco();
            fillFiliais();
            getTabelaCustoPadrao();
        }


        #endregion CONSTRUTOR

        #region METODOS

        /// <summary>
        /// Matches Ide against the configured Tabela_Padrao_Custo; when nothing matches, Find
        /// returns the type's default, replacing the initial empty instance.
        /// </summary>
        private void getTabelaCustoPadrao()
        {
            var tabelasPrecoConfig = BLL.Configs.Tabela_Preco_ConfigBLL.get();
            custoPadrao = tabelasPreco.Find(i => i.Ide.Equals(tabelasPrecoConfig.Tabela_Padrao_Custo));
        }

        private void fillFiliais()
        {
            filiais = FilialBLL.listAll();
        }

        private void fillTabelasPreco()
        {
            tabelasPreco = TabelaPrecoBLL.listAll(true, false, true);
        }

        /// <summary>
        /// Runs inside Task.Run, off the UI thread, at lowest priority; the import fills status and
        /// erros through ref and reports through progress.
        /// </summary>
        private async Task asyncWork(IProgress<int> progress)
        {
            // set CurrentThread to lowest priority
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;
            BLL.ProdutoImportCsvBLL.importProdutoTransaction(progress, ref status, ref erros, camposSelecionados, colunasSelecionadas, tabelasPrecoSelecionadas, filiaisSelecionadas);
        }

        /// <summary>
        /// Returns the running import if there is one; otherwise starts a new one and stores it.
        /// </summary>
        public Task callInitialTask()
        {
            if (initialTask != null)
                return initialTask;

            initialTask = startInitialWork();

            return initialTask;
        }

        /// <summary>
        /// The Progress is created here on the UI thread, so its callbacks run there. The import
        /// runs on a pool thread, and the code after the await returns to the UI thread to
        /// re-enable the button and show errors. Exceptions go to the status bar. initialTask is
        /// cleared at the end so the next click starts a fresh import.
        /// </summary>
        public async Task startInitialWork()
        {
            try
            {
                progressList = new Progress<int>((perc) =>
                {
                    // The percentage is ignored; only the shared status text is shown.
                    asyncProgress();
                });

                // Start first step
                await Task.Run(() => asyncWork(progressList));
                asyncComplete();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }

            initialTask = null;
        }

        private void asyncProgress()
        {
            // Posted at ContextIdle so the label updates after more urgent dispatcher work.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(delegate
            {
                bStatus.Content = status;
            }));
        }

        private void asyncComplete()
        {
            biImportarArquivo.IsEnabled = true;
            // The error dialog opens only if the import recorded something.
            if (erros.Any())
            {
                var resultStory = new ResultStory(erros);
                resultStory.ShowDialog();
            }
        }

        private void DXRibbonWindow_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Accepting every drag effect lets the window show a drop cursor for files.
            e.Effects = DragDropEffects.All;
        }

        private void DXRibbonWindow_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // FileDrop data is an array of paths; the check covers drops that carry no files.
            string[] path = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop, false);
            if (path == null)
                return;
            foreach (string p in path)
            {
                // Only .csv or .txt paths are taken, compared case-insensitively; if several are
                // dropped, the last matching one ends up in the text box.
                if (p.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase) || p.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase))
                    txtDestino.EditValue = p;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the file. The separator characters from the two editors are set
        /// before parsing, then the table is bound and a header template with a field combo is
        /// attached. On failure, the grid and path are cleared and the message is shown.
        /// </summary>
        private void fillGridProdutos(string caminhoArquivo)
        {
            try
            {
                gridProdutos.Columns.Clear();
                BLL.ProdutoImportCsvBLL.setCaracters(eiCaracterCampos, eiCaracterAdicionais);
                bStatus.Content = string.Empty;
                var produtosDataTable = BLL.ProdutoImportCsvBLL.importProdutoDataTable(caminhoArquivo);
                gridProdutos.ItemsSource = produtosDataTable;
                var itemCbeTemplate = BLL.ProdutoImportCsvBLL.importProdutoGridHeaderTemplateConfig(filiais, tabelasPreco);
                // Handlers go on the template's root before the columns are created, so every
                // header combo built from it raises them.
                itemCbeTemplate.VisualTree.AddHandler(LookUpEditBase.SelectedIndexChangedEvent, new RoutedEventHandler(cbe_SelectedIndexChangedEvent));
                itemCbeTemplate.VisualTree.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(cbe_LoadedEvent));
                BLL.ProdutoImportCsvBLL.importProdutoGridAddColuna(gridProdutos, itemCbeTemplate);
                // Shows the line count held by ProdutoImportCsvBLL, e.g. "Total de linhas no
                // arquivo: 120."
                bStatus.Content = string.Format("{0} {1}.", "Total de linhas no arquivo:", BLL.ProdutoImportCsvBLL.totalLinhas);
                biImportarArquivo.IsEnabled = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                gridProdutos.Columns.Clear();
                txtDestino.EditValue = string.Empty;
            }
        }

        /// <summary>
        /// Replaces the mapping for one column when its header combo changes. A non-zero index
        /// removes any earlier field for the column and adds the chosen one, while index zero only
        /// removes it.
        /// </summary>
        private void cbe_SelectedIndexChangedEvent(object sender, RoutedEventArgs e)
        {
            var cbe = (ComboBoxEdit)sender;
            var campo = ((ProdutoImportWrapper)cbe.SelectedItem).Item;
            // The column comes from the last clicked header, or from the combo's DataContext if no
            // header has been clicked yet.
            var colunaSelecionada = currentGridColumn.FieldName.isEmpty() ? cbe.DataContext.ToString() : currentGridColumn.FieldName.ToString();
            // FindIndex gives -1 when the column has no mapping, and removerCamposAndColunas
            // ignores negative indexes.
            var colunaIndex = colunasSelecionadas.FindIndex(i => i.Equals(colunaSelecionada)).toInt();

            if (cbe.SelectedIndex.isNotZero())
            {
                if (colunasSelecionadas.Contains(colunaSelecionada))
                {
                    removerCamposAndColunas(colunaIndex);
                    adicionarCamposAndColunas(campo, colunaSelecionada, cbe);
                }
                else
                    adicionarCamposAndColunas(campo, colunaSelecionada, cbe);
            }
            else
            {
                removerCamposAndColunas(colunaIndex);
            }
            // Records the now-selected item if it is a price table or branch stock field.
            checkTabelasAndFiliais(cbe);
        }

        /// <summary>
        /// Gives each header combo its first choice when it loads. The digits of the column name
        /// plus one are passed as the line, e.g. "Coluna3" gives 4.
        /// </summary>
        private void cbe_LoadedEvent(object sender, RoutedEventArgs e)
        {
            var cbe = (ComboBoxEdit)sender;
            var coluna = cbe.DataContext.ToString();
            var linha = coluna.removeCaracteresExcetoOnlyNumero().toInt() + 1;
            if (limparCampos)
                cbe.SelectedIndex = ProdutoImportCampos.None.toInt();
            else if (camposPadrao)
            {
                BLL.ProdutoImportCsvBLL.fillCampoPadrao(cbe, linha, custoPadrao, tabelasPreco, filiais);

                // Same replace-or-add step as a user change, so the mapping lists follow the
                // standard layout.
                if (colunasSelecionadas.Contains(coluna))
                {
                    var colunaIndex = colunasSelecionadas.FindIndex(i => i.Equals(coluna)).toInt();
                    removerCamposAndColunas(colunaIndex);
                    adicionarCamposAndColunas(((ProdutoImportWrapper)cbe.SelectedItem).Item, coluna, cbe);
                }
                else
                    adicionarCamposAndColunas(((ProdutoImportWrapper)cbe.SelectedItem).Item, coluna, cbe);
                checkTabelasAndFiliais(cbe);
            }
            else
                BLL.ProdutoImportCsvBLL.fillCampoSalvo(cbe, produtoImportConfig, coluna);
        }

        /// <summary>
        /// For a price table field, the digits in Valor select the table by Id, e.g. Valor "Tabela
        /// 5" picks Id 5; for a branch stock field they select the branch by Codigo.
        /// </summary>
        private void checkTabelasAndFiliais(ComboBoxEdit cbe)
        {
            //verifica se é tabela, adiciona selecionada na lista
            if (((ProdutoImportWrapper)cbe.SelectedItem).Item.Contains(ProdutoImportTipo.Tabela.ToString()))
            {
                var tabelaSelecionadaId = ((ProdutoImportWrapper)cbe.SelectedItem).Valor.removeCaracteresExcetoOnlyNumero().toInt();
                tabelasPrecoSelecionadas.Add(tabelasPreco.Find(i => i.Id.Equals(tabelaSelecionadaId)));
            }
            //verifica se é filial, adiciona selecionada na lista
            if (((ProdutoImportWrapper)cbe.SelectedItem).Item.Contains(ProdutoImportTipo.Estoque.ToString()))
            {
                var filialSelecionadaCodigo = ((ProdutoImportWrapper)cbe.SelectedItem).Valor.removeCaracteresExcetoOnlyNumero().toInt();
                filiaisSelecionadas.Add(filiais.Find(i => i.Codigo.Equals(filialSelecionadaCodigo)));
            }
        }

        private void biSalvarCamposSelecionados_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Stores the current pairs so fillCampoSalvo can restore them the next time a grid
                // loads.
                BLL.ProdutoImportCsvBLL.saveCampoSelecionado(colunasSelecionadas, camposSelecionados, produtoImportConfig);
                bStatus.Content = "Configurações salvas!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Clears the mappings and rebuilds the grid with camposPadrao set, so each combo's Loaded
        /// handler applies fillCampoPadrao; without a loaded file nothing is rebuilt.
        /// </summary>
        private void biCarregarCamposVR_ItemClick(object sender, ItemClickEventArgs e)
        {
            camposPadrao = true;
            camposSelecionados.Clear();
            colunasSelecionadas.Clear();
            limparCampos = false;
            if (gridProdutos.Columns.Any())
                fillGridProdutos(caminhoArquivo);
        }

        private void biAjuda_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the help page with the system's default handler.
            Process.Start("https://ajuda.example/publico/post.aspx?Id=e6477480-615f-424c-b7dd-e7a5ba040ed0");
        }

        private void tableView1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only header clicks count: they clear the row selection and record the column for
            // cbe_SelectedIndexChangedEvent.
            TableViewHitInfo info = ((TableView)gridProdutos.View).CalcHitInfo(e.OriginalSource as DependencyObject);
            if (info == null)
                return;
            if (info.HitTest.Equals(TableViewHitTest.HeaderPanel))
            {
                gridProdutos.UnselectAll();
                currentGridColumn = info.Column;
            }
        }

        private void biLocalizarArquivo_ItemClick(object sender, ItemClickEventArgs e)
        {
            var openFile = new WinForms.OpenFileDialog();
            openFile.Multiselect = false;
            openFile.DefaultExt = ".csv";
            openFile.Filter = "csv files(*.csv)|*.csv|txt files(*.txt)|*.txt";
            openFile.CheckFileExists = true;
            openFile.CheckPathExists = true;
            // If the dialog is cancelled, the path already in the text box is reloaded.
            if (openFile.ShowDialog().Equals(WinForms.DialogResult.OK))
                txtDestino.EditValue = openFile.FileName;
            caminhoArquivo = txtDestino.getStringValue();
            fillGridProdutos(caminhoArquivo);
        }

        private void biImportarArquivo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Lets pending UI work run before the import starts.
                App.DoEvents();
                // The errors of the last import are cleared only before a new one starts, never
                // while one is still adding to them.
                if (initialTask == null)
                    erros.Clear();
                // The returned task is not awaited here; startInitialWork handles completion and
                // errors itself.
                callInitialTask();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Clears all mappings and rebuilds the grid with limparCampos set, so every combo loads as
        /// None; without a loaded file nothing happens.
        /// </summary>
        private void biLimparCampos_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (gridProdutos.Columns.Any())
            {
                camposSelecionados.Clear();
                colunasSelecionadas.Clear();
                camposPadrao = false;
                limparCampos = true;
                fillGridProdutos(caminhoArquivo);
            }
        }

        /// <summary>
        /// Adds the field and column as a pair, unless the field is Codigo and already mapped, in
        /// which case the combo is reset to None and a message is shown.
        /// </summary>
        private void adicionarCamposAndColunas(string campo, string coluna, ComboBoxEdit cbe)
        {
            if (campoCodigoAdicionado(campo))
            {
                bStatus.Content = "Campo código já selecionado.";
                cbe.SelectedIndex = ProdutoImportCampos.None.toInt();
            }
            else
            {
                camposSelecionados.Add(campo);
                colunasSelecionadas.Add(coluna);
            }
        }

        /// <summary>
        /// Only the Codigo field is checked for duplicates, so other fields may map to several
        /// columns. With no duplicate it also puts the line count back in the status bar, replacing
        /// an earlier message.
        /// </summary>
        private bool campoCodigoAdicionado(string campo)
        {
            if (campo.Equals(ProdutoImportCampos.Codigo.toStringDescription()))
            {
                foreach (string camp in camposSelecionados)
                {
                    if (camp.Equals(campo))
                        return true;
                }
            }
            bStatus.Content = string.Format("{0} {1}.", "Total de linhas no arquivo:", BLL.ProdutoImportCsvBLL.totalLinhas);
            return false;
        }

        /// <summary>
        /// Removes the pair at index from both lists, and for a table or branch field drops the
        /// matching chosen entry by rebuilding its label, e.g. "Tabela Varejo" or "Estoque filial
        /// 2".
        /// </summary>
        private void removerCamposAndColunas(int index)
        {
            if (index.isGreaterThanEqualToZero())
            {
                colunasSelecionadas.RemoveAt(index);
                // Read before the field is removed, since both lists share the same index.
                var item = camposSelecionados[index];
                if (item.Contains(ProdutoImportTipo.Tabela.ToString()))
                {
                    foreach (var item2 in tabelasPrecoSelecionadas)
                    {
                        if (item.Equals("Tabela " + item2.Nome))
                        {
                            tabelasPrecoSelecionadas.Remove(item2);
                            // Breaking right after Remove is needed, because the foreach would
                            // throw if enumeration went on over a changed list.
                            break;
                        }
                    }
                }
                if (item.Contains(ProdutoImportTipo.Estoque.ToString()))
                {
                    foreach (var item2 in filiaisSelecionadas)
                    {
                        if (item.Equals("Estoque filial " + item2.Codigo))
                        {
                            filiaisSelecionadas.Remove(item2);
                            break;
                        }
                    }
                }
                camposSelecionados.RemoveAt(index);
            }
        }

        #endregion METODOS
    }
}
