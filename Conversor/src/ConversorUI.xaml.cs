/*
 * Drives a WPF window that copies records from the Shop, Facil, Hiper and Sgbr data layers into
 * this program's database through the BLL classes. A button click copies the selected tab and the
 * checkboxes into fields through setVariaveis, disables the buttons and starts a BackgroundWorker.
 * worker_DoWork then calls the import methods for the active tab in a fixed order. Each import
 * reads its source in pages, with offsets stepping by 1000 or 500 up to a counted total, then
 * adjusts each record and saves it. Progress text passes through the shared strHistory field and
 * ReportProgress; a report of 20 makes the UI thread copy the flag fields back onto the
 * checkboxes, and at the end any collected error messages are shown in a ResultStory dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using Conversor.FacilDAL;
using Conversor.HiperDAL;
using Conversor.SgbrDAL;
using DAL;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace Conversor
{
    /// <summary>
    /// Lógica interna para ConversorUI.xaml
    /// </summary>
    public partial class ConversorUI
    {
        #region @Atributos
        /// <summary>
        /// Shop-tab selections, copied from the checkboxes by setVariaveis before the worker
        /// starts. Some import methods clear their flag when they finish, so that setControles can
        /// untick the matching box.
        /// </summary>
        private bool classe;
        private bool subclasse;
        private bool grupo;
        private bool familia;
        private bool produtos;
        private bool clientes;
        private bool estoque;

        /// <summary>
        /// One worker is shared by every import button. The buttons are disabled while it runs,
        /// since RunWorkerAsync on a busy BackgroundWorker throws InvalidOperationException.
        /// </summary>
        readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Status text written by the worker thread and read by OnProgressChanged on the UI thread.
        /// The label shows whatever this field holds when the handler runs, which can already be a
        /// later message than the one reported.
        /// </summary>
        private string strHistory = string.Empty;
        /// <summary>
        /// Error messages from the last run. worker_DoWork replaces the list at the start of each
        /// run and adds at most one entry, because the first exception ends the run.
        /// worker_RunWorkerCompleted opens a dialog when the list is not empty.
        /// </summary>
        List<string> erros = new List<string>();
        /// <summary>
        /// Day window passed to the source listAll calls. It is 0 when the run comes from a
        /// Shift-click on btnImportar, otherwise the number typed in the tab's text box.
        /// </summary>
        private int ultimosXDias;

        /// <summary>
        /// Facil-tab flags. produtosInativosFacil is not a step of its own; it is passed to the
        /// product and stock imports as importInativos.
        /// </summary>
        private bool tabShopSelected;
        private bool clientesFacil;
        private bool produtosFacil;
        private bool produtosInativosFacil;
        private bool classeFacil;
        private bool subclasseFacil;
        private bool grupoFacil;
        private bool familiaFacil;
        private bool classificacaoFacil;
        private bool funcionariosFacil;
        private bool marcaFacil;
        private bool recebiveisFacil;
        private bool estoqueFacil;
        private bool tabFacilSelected;

        /// <summary>
        /// Hiper-tab flags, also read by setControles to refresh the Hiper checkboxes.
        /// </summary>
        private bool marcaHiper;
        private bool produtosHiper;
        private bool clientesHiper;
        private bool estoqueHiper;
        private bool recebiveisHiper;
        private bool tabHiperSelected;

        /// <summary>
        /// Sgbr-tab flags, handled the same way as the other tabs' flags.
        /// </summary>
        private bool produtosSgbr;
        private bool clientesSgbr;
        private bool estoqueSgbr;
        private bool recebiveisSgbr;
        private bool tabSgbrSelected;

        #endregion

        public ConversorUI()
        {
            InitializeComponent();
            // Switches the progress bar to the DevExpress marquee style, since the imports report
            // text rather than a real percentage. The item that holds the bar stays hidden until
            // importarDados shows it.
            pgbProgresso.StyleSettings = new DevExpress.Xpf.Editors.ProgressBarMarqueeStyleSettings();
            lliProgresso.Visibility = Visibility.Hidden;

            // The main import button is enabled here only when the logged-in user's Codigo is 1.
            btnImportar.IsEnabled = Login.get.User.Codigo == 1;

            worker.DoWork += worker_DoWork;
            // Must be true before ReportProgress is called; otherwise BackgroundWorker throws
            // InvalidOperationException on the first progress report.
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += OnProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        #region @TabShop

        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            // The Shift test uses equality, so it holds only when Shift is the sole modifier key
            // held; Ctrl+Shift falls through to opening MagoUI. With Shift alone, the run starts
            // directly with a day window of 0.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
                importarDados(0);
            else new MagoUI().Show();
        }

        private void btnImportarXDias_Click(object sender, RoutedEventArgs e)
        {
            // int.Parse throws FormatException on non-numeric text and OverflowException on a
            // value too large for an int. This happens before importarDados is called, so its try
            // block does not catch it.
            var dias = int.Parse(txtQtdDecimais.DisplayText);
            importarDados(dias);
        }

        private void btnImportarXDiasShop_Click(object sender, RoutedEventArgs e)
        {
            // Same parse as the Facil button, but it reads the Shop tab's box; a bad value throws
            // here, outside importarDados' try block.
            var dias = int.Parse(txtQtdDecimaisShop.DisplayText);
            importarDados(dias);
        }

        /// <summary>
        /// Starts one import run on the worker. The order matters: setVariaveis must copy the
        /// checkbox state on the UI thread before RunWorkerAsync, because worker_DoWork runs on a
        /// pool thread and cannot read WPF controls. Exceptions raised while preparing the run end
        /// up in bStatus; exceptions inside the run are handled by worker_DoWork instead.
        /// </summary>
        private void importarDados(int dias)
        {
            try
            {
                bStatus.Content = string.Empty;

                lliProgresso.Visibility = Visibility.Visible;

                // The buttons are disabled before the worker starts, so a second click cannot call
                // RunWorkerAsync while the worker is busy.
                buttonsActivate(false);

                setVariaveis(dias);

                App.DoEvents();

                worker.RunWorkerAsync();
            }
            catch (ExceptionFP fpex)
            {
                this.bStatus.Content = fpex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Snapshot of the UI state, taken on the UI thread. IsChecked.Value throws
        /// InvalidOperationException if a checkbox is in the indeterminate (null) state. Every
        /// checkbox of every tab is read, but worker_DoWork acts only on the flags of the one tab
        /// found selected here.
        /// </summary>
        private void setVariaveis(int dias)
        {
            tabShopSelected = tabShop.IsSelected;
            tabFacilSelected = tabFacil.IsSelected;
            tabHiperSelected = tabHiper.IsSelected;
            tabSgbrSelected = tabSgbr.IsSelected;

            classe = chkClasse.IsChecked.Value;
            subclasse = chkSubClasse.IsChecked.Value;
            grupo = chkGrupo.IsChecked.Value;
            familia = chkFamilia.IsChecked.Value;
            produtos = chkProduto.IsChecked.Value;
            clientes = chkCliente.IsChecked.Value;
            estoque = chkEstoque.IsChecked.Value;

            produtosFacil = chkProdutosFacil.IsChecked.Value;
            produtosInativosFacil = chkProdutosInativosFacil.IsChecked.Value;
            clientesFacil = chkClienteFacil.IsChecked.Value;
            classeFacil = chkClasseFacil.IsChecked.Value;
            subclasseFacil = chkSubClasseFacil.IsChecked.Value;
            grupoFacil = chkGrupoFacil.IsChecked.Value;
            familiaFacil = chkFamiliaFacil.IsChecked.Value;
            marcaFacil = chkMarcaFacil.IsChecked.Value;
            classificacaoFacil = chkClassificacaoFacil.IsChecked.Value;
            funcionariosFacil = chkFuncionariosFacil.IsChecked.Value;
            estoqueFacil = chkEstoqueFacil.IsChecked.Value;
            recebiveisFacil = chkRecebiveisFacil.IsChecked.Value;

            marcaHiper = chkMarcaHiper.IsChecked.Value;
            produtosHiper = chkProdutoHiper.IsChecked.Value;
            clientesHiper = chkClienteHiper.IsChecked.Value;
            estoqueHiper = chkEstoqueHiper.IsChecked.Value;
            recebiveisHiper = chkRecebiveisHiper.IsChecked.Value;

            produtosSgbr = chkProdutoSgbr.IsChecked.Value;
            clientesSgbr = chkClienteSgbr.IsChecked.Value;
            estoqueSgbr = chkEstoqueSgbr.IsChecked.Value;
            recebiveisSgbr = chkRecebiveisSgbr.IsChecked.Value;

            this.ultimosXDias = dias;
        }

        /// <summary>
        /// Runs on the worker thread and dispatches on the tab flags captured by setVariaveis; only
        /// the first true flag in the chain Shop, Facil, Hiper, Sgbr is used. Within a tab, the
        /// steps run in the fixed order written here, not in checkbox order. An exception stops the
        /// remaining steps, is recorded in erros with its full message and reports 100. It is not
        /// rethrown, so the completion handler relies on erros alone.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                strHistory = "Aguarde importando...";
                // Percentage 1 only refreshes the label; OnProgressChanged acts specially on the
                // value 20 alone.
                worker.ReportProgress(1);

                erros = new List<string>();

                if (tabShopSelected)
                {
                    // Shop order: the category levels come first (class, subclass, group, family),
                    // then products, stock and clients.
                    if (classe) this.importClasse();
                    if (subclasse) this.importSubClasse();
                    if (grupo) this.importGrupo();
                    if (familia) this.importFamilia();
                    if (produtos) this.importProdutosTransaction();
                    if (estoque) this.importEstoque();
                    if (clientes) this.importClientes();
                    worker.ReportProgress(100);
                }
                else if (tabFacilSelected)
                {
                    // nextCodigo is read before the client import, so it reflects only clients
                    // that already existed. For example, a value of 1 or 2 lets the creditors be
                    // imported after the clients, while 3 or more skips them with a warning.
                    if (clientesFacil)
                    {
                        var nextCodigo = Cli_ForBLL.nextCodigo();

                        this.importClientesFacil();

                        if (nextCodigo > 2)
                            System.Windows.MessageBox.Show("Já existem clientes cadastrados.\r\nCredores não serão importados novamente.", "Atenção!");
                        else
                            this.importCredoresFacil();
                    }
                    if (funcionariosFacil) this.importFuncionariosFacil();
                    // Receivables are imported when none exist yet, or when the user answers Yes
                    // to the duplicate warning. Answering No skips only this step.
                    if (recebiveisFacil)
                        if (!Financeiro_ContaBLL.verifyAny() || System.Windows.MessageBox.Show("Já existem recebíveis cadastrados.\r\nImportar novamente pode duplicar os registros.\r\nDeseja prosseguir?", "Atenção", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            this.importRecebiveisFacil();
                    // The Facil tab reuses the shared category, brand and classification imports.
                    // Those methods pick the Facil source because tabFacilSelected is true.
                    if (classeFacil) this.importClasse();
                    if (subclasseFacil) this.importSubClasse();
                    if (grupoFacil) this.importGrupo();
                    if (familiaFacil) this.importFamilia();
                    if (marcaFacil) this.importMarca();
                    if (classificacaoFacil) this.importClassificacao();
                    if (produtosFacil)
                    {
                        // The inactive-products option widens both this product import and the
                        // stock import below. Tax classes are imported right after the products.
                        this.importProdutosFacilTransaction(produtosInativosFacil);
                        this.importClassesImpostoFacil();
                    }
                    if (estoqueFacil) this.importEstoqueFacil(produtosInativosFacil);
                }
                else if (tabHiperSelected)
                {
                    // Hiper reuses importMarca, which selects the Hiper source from
                    // tabHiperSelected.
                    if (marcaHiper) this.importMarca();
                    if (produtosHiper) this.importProdutosHiperTransaction();
                    if (estoqueHiper) this.importEstoqueHiper();
                    if (clientesHiper) this.importClientesHiper();
                    if (recebiveisHiper) this.importRecebiveisHiper();
                }
                else if (tabSgbrSelected)
                {
                    // Sgbr imports clients first, then products, stock and receivables.
                    // importRecebiveisSgbr links each parcel to a client found by code, so parcels
                    // whose clients are not yet saved are skipped.
                    if (clientesSgbr) this.importClientesSgbr();
                    if (produtosSgbr) this.importProdutosSgbrTransaction();
                    if (estoqueSgbr) this.importEstoqueSgbr();
                    if (recebiveisSgbr) this.importRecebiveisSgbr();
                }
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP and every other exception are recorded the same way, with the text
                // from getCompleteExceptionMessage.
                erros.Add(ex.getCompleteExceptionMessage());
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                erros.Add(ex.getCompleteExceptionMessage());
                worker.ReportProgress(100);
            }
        }

        #region @TabShop

        #region @Classe

        /// <summary>
        /// Copies product classes from the Shop, Facil or Sgbr source, chosen by the captured tab
        /// flags; with the Hiper tab the else branch throws. The source is read in pages of 1000: a
        /// count of 2500 gives offsets 0, 1000 and 2000, and a count of 0 still makes one pass at
        /// offset 0. Any failure is rethrown as ExceptionFP naming the last class assigned to the
        /// local variable, which starts as an empty Classe.
        /// </summary>
        private void importClasse()
        {
            // This local shadows the classe field; this.classe further down refers to the Shop
            // checkbox flag.
            Classe classe = new Classe();
            try
            {
                int qtd = 0;
                if (tabShopSelected) qtd = ShopDAL.ClasseShopDAL.count();
                else if (tabFacilSelected) qtd = FacilDAL.ClassMercFacilDAL.count("categoria1");
                else if (tabSgbrSelected) qtd = SgbrDAL.ClasseSgbrDAL.count();
                else throw new Exception("Erro ao identificar sistema de dados");

                for (int i = 0; i <= qtd; i += 1000)
                {
                    var fim = (i + 1000);
                    // fim is used only in this message. The Shop and Sgbr listAll calls take just
                    // the offset.
                    strHistory = $"Buscando classes de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Classe> classes = new List<Classe>();
                    // Facil rows come from the shared category helper, given table categoria1 and
                    // the code and description columns to map into Classe.
                    if (tabShopSelected) classes = ShopDAL.ClasseShopDAL.listAll(i);
                    else if (tabFacilSelected) classes = FacilDAL.ClassMercFacilDAL.listAll<Classe>(i, 1000, "categoria1", "Cod_Categ1", "ca1Descricao");
                    else if (tabSgbrSelected) classes = SgbrDAL.ClasseSgbrDAL.listAll(i);
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    foreach (var obj in classes)
                    {
                        classe = obj;
                        strHistory = $"Gravando classe {obj.Codigo}";
                        worker.ReportProgress(10);

                        ClasseBLL.save(obj);
                    }
                }

                // Clears the Shop flag before reporting 20, so the UI thread's setControles
                // unticks chkClasse while the Shop tab is selected.
                this.classe = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                // Keeps the original exception as the inner exception of the ExceptionFP.
                throw new ExceptionFP($"Classe: {classe.Codigo} - {classe.Nome}", ex);
            }
        }

        #endregion

        #region @CoresTamanhos

        /// <summary>
        /// Shop only. The loop bound uses CorShopDAL.count(), the table the pages come from.
        /// </summary>
        private void importCores()
        {
            // count() sits in the loop condition, so it is queried again before each page.
            for (int i = 0; i <= ShopDAL.CorShopDAL.count(); i += 1000)
            {
                var fim = (i + 1000);
                strHistory = $"Buscando cores de {i} até {fim}";
                worker.ReportProgress(10);
                List<Entity.Cor> cores = ShopDAL.CorShopDAL.listAll(i);

                foreach (var cor in cores)
                {
                    strHistory = $"Gravando cor {cor.Codigo}";
                    worker.ReportProgress(10);

                    CorBLL.save(cor);
                }
            }

            worker.ReportProgress(20);
        }

        /// <summary>
        /// Reads the Hiper tab's day box; a non-numeric value throws from int.Parse before the run
        /// starts.
        /// </summary>
        private void btnImportarXDiasHiper_Click(object sender, RoutedEventArgs e)
        {
            var dias = int.Parse(txtQtdDecimaisHiper.DisplayText);
            importarDados(dias);
        }

        /// <summary>
        /// Same as the other day buttons, but for the Sgbr tab's box.
        /// </summary>
        private void BtnImportarXDiasSgbr_Click(object sender, RoutedEventArgs e)
        {
            var dias = int.Parse(txtQtdDecimaisSgbr.DisplayText);
            importarDados(dias);
        }

        /// <summary>
        /// Shop-only copy of sizes, paged like importCores. importProdutosTransaction runs it
        /// before the products, so it also runs ahead of importGrade.
        /// </summary>
        private void importTamanhos()
        {
            for (int i = 0; i <= ShopDAL.TamanhoShopDAL.count(); i += 1000)
            {
                var fim = (i + 1000);
                strHistory = $"Buscando tamanhos de {i} até {fim}";
                worker.ReportProgress(10);
                List<Tamanho> tamanhos = ShopDAL.TamanhoShopDAL.listAll(i);

                foreach (var tamanho in tamanhos)
                {
                    strHistory = $"Gravando tamanho {tamanho.Codigo}";
                    worker.ReportProgress(10);

                    TamanhoBLL.save(tamanho);
                }
            }

            worker.ReportProgress(20);
        }

        #endregion

        #region @ProdutoGrade

        /// <summary>
        /// Copies the grade rows of one Shop product. Each row is fetched from this database by its
        /// Codigo; its product link, size and colour are then overwritten from the source and from
        /// the product's Ide. It is saved through saveComInicializacaoEstoque together with the
        /// parent product. The page count is per product and is queried again on each loop test.
        /// </summary>
        private void importGrade(Entity.Produto obj)
        {
            for (int i = 0; i <= ShopDAL.ProdutoGradeShopDAL.count(obj.Codigo); i += 1000)
            {
                var fim = (i + 1000);
                strHistory = $"Buscando grades de {i} até {fim}";
                worker.ReportProgress(10);
                List<ProdutoGrade> grades = ShopDAL.ProdutoGradeShopDAL.listAll(i, obj.Codigo);

                foreach (var grade in grades)
                {
                    var g = ProdutoGradeBLL.get(grade.Codigo);
                    g.Produto__Codigo = obj.Codigo;
                    g.Produto__Ide = obj.Ide;
                    g.Codigo = grade.Codigo;
                    g.Tamanho__Codigo = grade.Tamanho__Codigo;
                    g.Cor__Codigo = grade.Cor__Codigo;

                    strHistory = "Gravando grade " + g.Codigo;
                    worker.ReportProgress(10);

                    ProdutoGradeBLL.saveComInicializacaoEstoque(obj, g);
                }
            }

            worker.ReportProgress(20);
        }
        #endregion

        #region @SubClasse

        /// <summary>
        /// Same paging and source choice as importClasse, for the second category level, using
        /// table categoria2 for Facil. Records are saved through SubclasseBLL.saveTransaction, and
        /// with the Hiper tab it throws.
        /// </summary>
        private void importSubClasse()
        {
            Subclasse subclasse = new Subclasse();
            try
            {
                int qtd = 0;
                if (tabShopSelected) qtd = ShopDAL.SubClasseShopDAL.count();
                else if (tabFacilSelected) qtd = FacilDAL.ClassMercFacilDAL.count("categoria2");
                else if (tabSgbrSelected) qtd = SgbrDAL.SubclasseSgbrDAL.count();
                else throw new ExceptionFP("Erro ao identificar sistema de dados");

                for (int i = 0; i <= qtd; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando sub classes de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Subclasse> subclasses = new List<Subclasse>();
                    if (tabShopSelected) subclasses = ShopDAL.SubClasseShopDAL.listAll(i);
                    else if (tabFacilSelected) subclasses = FacilDAL.ClassMercFacilDAL.listAll<Subclasse>(i, 1000, "categoria2", "Cod_Categ2", "ca2Descricao");
                    else if (tabSgbrSelected) subclasses = SubclasseSgbrDAL.listAll(i);
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    foreach (var obj in subclasses)
                    {
                        subclasse = obj;
                        strHistory = $"Gravando sub classe {obj.Codigo}";
                        worker.ReportProgress(10);
                        SubclasseBLL.saveTransaction(obj);
                    }
                }

                // Clears the Shop subclass flag, so the report of 20 unticks chkSubClasse.
                this.subclasse = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Sub Classe: {subclasse.Codigo} - {subclasse.Nome}", ex);
            }
        }

        #endregion

        #region @Grupo

        /// <summary>
        /// Third category level, with only the Shop and Facil sources; any other tab throws
        /// ExceptionFP. It uses the same 1000-row paging and error wrapping as importClasse.
        /// </summary>
        private void importGrupo()
        {
            Entity.Grupo grupo = new Entity.Grupo();
            try
            {
                int qtd = 0;
                if (tabShopSelected) qtd = ShopDAL.GrupoShopDAL.count();
                else if (tabFacilSelected) qtd = FacilDAL.ClassMercFacilDAL.count("categoria3");
                else throw new ExceptionFP("Erro ao identificar sistema de dados");

                for (int i = 0; i <= qtd; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando grupo de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Grupo> grupos = new List<Entity.Grupo>();
                    if (tabShopSelected) grupos = ShopDAL.GrupoShopDAL.listAll(i);
                    else if (tabFacilSelected) grupos = FacilDAL.ClassMercFacilDAL.listAll<Entity.Grupo>(i, 1000, "categoria3", "Cod_Categ3", "ca3Descricao");
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    foreach (var obj in grupos)
                    {
                        grupo = obj;
                        strHistory = $"Gravando grupo {obj.Codigo}";
                        worker.ReportProgress(10);
                        GrupoBLL.save(obj);
                    }
                }

                // Clears the Shop group flag before the report of 20 that refreshes the
                // checkboxes.
                this.grupo = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Grupo: {grupo.Codigo} - {grupo.Nome}", ex);
            }
        }

        #endregion

        #region @Familia

        /// <summary>
        /// Fourth category level, using the Shop source or Facil table categoria4; any other tab
        /// throws. It uses the same paging, saving and error wrapping as importGrupo.
        /// </summary>
        private void importFamilia()
        {
            Familia familia = new Familia();
            try
            {
                int qtd = 0;
                if (tabShopSelected) qtd = ShopDAL.FamiliaShopDAL.count();
                else if (tabFacilSelected) qtd = FacilDAL.ClassMercFacilDAL.count("categoria4");
                else throw new ExceptionFP("Erro ao identificar sistema de dados");

                for (int i = 0; i <= qtd; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando família de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Familia> familias = new List<Familia>();
                    if (tabShopSelected) familias = ShopDAL.FamiliaShopDAL.listAll(i);
                    else if (tabFacilSelected) familias = FacilDAL.ClassMercFacilDAL.listAll<Familia>(i, 1000, "categoria4", "Cod_Categ4", "ca4Descricao");
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    foreach (var obj in familias)
                    {
                        familia = obj;
                        strHistory = $"Gravando família {obj.Codigo}";
                        worker.ReportProgress(10);
                        FamiliaBLL.save(obj);
                    }
                }

                this.familia = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Família: {familia.Codigo} - {familia.Nome}", ex);
            }
        }
        #endregion

        #region @Marca
        /// <summary>
        /// Copies brands from the Hiper, Facil or Sgbr source; with the Shop tab it throws. Each
        /// source brand is merged with the stored brand of the same Codigo. When none exists (empty
        /// Ide), the source object is saved as is. Otherwise only Nome is copied onto the stored
        /// brand, which keeps its Ide and its other stored fields.
        /// </summary>
        private void importMarca()
        {
            Entity.Marca marca = new Entity.Marca();
            try
            {
                int qtd = 0;
                if (tabHiperSelected) qtd = HiperDAL.MarcaHiperDAL.count();
                else if (tabFacilSelected) qtd = FacilDAL.MarcaFacilDAL.count();
                else if (tabSgbrSelected) qtd = MarcaSgbrDAL.count();
                else throw new ExceptionFP("Erro ao identificar sistema de dados");

                for (int i = 0; i <= qtd; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando marca de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Marca> marcas = new List<Entity.Marca>();
                    if (tabHiperSelected) marcas = HiperDAL.MarcaHiperDAL.listAll(i);
                    else if (tabFacilSelected) marcas = (List<Entity.Marca>)FacilDAL.MarcaFacilDAL.listAll(i, 1000);
                    else if (tabSgbrSelected) marcas = MarcaSgbrDAL.listAll(i);
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    foreach (var m in marcas)
                    {
                        strHistory = $"Gravando marca {m.Codigo}";
                        worker.ReportProgress(10);
                        var obj = MarcaBLL.get(m.Codigo);
                        if (obj.Ide.isEmpty()) obj = m;
                        else obj.Nome = m.Nome;
                        marca = obj;

                        MarcaBLL.save(obj);
                    }
                }

                // Clears marcaHiper whichever tab ran the import, then reports 20 so that
                // setControles refreshes the boxes of the selected tab.
                marcaHiper = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Marca: {marca.Codigo} - {marca.Nome}", ex);
            }
        }
        #endregion

        #region @ClassificacaoMercadologica
        /// <summary>
        /// Facil only: copies the classification rows that combine the four category levels. Each
        /// row is looked up by its ClasseId, SubclasseId, GrupoId and FamiliaId. When a stored row
        /// exists, it is saved again unchanged instead of the source row; only a missing
        /// combination takes the source values. The save takes the object by ref, so the variable
        /// may hold a different instance afterwards.
        /// </summary>
        private void importClassificacao()
        {
            Classificacao_Mercadologica classificacao_mercadologica = new Classificacao_Mercadologica();
            try
            {
                for (int i = 0; i <= FacilDAL.ClassMercFacilDAL.count("classificacao_mercadologica"); i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando classificacao mercadologica de {i} até {fim}";
                    worker.ReportProgress(10);
                    // No description column is given (string.Empty), only the code column
                    // Cod_Classif_Mercad.
                    List<Classificacao_Mercadologica> classificacoes = FacilDAL.ClassMercFacilDAL.listAll<Classificacao_Mercadologica>(i, 1000, "classificacao_mercadologica", "Cod_Classif_Mercad", string.Empty);

                    foreach (var obj in classificacoes)
                    {
                        strHistory = $"Gravando classificacao_mercadologica {obj.ClasseId}-{obj.SubclasseId}-{obj.GrupoId}-{obj.FamiliaId}";
                        worker.ReportProgress(10);

                        var classificacao = Classificacao_MercadologicaBLL.get(obj.ClasseId, obj.SubclasseId, obj.GrupoId, obj.FamiliaId);
                        if (classificacao.Ide.isEmpty()) classificacao = obj;
                        classificacao_mercadologica = classificacao;
                        Classificacao_MercadologicaBLL.save(ref classificacao);
                    }
                }

                // Clears the Facil flag, so the report of 20 unticks chkClassificacaoFacil.
                classificacaoFacil = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Classificação Mercadológica: Classe {classificacao_mercadologica.Classe.Codigo} - Sub {classificacao_mercadologica.Subclasse.Codigo} - Grupo {classificacao_mercadologica.Grupo.Codigo} - Familia {classificacao_mercadologica.Familia.Codigo}", ex);
            }
        }
        #endregion

        #region @Produtos

        /// <summary>
        /// Shop product import. Colours and sizes come first, then the products page by page, each
        /// followed by its grades. After that, every price table Preco1 to Preco15 and every cost
        /// table Custo1 to Custo10 goes through checkTabelaExisteAndImport. The product query
        /// receives ultimosXDias.
        /// </summary>
        private void importProdutosTransaction()
        {
            if (tabShopSelected)
            {
                this.importCores();
                this.importTamanhos();
            }

            int countProdutos = ShopDAL.ProdutoShopDAL.count();
            for (int i = 0; i <= countProdutos; i += 1000)
            {
                var fim = (i + 1000);
                strHistory = $"Buscando Produto de {i} até {fim}";
                worker.ReportProgress(10);
                List<Entity.Produto> produtos = ShopDAL.ProdutoShopDAL.listAll(i, ultimosXDias);
                // The tax classes are reloaded once per page and matched by Codigo for every
                // product of that page.
                List<Entity.ClasseImposto> classes = ClasseImpostoBLL.listAll();

                foreach (var obj in produtos)
                {
                    strHistory = "Gravando Produto " + obj.Codigo;
                    worker.ReportProgress(10);
                    #region Validação de NCM, classe de imposto e unidade
                    if (string.IsNullOrEmpty(obj.NCM))
                        obj.NCM = "99999999";
                    // A product whose tax class code is not found gets an empty ClasseImposto with
                    // Codigo 0 and then falls back to the stored class with Codigo 1. For example,
                    // source code 7 with no stored class 7 ends with class 1, while source code 3
                    // that exists keeps class 3.
                    obj.ClasseImposto = classes.FirstOrDefault(j => j.Codigo.Equals(obj.ClasseImposto.Codigo)) ?? new ClasseImposto();
                    if (obj.ClasseImposto.Codigo == 0)
                        obj.ClasseImposto = classes.FirstOrDefault(j => j.Codigo.Equals(1));

                    // Replaces the unit with the object UnidadeBLL.checkPossibilidadesUNs returns
                    // for the source unit text.
                    obj.Unidade = UnidadeBLL.checkPossibilidadesUNs(obj.Unidade.Unidade);
                    #endregion
                    ProdutoBLL.saveTransaction(obj);

                    // importGrade copies obj.Ide into each grade, so it runs after the product
                    // save.
                    if (tabShopSelected && obj.isGrade())
                        this.importGrade(obj);
                }
            }

            // Each call imports one table only when the source has rows for it. Every call other
            // than the one for Custo10 also runs the Custo10 import again at its end.
            checkTabelaExisteAndImport("Preco1");
            checkTabelaExisteAndImport("Preco2");
            checkTabelaExisteAndImport("Preco3");
            checkTabelaExisteAndImport("Preco4");
            checkTabelaExisteAndImport("Preco5");
            checkTabelaExisteAndImport("Preco6");
            checkTabelaExisteAndImport("Preco7");
            checkTabelaExisteAndImport("Preco8");
            checkTabelaExisteAndImport("Preco9");
            checkTabelaExisteAndImport("Preco10");
            checkTabelaExisteAndImport("Preco11");
            checkTabelaExisteAndImport("Preco12");
            checkTabelaExisteAndImport("Preco13");
            checkTabelaExisteAndImport("Preco14");
            checkTabelaExisteAndImport("Preco15");

            checkTabelaExisteAndImport("Custo1");
            checkTabelaExisteAndImport("Custo2");
            checkTabelaExisteAndImport("Custo3");
            checkTabelaExisteAndImport("Custo4");
            checkTabelaExisteAndImport("Custo5");
            checkTabelaExisteAndImport("Custo6");
            checkTabelaExisteAndImport("Custo7");
            checkTabelaExisteAndImport("Custo8");
            checkTabelaExisteAndImport("Custo9");
            checkTabelaExisteAndImport("Custo10");


            // Clears the Shop product flag; checkTabelaExisteAndImport has already cleared it
            // after each table that had rows.
            this.produtos = false;
            worker.ReportProgress(20);

        }

        #endregion

        #region @Clientes
        
        /// <summary>
        /// Shop clients, paged by 1000, with the count queried again in each loop test. Fantasia is
        /// cut to 50 characters, and Tipo_IE is derived from the person type and the registration.
        /// A client already stored under the same Codigo passes its Ide to the source record before
        /// the save.
        /// </summary>
        private void importClientes()
        {
            for (int i = 0; i <= ShopDAL.ClienteShopDAL.count(); i += 1000)
            {
                var fim = (i + 1000);
                strHistory = $"Buscando Cliente de {i} até {fim}";
                worker.ReportProgress(10);
                List<Entity.Cli_For> clientes = ShopDAL.ClienteShopDAL.listAll(i);

                foreach (var obj in clientes)
                {
                    obj.Fantasia = obj.Fantasia.formatMaxLenght(50);
                    strHistory = $"Gravando Cliente {obj.Codigo}";
                    worker.ReportProgress(10);

                    #region Inscrição

                    // J with ISENTO gives I, J with any other non-empty Inscricao gives C, and F
                    // gives N. A J with an empty Inscricao, or any other type, keeps the source
                    // Tipo_IE.
                    if (obj.FisicaJuridica.Equals("J") && obj.Inscricao.Equals("ISENTO")) obj.Tipo_IE = 'I'.ToString();
                    else if (obj.FisicaJuridica.Equals("J") && obj.Inscricao.Length > 0) obj.Tipo_IE = 'C'.ToString();
                    else if (obj.FisicaJuridica.Equals("F")) obj.Tipo_IE = 'N'.ToString();
                    #endregion

                    var cli_for = Cli_ForBLL.get(obj.Codigo);
                    if (cli_for.Ide.isNotEmpty()) obj.Ide = cli_for.Ide;
                    Cli_ForBLL.saveWithValidPermission(obj);
                }
            }

            this.clientes = false;
            worker.ReportProgress(20);
        }

        #endregion

        #region @Estoque
        /// <summary>
        /// Returns the price table with the given name, creating it first when the lookup comes
        /// back with an empty Ide. The Custo flag comes from the name: Custo1 is a cost table,
        /// Preco1 is not. Callers use it for the current branch's tables; for example, Custo3 and
        /// Preco3 when the logged branch Codigo is 3.
        /// </summary>
        private Entity.TabelaPreco getOrCreateTabela(string tabela)
        {
            var tp_custo = TabelaPrecoBLL.get(tabela);
            if (tp_custo.Ide.isEmpty())
            {
                tp_custo.Nome = tabela;
                tp_custo.Custo = tabela.StartsWith("Custo");
                TabelaPrecoBLL.save(tp_custo);
            }
            return tp_custo;
        }
        /// <summary>
        /// Copies one price or cost column into the matching price table for every product. The row
        /// count comes from the Shop column count or, for Facil, from the product count; with 0
        /// rows nothing is created and the method ends. Otherwise the named table is made to exist,
        /// the branch's cost and sale tables are loaded for the Facil query, and the rows are read
        /// in pages of 1000. Any tab other than Shop or Facil throws ExceptionFP.
        /// </summary>
        private void checkTabelaExisteAndImport(string tabela, bool importInativos = true)
        {
            strHistory = "Importando tabela " + tabela;
            worker.ReportProgress(10);

            int countProdutos = 0;
            if (tabShopSelected) countProdutos = ShopDAL.ProdutoShopDAL.countTabela(tabela);
            else if (tabFacilSelected) countProdutos = FacilDAL.ProdutoFacilDAL.count(importInativos);
            else throw new ExceptionFP("Erro ao identificar sistema de dados");

            if (countProdutos > 0)
            {
                // Same get-or-create step as getOrCreateTabela, written inline.
                var tp_produto = TabelaPrecoBLL.get(tabela);
                if (tp_produto.Ide.isEmpty())
                {
                    tp_produto.Nome = tabela;
                    tp_produto.Custo = tabela.StartsWith("Custo");
                    TabelaPrecoBLL.save(tp_produto);
                }

                var tp_custo = getOrCreateTabela($"Custo{Login.get.Filial.Codigo}");
                var tp_venda = getOrCreateTabela($"Preco{Login.get.Filial.Codigo}");

                for (int i = 0; i <= countProdutos; i += 1000)
                {
                    // The Shop query does not use fim; for Facil it is passed as the page size
                    // 1000.
                    int fim = 0;
                    if (tabShopSelected) fim = i + 1000;
                    else if (tabFacilSelected) fim = 1000;
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    List<Entity.Produto> produtos = new List<Entity.Produto>();
                    if (tabShopSelected) produtos = ShopDAL.ProdutoShopDAL.listByTabela(i, tabela, ultimosXDias);
                    else if (tabFacilSelected) produtos = FacilDAL.ProdutoFacilDAL.listAll(i, fim, tabela, tp_custo, tp_venda, 0, importInativos);
                    else throw new ExceptionFP("Erro ao identificar sistema de dados");

                    foreach (var p in produtos)
                    {
                        // Loads the stored product to take its Ide for a new price row. The price
                        // row itself is looked up by product code and table Ide.
                        var obj = ProdutoBLL.getOnlyProduto(p.Codigo);
                        strHistory = $"Importando Tabela: {tabela}. Produto: {p.Codigo}";
                        worker.ReportProgress(10);
                        var tabelaProduto = ProdutoPrecoBLL.get(p.Codigo, tp_produto.Ide);
                        // A price row that does not exist yet is linked here to the product and
                        // the table. An existing row keeps its links and only gets new values.
                        if (tabelaProduto.Ide.isEmpty())
                        {
                            tabelaProduto.Produto__Codigo = p.Codigo;
                            tabelaProduto.Produto__Ide = obj.Ide;
                            tabelaProduto.TabelaPreco = tp_produto;
                        }

                        tabelaProduto.DataAlteracao = DateTime.Now;
                        // Margem is copied only into the logged branch's own Preco table. For
                        // example, with branch 2, Preco2 gets both price and margin, while Preco5
                        // and Custo2 get the price alone.
                        if (tabela.Equals($"Preco{Login.get.Filial.Codigo}"))
                        {
                            tabelaProduto.Preco = p.SelectedPreco;
                            tabelaProduto.Margem = p.Margem;
                        }
                        else
                            tabelaProduto.Preco = p.SelectedPreco;

                        ProdutoPrecoBLL.save(tabelaProduto, p);
                    }
                }

                // Every table other than Custo10 ends by importing Custo10 again, so Custo10 is
                // written once for each table that has rows, plus its own call. The recursion
                // stops because the Custo10 call skips this branch.
                if (!tabela.Equals("Custo10"))
                    checkTabelaExisteAndImport($"Custo10");
                this.produtos = false;
                worker.ReportProgress(20);

            }
        }
        /// <summary>
        /// Shop stock import, done as one adjustment per branch. For each branch in
        /// FilialBLL.listAll that has source rows, a Movimento of Tipo C and Tipo_Operacao AJM is
        /// created as already effective and saved first. Each stock row is then matched to a
        /// product, and the difference between the source quantity and the current stock is passed
        /// to ajustarEstoqueTransaction with that Movimento.
        /// </summary>
        private void importEstoque()
        {
            List<Filial> filiais = FilialBLL.listAll();
            foreach (var filial in filiais)
            {
                int count = ShopDAL.EstoqueShopDAL.count(filial.Codigo);
                if (count > 0)
                {
                    var mov = new Movimento
                    {
                        Ide = Guid.NewGuid(),
                        Filial = filial,
                        Data = DateTime.Now,
                        Vendedor = Login.get.User,
                        Tipo = 'C'.ToString(),
                        Tipo_Operacao = "AJM",
                        Efetivado = true,
                        Efetivado_Data = DateTime.Now,
                        Funcionario_Efetivacao = Login.get.copyUser,
                        Save_Machine_Mac = Login.get.Machine_Mac,
                        Machine_Mac_Alteracao = Login.get.Machine_Mac
                    };
                    // The returned Movimento is kept, because it is the one passed to every
                    // ajustarEstoqueTransaction call for this branch.
                    mov = MovimentoBLL.saveTransaction(mov, true, false, true);

                    for (int i = 0; i <= count; i += 1000)
                    {
                        var fim = (i + 1000);
                        strHistory = $"Buscando estoque de {i} até {fim}";
                        worker.ReportProgress(10);
                        var estoques = ShopDAL.EstoqueShopDAL.listAll(filial.Codigo, i);

                        foreach (var eap in estoques)
                        {
                            try
                            {
                                strHistory = $"Gravando estoque de {eap.Produto}";
                                worker.ReportProgress(10);
                                var produto = new Entity.Produto();
                                // Rows with a size or a colour are looked up by the grade code;
                                // plain rows are looked up by the product code.
                                if (eap.Tamanho > 0 || eap.Cor > 0) produto = ProdutoBLL.getAllCodigoForMovimento(eap.Produto__Codigo_Grade);
                                else produto = ProdutoBLL.getAllCodigoForMovimento(eap.Produto);

                                // Skips products not found (empty Codigo) and grade products whose
                                // row has neither a size nor a colour. A non-grade product, or a
                                // row with a size or a colour, is adjusted.
                                if (!string.IsNullOrEmpty(produto.Codigo) && ((!produto.isGrade() || !eap.Tamanho.isZero()) || !eap.Cor.isZero()))
                                {
                                    var estoqueFilial = Estoque_AtualBLL.getEstoque__Qtde(eap.Filial, produto);
                                    // Worked example: a source quantity of 10 with a current stock
                                    // of 4 gives an adjustment of 6, and a source of 2 with a
                                    // current stock of 5 gives -3.
                                    eap.Qtde = eap.Qtde - estoqueFilial;
                                    Estoque_AtualBLL.ajustarEstoqueTransaction(mov, produto, eap.Qtde);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Builds a new ExceptionFP from message text only; the original
                                // exception is not attached as inner.
                                throw new ExceptionFP($"Estoque filial: {eap.Filial} - produto: {eap.Produto} - Erro: {ex.getExceptionMessage()}");
                            }
                        }
                    }
                }
            }

            estoque = false;
            // Reports 40, not 20, so OnProgressChanged does not call setControles here.
            worker.ReportProgress(40);
        }

        /// <summary>
        /// Facil stock import for the logged branch, in pages of 500. Source rows only update stock
        /// records that already exist for the product in this branch (non-empty Ide). Quantity,
        /// minimum and ideal stock are overwritten, and rows without a stored record are skipped.
        /// </summary>
        private void importEstoqueFacil(bool importInativos)
        {
            Entity.Estoque_Atual eap = new Entity.Estoque_Atual();
            try
            {
                int countEstoque = EstoqueFacilDAL.count(importInativos);
                for (int i = 0; i <= countEstoque; i += 500)
                {
                    // Here fim is the page size, passed as the count argument of listAll, not an
                    // end offset as in the Shop methods.
                    const int fim = 500;
                    int a = i;
                    strHistory = $"Buscando Estoque de {i} até {i + fim}";
                    worker.ReportProgress(10);
                    List<Entity.Estoque_Atual> estoques = EstoqueFacilDAL.listAll(i, fim, ultimosXDias, importInativos);
                    foreach (var e in estoques)
                    {
                        // a starts at the page offset and is incremented inside the message,
                        // giving a running position; for example, 501/1200 for the first row of
                        // the second page.
                        strHistory = $"Gravando Estoque {a = a + 1} /{countEstoque}: {e.Produto}";
                        worker.ReportProgress(10);
                        var obj = Estoque_AtualBLL.get(Login.get.Filial.Codigo, e.Produto);
                        if (obj.Ide.isNotEmpty())
                        {
                            obj.Qtde = e.Qtde;
                            obj.Estoque_Minimo = e.Estoque_Minimo;
                            obj.Estoque_Ideal = e.Estoque_Ideal;
                            eap = obj;
                            Estoque_AtualBLL.save(obj);
                        }
                    }
                }

                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Estoque: Codigo {eap.Produto} - Grade {eap.Produto__Codigo_Grade}", ex);
            }
        }
        #endregion

        #endregion

        #region @TabFacil

        #region @Clientes

        /// <summary>
        /// Facil clients, in pages of 500, with the count taken once. Each client has its CNPJ
        /// trimmed, its text fields cut to fixed lengths and its CNPJ formatted by getFormatCNPJ. A
        /// client already stored under the same Codigo passes its Ide to the source record before
        /// the save.
        /// </summary>
        private void importClientesFacil()
        {
            Entity.Cli_For cliente = new Entity.Cli_For();
            try
            {
                int countCliente = ClienteFacilDAL.count();
                int j = 0;
                for (int i = 0; i <= countCliente; i += 500)
                {
                    var fim = (i + 500);
                    strHistory = $"Buscando Cliente de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Cli_For> clientes = ClienteFacilDAL.listAll(i, 500);
                    foreach (var obj in clientes)
                    {
                        j++;
                        cliente = obj;
                        #region Filtra CNPJ
                        // A CNPJ longer than 14 characters loses only its first character: 15
                        // characters become 14, but 16 become 15.
                        if (obj.CNPJ.Length > 14)
                        {
                            obj.CNPJ = obj.CNPJ.Substring(1, obj.CNPJ.Length - 1);
                        }
                        #endregion

                        obj.Fantasia = obj.Fantasia.formatMaxLenght(50);
                        obj.Complemento = obj.Complemento.formatMaxLenght(30);
                        obj.Email = obj.Email.formatMaxLenght(50);
                        obj.EmailNFe = obj.EmailNFe.formatMaxLenght(50);

                        obj.CNPJ = obj.getFormatCNPJ;

                        strHistory = $"Gravando Cliente {j}/{countCliente} : {obj.Codigo}";
                        worker.ReportProgress(10);

                        var cli_for = Cli_ForBLL.get(obj.Codigo);
                        if (cli_for.Ide.isNotEmpty()) obj.Ide = cli_for.Ide;
                        Cli_ForBLL.saveWithValidPermission(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Cliente: {cliente.Codigo} - {cliente.Nome}", ex);
            }
        }

        /// <summary>
        /// Imports Facil creditors as Cli_For records under new codes. Numbering starts at
        /// Cli_ForBLL.nextCodigo() plus 100, read after importClientesFacil in worker_DoWork, and
        /// goes up by one per creditor; with nextCodigo 250, the creditors get 350, 351, 352 and so
        /// on. The source code of each creditor is replaced, and unlike the client imports there is
        /// no lookup of an existing record.
        /// </summary>
        private void importCredoresFacil()
        {
            Entity.Cli_For credor = new Entity.Cli_For();
            try
            {
                int countCredor = CredorFacilDAL.count();
                long codigoAtual = Cli_ForBLL.nextCodigo()+100;
                for (int i = 0; i <= countCredor; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando Credor de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Cli_For> credores = CredorFacilDAL.listAll(i, 1000);
                    foreach (var obj in credores)
                    {
                        credor = obj;
                        #region Filtra CNPJ

                        // Same one-character CNPJ trim as in the client imports.
                        if (obj.CNPJ.Length > 14)
                        {
                            obj.CNPJ = obj.CNPJ.Substring(1, obj.CNPJ.Length - 1);
                        }

                        #endregion

                        obj.Fantasia = obj.Fantasia.formatMaxLenght(50);
                        obj.Complemento = obj.Complemento.formatMaxLenght(30);
                        obj.Email = obj.Email.formatMaxLenght(50);
                        obj.EmailNFe = obj.EmailNFe.formatMaxLenght(50);

                        obj.Codigo = codigoAtual++;
                        strHistory = $"Gravando Credor {obj.Codigo}";
                        worker.ReportProgress(10);

                        Cli_ForBLL.saveWithValidPermission(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Credor: {credor.Codigo} - {credor.Nome}", ex);
            }
        }

        #endregion

        #region @Funcionario

        /// <summary>
        /// Facil employees, in pages of 1000. Comp is cut to 30 characters and Nome to 20 before
        /// Apelido is derived from it. Every record gets the same fixed CryptoSenha value, and
        /// saveTransaction is called with two false flags.
        /// </summary>
        private void importFuncionariosFacil()
        {
            Entity.Funcionario item = new Entity.Funcionario();
            try
            {
                int countFunc = FuncionarioFacilDAL.count();
                for (int i = 0; i <= countFunc; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando Funcionário de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Funcionario> funcionarios = FuncionarioFacilDAL.listAll(i, 1000);
                    foreach (var obj in funcionarios)
                    {
                        item = obj;
                        obj.Comp = obj.Comp.formatMaxLenght(30);
                        obj.Nome = obj.Nome.formatMaxLenght(20);
                        // Apelido is the first word of the already shortened Nome when that word
                        // has up to 10 characters, otherwise its first 10 characters; a first word
                        // of 12 letters gives the first 10 of them. An empty Nome gives an empty
                        // Apelido, since Split returns one empty element.
                        if (obj.Nome.Split(' ').Length > 0 && obj.Nome.Split(' ')[0].Length <= 10)
                            obj.Apelido = obj.Nome.Split(' ')[0];
                        else if (obj.Nome.Split(' ').Length > 0)
                            obj.Apelido = obj.Nome.Split(' ')[0].Substring(0, 10);
                        else
                            obj.Apelido = obj.Nome.Substring(0, 10);
                        obj.CryptoSenha = "senha";
                        strHistory = $"Gravando Funcionário {obj.Codigo}";
                        worker.ReportProgress(10);

                        FuncionarioBLL.saveTransaction(obj, false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Funcionário: {item.Codigo} - {item.Nome}", ex);
            }
        }

        #endregion

        #region @Recebiveis

        /// <summary>
        /// Facil receivables, in pages of 1000. A parcel is saved through
        /// Financeiro_ContaBLL.oldSave only when a client with its Cliente__Codigo exists; other
        /// parcels are skipped without an error. This is why worker_DoWork runs the Facil client
        /// import before this one.
        /// </summary>
        private void importRecebiveisFacil()
        {
            Entity.Financeiro_Conta item = new Entity.Financeiro_Conta();
            try
            {
                int countRecebiveis = RecebiveisFacilDAL.count();

                int i = 0;
                for (int j = 0; j <= countRecebiveis; j += 1000)
                {
                    var fim = (j + 1000);
                    strHistory = $"Buscando parcelas de {j} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Financeiro_Conta> parcelas = RecebiveisFacilDAL.listAll(j, 1000);
                    foreach (var obj in parcelas)
                    {
                        item = obj;
                        i++;
                        // i counts every parcel read, whether saved or skipped, against the source
                        // total.
                        strHistory = $"Gravando parcela {i}/{countRecebiveis}";
                        worker.ReportProgress(10);

                        #region Cliente

                        var cliente = Cli_ForBLL.get(obj.Cliente__Codigo);
                        if (cliente.Ide.isNotEmpty())
                        {
                            obj.Cliente = cliente;
                            Financeiro_ContaBLL.oldSave(obj);
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Cliente (Parcela): {item.Cliente__Codigo} - {item.Descricao}", ex);
            }
        }

        #endregion

        #region @ClasseImposto

        /// <summary>
        /// Facil tax classes, in pages of 1000. Each Nome is upper-cased and cut to 30 characters
        /// before ClasseImpostoBLL.save. worker_DoWork runs this right after
        /// importProdutosFacilTransaction.
        /// </summary>
        private void importClassesImpostoFacil()
        {
            Entity.ClasseImposto item = new Entity.ClasseImposto();
            try
            {
                int countClasseImposto = ClassesImpostoFacilDAL.count();

                for (int i = 0; i <= countClasseImposto; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando Classe de Imposto de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.ClasseImposto> classes = ClassesImpostoFacilDAL.listAll(i, 1000);
                    foreach (var obj in classes)
                    {
                        strHistory = $"Gravando Classe de Imposto {obj.Codigo}";
                        worker.ReportProgress(10);

                        obj.Nome = obj.Nome.ToUpper().formatMaxLenght(30);
                        item = obj;
                        ClasseImpostoBLL.save(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ExceptionFP($"Classe imposto: {item.Codigo} - {item.Nome}", ex);
            }
        }

        #endregion

        #region @Produto

        /// <summary>
        /// Facil products, in pages of 500. The logged branch's Custo and Preco tables are created
        /// if needed and passed to the DAL with each page request, along with ultimosXDias.
        /// importInativos widens both the count and the query to inactive products. Each product
        /// gets a default NCM, tax class and sale unit before saveTransaction(obj, true, false).
        /// </summary>
        private void importProdutosFacilTransaction(bool importInativos)
        {
            Entity.Produto item = new Entity.Produto();
            try
            {
                int count = ProdutoFacilDAL.count(importInativos);

                var tp_custo = getOrCreateTabela($"Custo{Login.get.Filial.Codigo}");
                var tp_venda = getOrCreateTabela($"Preco{Login.get.Filial.Codigo}");

                for (int i = 0; i <= count; i += 500)
                {
                    int fim = 500;
                    int a = i;
                    strHistory = $"Buscando Produto de {i} até {i + fim}";
                    worker.ReportProgress(10);
                    List<Entity.Produto> produtos = ProdutoFacilDAL.listAll(i, fim, string.Empty, tp_custo, tp_venda, ultimosXDias, importInativos);
                    foreach (var obj in produtos)
                    {
                        strHistory = $"Gravando Produto {a = a + 1}/{count}: {obj.Codigo}";
                        worker.ReportProgress(10);
                        #region Validação de NCM, classe de imposto e unidade
                        if (string.IsNullOrEmpty(obj.NCM))
                            obj.NCM = "99999999";
                        // Codigo 0 means no class came from the source; class 1 is then fetched
                        // from this database.
                        if (obj.ClasseImposto.Codigo == 0) obj.ClasseImposto = ClasseImpostoBLL.getByCodigo(1);

                        // An empty unit becomes UN. The unit is first looked up by name, and
                        // checkPossibilidadesUNs is used only when that finds nothing (empty Ide).
                        // The result's Ide becomes Unidade_Venda__Ide, while obj.Unidade itself is
                        // not replaced, unlike in the Shop, Hiper and Sgbr imports.
                        if (string.IsNullOrEmpty(obj.Unidade.Unidade)) obj.Unidade.Unidade = "UN";
                        var un = new Entity.Unidades();
                        un = UnidadeBLL.getUnidade(obj.Unidade.Unidade);
                        if (un.Ide.isEmpty()) un = UnidadeBLL.checkPossibilidadesUNs(obj.Unidade.Unidade);
                        obj.Unidade_Venda__Ide = un.Ide;
                        #endregion

                        item = obj;

                        ProdutoBLL.saveTransaction(obj, true, false);
                    }
                }
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new ExceptionFP("Produto: " + item.Codigo + " - " + item.Nome, ex);
            }
        }

        #endregion

        #endregion

        #region @TabHiper

        #region @Clientes

        /// <summary>
        /// Hiper clients, with the same CNPJ trim, length cuts, getFormatCNPJ call and Ide reuse as
        /// importClientesFacil. The loop steps by 500, but listAll receives only the offset, not a
        /// page size. At the end it clears clientesHiper and reports 20.
        /// </summary>
        private void importClientesHiper()
        {
            try
            {
                int countCliente = ClienteHiperDAL.count();
                int j = 0;
                for (int i = 0; i <= countCliente; i += 500)
                {
                    var fim = (i + 500);
                    strHistory = $"Buscando Cliente de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Cli_For> clientes = ClienteHiperDAL.listAll(i);
                    foreach (var obj in clientes)
                    {
                        j++;
                        #region Filtra CNPJ
                        if (obj.CNPJ.Length > 14)
                        {
                            obj.CNPJ = obj.CNPJ.Substring(1, obj.CNPJ.Length - 1);
                        }
                        #endregion

                        obj.Fantasia = obj.Fantasia.formatMaxLenght(50);
                        obj.Complemento = obj.Complemento.formatMaxLenght(30);
                        obj.Email = obj.Email.formatMaxLenght(50);
                        obj.EmailNFe = obj.EmailNFe.formatMaxLenght(50);

                        obj.CNPJ = obj.getFormatCNPJ;

                        strHistory = $"Gravando Cliente {j}/{countCliente} : {obj.Codigo}";
                        worker.ReportProgress(10);

                        var cli_for = Cli_ForBLL.get(obj.Codigo);
                        if (cli_for.Ide.isNotEmpty()) obj.Ide = cli_for.Ide;
                        Cli_ForBLL.saveWithValidPermission(obj);
                    }

                }

                clientesHiper = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region @Estoque

        /// <summary>
        /// Hiper stock for the logged branch, with offsets stepping by 500. Only stock records that
        /// already exist are updated, with quantity, minimum and ideal values. Failures are
        /// rethrown as a plain Exception carrying only the message text of the original.
        /// </summary>
        private void importEstoqueHiper()
        {
            try
            {
                int countEstoque = EstoqueHiperDAL.count();
                for (int i = 0; i <= countEstoque; i += 500)
                {
                    const int fim = 500;
                    int j = i;
                    strHistory = $"Buscando Estoque de {i} até {i + fim}";
                    worker.ReportProgress(10);
                    List<Entity.Estoque_Atual> estoques = EstoqueHiperDAL.listAll(i);
                    foreach (var e in estoques)
                    {
                        // j starts at the page offset and is incremented inside the message, so it
                        // counts rows across pages.
                        strHistory = $"Gravando Estoque {j = j + 1}/{countEstoque}: {e.Produto}";
                        worker.ReportProgress(10);
                        var obj = Estoque_AtualBLL.get(Login.get.Filial.Codigo, e.Produto);
                        if (obj.Ide.isNotEmpty())
                        {
                            obj.Qtde = e.Qtde;
                            obj.Estoque_Minimo = e.Estoque_Minimo;
                            obj.Estoque_Ideal = e.Estoque_Ideal;

                            Estoque_AtualBLL.save(obj);
                        }
                    }
                }

                estoqueHiper = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.getExceptionMessage());
            }
        }

        #endregion

        #region @Recebiveis

        /// <summary>
        /// Hiper receivables, with offsets stepping by 1000. As with Facil, a parcel is saved only
        /// when its client code already exists, and failures are rethrown with their message text
        /// only.
        /// </summary>
        public void importRecebiveisHiper()
        {
            try
            {
                int countRecebiveis = RecebiveisHiperDAL.count();

                int i = 0;
                for (int j = 0; j <= countRecebiveis; j += 1000)
                {
                    var fim = (j + 1000);
                    strHistory = $"Buscando parcelas de {j} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Financeiro_Conta> parcelas = RecebiveisHiperDAL.listAll(j);
                    foreach (var obj in parcelas)
                    {
                        i++;
                        strHistory = $"Gravando parcela {i}/{countRecebiveis}";
                        worker.ReportProgress(10);

                        #region Cliente

                        var cliente = Cli_ForBLL.get(obj.Cliente__Codigo);
                        if (cliente.Ide.isNotEmpty())
                        {
                            obj.Cliente = cliente;
                            Financeiro_ContaBLL.oldSave(obj);
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.getExceptionMessage());
            }
        }

        #endregion

        #region @Produto

        /// <summary>
        /// Hiper products, with offsets stepping by 1000. The branch's Custo and Preco tables are
        /// created if needed and passed to the DAL along with ultimosXDias. A missing NCM, tax
        /// class or unit gets a default before ProdutoBLL.saveTransaction.
        /// </summary>
        private void importProdutosHiperTransaction()
        {
            try
            {
                int countProdutos = ProdutoHiperDAL.count();

                var tp_custo = getOrCreateTabela($"Custo{Login.get.Filial.Codigo}");
                var tp_venda = getOrCreateTabela($"Preco{Login.get.Filial.Codigo}");

                for (int i = 0; i <= countProdutos; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando Produto de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Produto> produtos = ProdutoHiperDAL.listAll(i, tp_custo, tp_venda, ultimosXDias);

                    foreach (var obj in produtos)
                    {
                        strHistory = "Gravando Produto " + obj.Codigo;
                        worker.ReportProgress(10);
                        #region Validação de NCM, classe de imposto e unidade

                        if (string.IsNullOrEmpty(obj.NCM))
                            obj.NCM = "99999999";
                        // Unlike the Shop and Facil imports, only the Codigo of the existing
                        // ClasseImposto object is set to 1; no stored class is fetched.
                        if (obj.ClasseImposto.Codigo == 0) obj.ClasseImposto.Codigo = 1;

                        if (string.IsNullOrEmpty(obj.Unidade.Unidade)) obj.Unidade.Unidade = "UN";
                        // An empty unit becomes UN before checkPossibilidadesUNs returns the unit
                        // object that replaces obj.Unidade.
                        obj.Unidade = UnidadeBLL.checkPossibilidadesUNs(obj.Unidade.Unidade);
                        #endregion

                        ProdutoBLL.saveTransaction(obj);

                    }
                }

                produtosHiper = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.getExceptionMessage());
            }
        }

        #endregion

        #endregion

        #region @TabSgbr

        #region @Clientes

        /// <summary>
        /// Sgbr clients, with the same CNPJ trim and field cuts as the other client imports. The
        /// CNPJ only has its spaces removed instead of going through getFormatCNPJ. An existing
        /// client with the same Codigo gives its Ide to the source record.
        /// </summary>
        private void importClientesSgbr()
        {
            try
            {
                int countCliente = ClienteSgbrDAL.count();
                int j = 0;
                for (int i = 0; i <= countCliente; i += 500)
                {
                    var fim = i + 500;
                    strHistory = $"Buscando Cliente de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Cli_For> clientes = ClienteSgbrDAL.listAll(i);
                    foreach (var obj in clientes)
                    {
                        j++;
                        #region Filtra Cpf Cnpj

                        if (obj.CNPJ.Length > 14) obj.CNPJ = obj.CNPJ.Substring(1, obj.CNPJ.Length - 1);

                        obj.Fantasia = obj.Fantasia.formatMaxLenght(50);
                        obj.Complemento = obj.Complemento.formatMaxLenght(30);
                        obj.Email = obj.Email.formatMaxLenght(50);
                        obj.EmailNFe = obj.EmailNFe.formatMaxLenght(50);

                        obj.CNPJ = obj.CNPJ.Replace(" ", "");

                        #endregion

                        strHistory = $"Gravando Cliente {j}/{countCliente} : {obj.Codigo}";
                        worker.ReportProgress(10);

                        var cli_for = Cli_ForBLL.get(obj.Codigo);
                        if (cli_for.Ide != Guid.Empty) obj.Ide = cli_for.Ide;
                        Cli_ForBLL.saveWithValidPermission(obj);
                    }
                }

                clientesSgbr = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region @Produtos

        /// <summary>
        /// Sgbr products, following the same flow as the Hiper import, with a running counter j for
        /// the message.
        /// </summary>
        private void importProdutosSgbrTransaction()
        {
            try
            {
                int countProdutos = ProdutoSgbrDAL.count();
                int j = 0;

                var tp_custo = getOrCreateTabela($"Custo{Login.get.Filial.Codigo}");
                var tp_venda = getOrCreateTabela($"Preco{Login.get.Filial.Codigo}");

                for (int i = 0; i <= countProdutos; i += 1000)
                {
                    var fim = (i + 1000);
                    strHistory = $"Buscando Produto de {i} até {fim}";
                    worker.ReportProgress(10);
                    List<Entity.Produto> produtos = ProdutoSgbrDAL.listAll(i, tp_custo, tp_venda, ultimosXDias);

                    foreach (var obj in produtos)
                    {
                        j++;
                        strHistory = $"Gravando Produto {j} de {countProdutos}, Cod: {obj.Codigo}";
                        worker.ReportProgress(10);
                        #region Validação de NCM, classe de imposto e unidade

                        if (string.IsNullOrEmpty(obj.NCM))
                            obj.NCM = "99999999";

                        if (obj.ClasseImposto.Codigo == 0) obj.ClasseImposto.Codigo = 1;

                        // For an empty unit, UNID is the text given to checkPossibilidadesUNs, not
                        // UN as in the Facil and Hiper imports.
                        if (string.IsNullOrEmpty(obj.Unidade.Unidade)) obj.Unidade.Unidade = "UNID";
                        obj.Unidade = UnidadeBLL.checkPossibilidadesUNs(obj.Unidade.Unidade);
                        #endregion

                        ProdutoBLL.saveTransaction(obj);
                    }
                }

                produtosSgbr = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.getExceptionMessage());
            }
        }

        #endregion

        #region @Estoque

        /// <summary>
        /// Sgbr stock, with offsets stepping by 500. Only stock records that already exist for the
        /// logged branch are updated; rows for products without one are skipped.
        /// </summary>
        private void importEstoqueSgbr()
        {
            try
            {
                int countEstoque = EstoqueSgbrDAL.count();
                int i = 0;
                for (int j = 0; j <= countEstoque; j += 500)
                {
                    const int fim = 500;
                    strHistory = "Buscando Estoque de " + j + " até " + (j + fim);
                    worker.ReportProgress(10);
                    List<Entity.Estoque_Atual> estoques = EstoqueSgbrDAL.listAll(j);
                    foreach (var obj in estoques)
                    {
                        // ++i increments before the concatenation, so the first row shows 1/total.
                        strHistory = "Gravando Estoque " + ++i + "/" + countEstoque + ": " + obj.Produto;
                        worker.ReportProgress(10);

                        var estoque = Estoque_AtualBLL.get(Login.get.Filial.Codigo, obj.Produto);
                        if (estoque.Ide != Guid.Empty)
                        {
                            estoque.Qtde = obj.Qtde;
                            estoque.Estoque_Minimo = obj.Estoque_Minimo;
                            estoque.Estoque_Ideal = obj.Estoque_Ideal;

                            Estoque_AtualBLL.save(estoque);
                        }
                    }
                }

                estoqueSgbr = false;
                worker.ReportProgress(20);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Sgbr receivables, using the same client-existence rule as the other receivable imports.
        /// Failures are rethrown with their message text only.
        /// </summary>
        public void importRecebiveisSgbr()
        {
            try
            {
                int countRecebiveis = RecebiveisSgbrDAL.count();

                int i = 0;
                for (int j = 0; j <= countRecebiveis; j += 1000)
                {
                    var fim = (j + 1000);
                    strHistory = "Buscando parcelas de " + j + " até " + fim;
                    worker.ReportProgress(10);
                    List<Entity.Financeiro_Conta> parcelas = RecebiveisSgbrDAL.listAll(j);
                    foreach (var obj in parcelas)
                    {
                        i++;
                        strHistory = "Gravando parcela " + i + "/" + countRecebiveis;
                        worker.ReportProgress(10);

                        #region Cliente

                        var cliente = Cli_ForBLL.get(obj.Cliente__Codigo);
                        if (cliente.Ide != Guid.Empty)
                        {
                            obj.Cliente = cliente;
                            Financeiro_ContaBLL.oldSave(obj);
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.getExceptionMessage());
            }
        }

        #endregion

        #endregion

        #endregion

        private void btnSelecionarTodos_Click(object sender, RoutedEventArgs e)
        {
            SelecionaTodos(true);
        }

        private void btnDeselecionarTodos_Click(object sender, RoutedEventArgs e)
        {
            SelecionaTodos(false);
        }

        /// <summary>
        /// Sets the flag fields of the visible tab, then writes them to that tab's checkboxes
        /// through setControles. On the Facil tab, estoqueFacil is not changed, so its box gets
        /// back whatever value that field last held.
        /// </summary>
        private void SelecionaTodos(bool seleciona)
        {
            if (tabShop.IsSelected)
            {
                classe = seleciona;
                subclasse = seleciona;
                grupo = seleciona;
                familia = seleciona;
                produtos = seleciona;
                clientes = seleciona;
                estoque = seleciona;
            }
            else if (tabFacil.IsSelected)
            {
                clientesFacil = seleciona;
                produtosFacil = seleciona;
                produtosInativosFacil = seleciona;
                classeFacil = seleciona;
                subclasseFacil = seleciona;
                grupoFacil = seleciona;
                familiaFacil = seleciona;
                marcaFacil = seleciona;
                classificacaoFacil = seleciona;
                funcionariosFacil = seleciona;
                recebiveisFacil = seleciona;
            }
            else if (tabHiper.IsSelected)
            {
                // A chained assignment: all five Hiper flags take the same value.
                recebiveisHiper = estoqueHiper = clientesHiper = produtosHiper = marcaHiper = seleciona;
            }
            else if (tabSgbr.IsSelected)
            {
                recebiveisSgbr = estoqueSgbr = clientesSgbr = produtosSgbr = seleciona;
            }
            setControles();
        }

        /// <summary>
        /// Copies the flag fields onto the checkboxes of the tab selected at call time, read on the
        /// UI thread. It is called after SelecionaTodos and on every progress report of 20, which
        /// is how a finished import step unticks its box once its flag is cleared. Boxes of other
        /// tabs are left as they are.
        /// </summary>
        private void setControles()
        {
            if (tabShop.IsSelected)
            {
                chkClasse.IsChecked = classe;
                chkSubClasse.IsChecked = subclasse;
                chkGrupo.IsChecked = grupo;
                chkFamilia.IsChecked = familia;
                chkProduto.IsChecked = produtos;
                chkCliente.IsChecked = clientes;
                chkEstoque.IsChecked = estoque;
            }
            else if (tabFacil.IsSelected)
            {
                chkProdutosFacil.IsChecked = produtosFacil;
                chkProdutosInativosFacil.IsChecked = produtosInativosFacil;
                chkClienteFacil.IsChecked = clientesFacil;
                chkClasseFacil.IsChecked = classeFacil;
                chkSubClasseFacil.IsChecked = subclasseFacil;
                chkGrupoFacil.IsChecked = grupoFacil;
                chkFamiliaFacil.IsChecked = familiaFacil;
                chkMarcaFacil.IsChecked = marcaFacil;
                chkClassificacaoFacil.IsChecked = classificacaoFacil;
                chkFuncionariosFacil.IsChecked = funcionariosFacil;
                chkRecebiveisFacil.IsChecked = recebiveisFacil;
                chkEstoqueFacil.IsChecked = estoqueFacil;
            }
            else if (tabHiper.IsSelected)
            {
                chkMarcaHiper.IsChecked = marcaHiper;
                chkProdutoHiper.IsChecked = produtosHiper;
                chkEstoqueHiper.IsChecked = estoqueHiper;
                chkClienteHiper.IsChecked = clientesHiper;
                chkRecebiveisHiper.IsChecked = recebiveisHiper;
            }
            else if (tabSgbr.IsSelected)
            {
                chkProdutoSgbr.IsChecked = produtosSgbr;
                chkEstoqueSgbr.IsChecked = estoqueSgbr;
                chkClienteSgbr.IsChecked = clientesSgbr;
                chkRecebiveisSgbr.IsChecked = recebiveisSgbr;
            }
        }

        #region @Eventos

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. The percentage acts as a signal, not
        /// a measure: the values sent are 1, 10, 20, 40 and 100, and only 20 triggers setControles.
        /// The label always gets the current strHistory.
        /// </summary>
        void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lliProgresso.Label = strHistory;
                if (e.ProgressPercentage == 20) this.setControles();
                App.DoEvents();
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Enables or disables every button that can start a run or change the selection;
        /// checkboxes and tabs are not touched here.
        /// </summary>
        private void buttonsActivate(bool ativo)
        {
            btnImportar.IsEnabled = ativo;
            btnImportarXDiasShop.IsEnabled = ativo;
            btnImportarXDias.IsEnabled = ativo;
            btnImportarXDiasHiper.IsEnabled = ativo;
            btnImportarXDiasSgbr.IsEnabled = ativo;
            btnDeselecionarTodos.IsEnabled = ativo;
            btnSelecionarTodos.IsEnabled = ativo;
        }

        /// <summary>
        /// Runs on the UI thread after worker_DoWork returns. The buttons and the progress item are
        /// restored first. Then either the ResultStory dialog lists the errors collected in erros,
        /// as a modal window, or bStatus reports that the process finished.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonsActivate(true);
            lliProgresso.Visibility = Visibility.Hidden;

            if (erros.Count > 0)
            {
                ResultStory s = new ResultStory(erros);
                s.ShowDialog();
            }
            else bStatus.Content = "Processo finalizado";
        }
        #endregion
    }
}
