/*
 * Drives a window for settling a loan movement (MovimentoEmprestimo) in either the outgoing or the
 * incoming direction. The user picks a client and a date range and searches movements in a grid
 * that loads page by page. Selected movements are added to the settlement, their quantities are
 * edited on the products tab, and then a seller, a sale or purchase operation and a return
 * operation are set on the final tab, where the movements are generated and the settlement is
 * completed. Every step reads and writes the static selObj and its companions, and refreshes the
 * grids from selObj.ListAcertos. initializeWindow must run before clearForm or
 * fillEmprestimoEfetivado, because those use the controls and the config that it sets up.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using MibeVio.CRM;
using MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.Estoque;
using MibeVio.Estoque.EntradaUIs;
using MibeVio.Estoque.ProdutoUIs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Xpf.Data;
using static BLL.MovimentoEmprestimoBLL;

namespace MibeVio.Comercial.AcertoEmprestimoUIs {
    public partial class AcertoEmprestimoUI : DevExpress.Xpf.Core.ThemedWindow {

        #region Variables
        /// <summary>
        /// These fields are static, so they are shared by every open instance of this window and
        /// keep their values after it closes. The second constructor depends on this: it sets
        /// selObj before initializeWindow runs. A new window built with the first constructor
        /// starts with a new selObj and the other fields as the last window left them until
        /// clearForm resets the fields.
        /// </summary>
        private static MovimentoEmprestimo selObj                         = new MovimentoEmprestimo();
        private static Entity.Cli_For selCliFor                           = new Entity.Cli_For();
        private static Entity.Funcionario selFuncionario                  = new Entity.Funcionario();
        private static Entity.Produto selProduto                          = new Entity.Produto();
        /// <summary>
        /// Starts as the outgoing type and is set again by setupTipoOperacao for each window. It is
        /// static because the static FetchRows passes it to the movement search and can only read
        /// static fields.
        /// </summary>
        private static Operacao.TIPO selTipoOperacao                      = Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA_CONTA_CORRENTE;
        private static Operacao selOpVendaCompra                          = new Operacao();
        private static Operacao selOpDevolucao                            = new Operacao();
        /// <summary>
        /// Sequence filter for the movement search. updateForSearch writes it and FetchRows reads
        /// it on every page request, so a later edit of the text box has no effect until Buscar is
        /// pressed again.
        /// </summary>
        private static int selSeqMovSearch                                = 0;
        /// <summary>
        /// Search date range, set in updateForSearch and clearForm. It is read by the static
        /// FetchRows for every page, so it must be assigned before the grid's source asks for rows.
        /// </summary>
        private static DateRange selDateRange;
        /// <summary>
        /// Tells the search which date of the movement to filter on. updateForSearch takes it from
        /// the index of cbxTipoData.
        /// </summary>
        private static MovimentoEmprestimo.DATA_FILTRO selTipoData;
        /// <summary>
        /// Direction chosen by the constructor. It picks the operation type, the window labels, the
        /// direction used in operation searches and whether SaidaUI or EntradaUI opens a generated
        /// movement.
        /// </summary>
        private Operacao.ENTRADA_SAIDA selTipoEntradaOuSaida              = Operacao.ENTRADA_SAIDA.SAIDA;
        /// <summary>
        /// Operation type that the sale or purchase operation search and lookup are limited to.
        /// setupTipoOperacao switches it to COMPRA for the incoming direction.
        /// </summary>
        private Operacao.TIPO searchTipoOperacao                          = Operacao.TIPO.VENDA;
        /// <summary>
        /// Operation type that the return operation search and lookup are limited to. It follows
        /// the direction in setupTipoOperacao.
        /// </summary>
        private Operacao.TIPO searchTipoOperacaoDevolucao                 = Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA_DEVOLUCAO;
        /// <summary>
        /// A concrete delegate type is needed so that the anonymous methods handed to
        /// Dispatcher.BeginInvoke can be cast to a Delegate.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion

        #region Declarations
        /// <summary>
        /// Replaced by the stored configuration in initializeWindow and by the dialog's config in
        /// callOpenConfiguracao. getOperacoesFromConfig reads its default operation codes.
        /// </summary>
        AcertoEmprestimoConfig config                                = new AcertoEmprestimoConfig();
        /// <summary>
        /// Filter options passed to every ProdutoSearchUI this window opens.
        /// </summary>
        Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(false, false, false, false);
        #endregion

        #region Binding Properties 
        /// <summary>
        /// Settlement rows shown in the products tab. The code replaces the whole collection from
        /// selObj.ListAcertos instead of editing it, and the grid is bound to an ordered query over
        /// it, not to the collection itself.
        /// </summary>
        public virtual ObservableCollection<MovimentoEmprestimoAcerto> items { get; set; } = new ObservableCollection<MovimentoEmprestimoAcerto>();
        #endregion

        #region Constructors
        /// <summary>
        /// Opens an empty settlement for the given direction. selObj is replaced before
        /// initializeWindow so that its Tipo check runs on the new object, and clearForm then
        /// resets the rest of the shared state and fills the form from config defaults.
        /// </summary>
        public AcertoEmprestimoUI(Operacao.ENTRADA_SAIDA tipoEntradaOuSaida)
        {
            selTipoEntradaOuSaida = tipoEntradaOuSaida;
            selObj = new MovimentoEmprestimo();

            initializeWindow();
            clearForm();
            Entity.Extensions.fillShortcutData(cbShortcutData);
        }

        /// <summary>
        /// Opens an existing settlement. The client is taken from the sale movement, or from the
        /// return movement when no sale was generated (empty MovimentoVenda.Ide). clearForm is not
        /// called, so fillEmprestimoEfetivado fills the seller, the operations and the grids from
        /// the loaded object.
        /// </summary>
        public AcertoEmprestimoUI( MovimentoEmprestimo movEmprestimo, Operacao.ENTRADA_SAIDA tipoEntradaOuSaida)
        {
            selTipoEntradaOuSaida = tipoEntradaOuSaida;

            selObj       = movEmprestimo;
            selCliFor    = movEmprestimo.MovimentoVenda.Ide.isEmpty() ? movEmprestimo.MovimentoDevolvido.Cli_For : movEmprestimo.MovimentoVenda.Cli_For;

            initializeWindow();
            fillEmprestimoEfetivado();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Order matters here. The Tipo check throws before any control is created, and the user,
        /// bridge-mode and permission checks can throw before the access log is written.
        /// setupTipoOperacao writes to labels and columns, so it must come after
        /// InitializeComponent. The config is loaded last because clearForm reads it right after
        /// the constructor calls this method.
        /// </summary>
        private void initializeWindow()
        {
            if (selObj.Tipo.isNotZero()) throw new ExceptionFP("Não existe movimento empréstimo vinculado ao acerto.");

            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.AcertoEmprestimo);
            LogBLL.save(Tipo.ACESSOU, Tela.AcertoEmprestimo.logAcessou(), Tela.AcertoEmprestimo);
            setupTipoOperacao();

            config = AcertoEmprestimoConfigBLL.get();
        }

        /// <summary>
        /// Only applies when the settlement still has pending items. An empty acerto date opens the
        /// Efetivar tab, shows the date field and throws. A date before today also throws. Both
        /// sides are compared with .Date, so a date equal to today passes at any hour, and
        /// yesterday fails.
        /// </summary>
        private void validDataAcerto() {
            if (selObj.hasAnyPendente && txtDataAcerto.getDateTimeValue().isDefaultDate()) {
                tabItemEfetivar.IsSelected = true;
                layDataNovoAcerto.Visibility = Visibility.Visible;
                // Focus is queued at ContextIdle so that it runs after the tab switch and layout
                // change have been processed and after the exception below has reached the caller.
                base.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (SimpleDelegate)delegate () {
                    txtDataAcerto.Focus();
                });

                throw new ExceptionFP("Informe a data do novo acerto para os itens pendentes.");
            }

            if (selObj.hasAnyPendente && DateTime.Now.Date > txtDataAcerto.getDateTimeValue().Date) {
                base.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (SimpleDelegate)delegate () {
                    txtDataAcerto.Focus();
                });

                throw new ExceptionFP("A data não pode ser menor que a data atual.");
            }
        }

        /// <summary>
        /// Copies the seller, the acerto date and the current grid rows into selObj, then hands it
        /// to efetivaEmprestimo. selObj is reloaded by Ide so the form shows the stored state. If
        /// efetivaEmprestimo throws, the reload and refresh are skipped and the callers put the
        /// message in the status bar.
        /// </summary>
        private void callEfetivar() {
            selObj.UsuarioAcerto = selFuncionario;
            selObj.DataAcerto    = txtDataAcerto.toDateTime();
            selObj.ListAcertos   = items.ToList();

            efetivaEmprestimo(selObj);

            selObj = MovimentoEmprestimoBLL.get(selObj.Ide);

            fillEmprestimoEfetivado();
            bStatus.Content = "Movimento empréstimo efetivado com sucesso.";
        }

        /// <summary>
        /// Collapses every optional group first and then reveals each group only for the data it
        /// holds. Operations appear if anything was sold or returned, and the new-date field
        /// appears while items are pending on a settlement that is not completed.
        /// </summary>
        private void setVisibilityOperacoesAndDataAcerto() {
            grpOpVenda.Visibility           =
            grpOpDevolucao.Visibility       =
            layDataNovoAcerto.Visibility    =
            lygOperacoes.Visibility         =
            btnOkNovoVencimento.Visibility  = Visibility.Collapsed;

            lygVendedor.Visibility = Visibility.Visible;

            if (selObj.ListAcertosVendidos.Any()) {
                grpOpVenda.Visibility    =
                lygOperacoes.Visibility  = Visibility.Visible;
            }

            if (selObj.ListAcertosDevolvidos.Any()) {
                grpOpDevolucao.Visibility =
                lygOperacoes.Visibility   = Visibility.Visible;
            }

            if (selObj.hasAnyPendente && !selObj.Efetivado && (selObj.hasVendaPendente || selObj.hasDevolucaoPendente || selObj.hasAnyPendente)) layDataNovoAcerto.Visibility = Visibility.Visible;

            // Example: nothing was sold or returned, all items are still pending and the
            // settlement is not completed. Efetivar and the seller group are hidden and only the
            // button that saves a new due date remains.
            if (!selObj.ListAcertosDevolvidos.Any()  && !selObj.ListAcertosVendidos.Any() && !selObj.Efetivado && selObj.hasAnyPendente) {
                biEfetivar.IsVisible = false;
                lygVendedor.Visibility = Visibility.Collapsed;
                btnOkNovoVencimento.Visibility = Visibility.Visible;
            }
                
        }

        /// <summary>
        /// validEditEmprestimo runs first, so if it throws, the tabs stay as they were. Moving
        /// forward locks product editing and opens the Efetivar tab. Moving back unlocks editing,
        /// returns to the products tab and clears the acerto date so it is not carried into the
        /// next pass.
        /// </summary>
        private void callProsseguirOrRetornar(bool enable) {
            validEditEmprestimo(selObj);

            if (enable) {
                // Chained assignments run right to left, so every target on the line gets the same
                // literal.
                biProsseguir.IsVisible      =  tblViewProduto.AllowEditing = false;
                biRetornar.IsVisible        =  tabItemEfetivar.IsSelected  = tabItemEfetivar.IsEnabled     =  biEfetivar.IsVisible = true;
                
                setVisibilityOperacoesAndDataAcerto();
            }
            else {
                biRetornar.IsVisible    =  tabItemEfetivar.IsSelected = tabItemEfetivar.IsEnabled = biEfetivar.IsVisible = false;
                biProsseguir.IsVisible  =  tblViewProduto.AllowEditing = tabItemProdutos.IsSelected = true;
                txtDataAcerto.Clear();
            }
        }
        #endregion

        #region Functions - AddRemove
        /// <summary>
        /// The Ide column of each selected movement row is passed to addMovToAcerto, and the
        /// products grid is then rebuilt from selObj.ListAcertos. When the first items arrive, the
        /// client group is disabled and the products tab and Prosseguir become available.
        /// callRemoveMovFromAcerto reverses this once the list is empty again.
        /// </summary>
        private void callAddMovToAcerto() {
            bStatus.Content = string.Empty;

            validAddMov();
            validSelectedRow();

            addMovToAcerto(selObj, gcMovimento.listGuidFromSelectedRows("Ide"));

            fillGridProdutos();

            if (items.Any() && !tabItemProdutos.IsEnabled) {
                lgCliFor.IsEnabled                       = false;
                tabItemProdutos.IsEnabled                = true;
                biProsseguir.IsVisible                   = true;
            }

            tabItemProdutos.IsSelected = true;
            bStatus.Content = "Movimento(s) incluido(s) no acerto.";
        }

        /// <summary>
        /// validAddMov(true) also requires at least one existing acerto row. After removal, the
        /// products grid is rebuilt from selObj.ListAcertos. If rows remain the products tab is
        /// shown, and if none remain the window returns to the client-selection state.
        /// </summary>
        private void callRemoveMovFromAcerto() {
            bStatus.Content = string.Empty;

            validAddMov(true);
            validSelectedRow();           

            delMovimentoFromAcerto(selObj, gcMovimento.listGuidFromSelectedRows("Ide"));
            items = new ObservableCollection<MovimentoEmprestimoAcerto>(selObj.ListAcertos);

            fillGridProdutos();

            if (!items.Any() && tabItemProdutos.IsEnabled) {
                lgCliFor.IsEnabled                       = true;
                tabItemProdutos.IsEnabled                = false;
                biProsseguir.IsVisible                   = false;
            }else tabItemProdutos.IsSelected = true;

            bStatus.Content = "Movimento(s) removido(s) do acerto.";
        }

        /// <summary>
        /// The dialog is modal, and its config replaces the current one however it was closed.
        /// Default operations are reloaded into the fields only while selObj can still be edited,
        /// so a completed settlement keeps the operations of its stored movements.
        /// </summary>
        private void callOpenConfiguracao() {
            using (AcertoEmprestimo_ConfigUI ui = new AcertoEmprestimo_ConfigUI(selTipoOperacao)) {
                ui.ShowDialog();

                config = ui.config;

                if (selObj.CanEdit) {
                    getOperacoesFromConfig();
                    fillOperacaoVendaCompra();
                    fillOperacaoDevolucao();
                }
            }
        }

        private void callClose() {
            if (resultMsgBox()) Close();
        }
        #endregion

        #region Events
        //Window
        private void DXRibbonWindow_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Ctrl+G is marked handled so the key goes no further. F3 and F4 only act while the
            // matching ribbon item is visible. Any exception from the chosen action is shown in
            // the status bar instead of propagating.
            try {
                if (e.Key == Key.G && Keyboard.Modifiers == ModifierKeys.Control) {
                    e.Handled = true;
                    callOpenConfiguracao();
                }
                else if (e.Key == Key.F2) callEfetivar();
                else if (biProsseguir.IsVisible && e.Key == Key.F3) callProsseguirOrRetornar(true);
                else if (biRetornar.IsVisible && e.Key == Key.F4) callProsseguirOrRetornar(false);
                else if (e.Key == Key.F5) callClearForm();
                else if (e.Key == Key.F12) callClose();
                
             }catch (Exception ex){
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void  biEfetivar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callEfetivar();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biProsseguir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                callProsseguirOrRetornar(true);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biRetornar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                callProsseguirOrRetornar(false);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                callClearForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shared guard for adding and removing movements. The settlement must be editable and the
        /// selection tab must be active, and for removal at least one acerto must exist.
        /// </summary>
        private void validAddMov(bool checkAnyAcerto = false) {

            if (!selObj.CanEdit)                                    throw new ExceptionFP("O movimento empréstimo não pode ser editado.");
            if (!tabItemSelecao.IsSelected)                         throw new ExceptionFP("Vá para guia de seleção para adicionar/remover movimentos.");
            if (checkAnyAcerto && !selObj.ListAcertos.Any())        throw new ExceptionFP("Não foram identificados acertos no empréstimo para remover.");
            
        }

        private void biAdicionarMov_ItemClick(object sender, RoutedEventArgs e) {
            try {
                callAddMovToAcerto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biRemoverMov_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callRemoveMovFromAcerto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biConfigurar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callOpenConfiguracao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) {
            try {
                callClose();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Events - Venda Search
        //Cliente
        private void fillCliente() {
            // Codigo zero means no client is selected, so the text box is emptied instead of
            // showing "0".
            txtCliente.Text         = selCliFor.Codigo.ToString();
            lblCliente__Nome.Label  = selCliFor.Nome;

            if (selCliFor.Codigo.isZero()) txtCliente.Text = String.Empty;
        }

        /// <summary>
        /// The text typed so far seeds the modal client search, and its selectedObject becomes the
        /// shared client.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            using (MibeVio.CRM.Cliente_SearchUI ui = new MibeVio.CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.COMERCIAL_CLIENTE))
            {
                ui.ShowDialog();
                selCliFor = ui.selectedObject;
                fillCliente();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchCliente(txtCliente.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A typed code is resolved through Cli_ForBLL, and an empty box resets the client
                // to a new Cli_For, which fillCliente then shows as blank.
                if (txtCliente.DisplayText.isNotEmpty()) selCliFor = Cli_ForBLL.get(txtCliente.getLongValue());
                else selCliFor = new Cli_For();
                fillCliente();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchCliente(txtCliente.DisplayText);
        }

        //Buscar
        private void isValidBuscar()
        {
            // An empty client Ide blocks the search and sends focus back to the client field. Only
            // then is the date range checked.
            if (selCliFor.Ide.isEmpty())
            {
                txtCliente.Focus();
                throw new ExceptionFP("Selecione um registro");
            }

            selDateRange.isValid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            try {
                // Searching is refused for a settlement that can no longer be edited, and the
                // message goes to the status bar.
                if(selObj.CanEdit) updateForSearch();
                else throw new ExceptionFP("O movimento empréstimo não pode ser editado.");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        //Fill Grid
        private void validSelectedRow()
        {
            // Throws when no movement row is selected, so add and remove never call the BLL with
            // an empty list.
            if (gcMovimento.GetSelectedRowHandles().Length.isZero()) throw new ExceptionFP("Selecione um registro.");
        }

        public void updateForSearch() {
            // The filters are copied into the static fields before validation, so isValidBuscar
            // checks the new range and FetchRows will read these same values.
            selDateRange   = new DateRange(txtSearch_DataIN.getDateTimeValue(), txtSearch_DataFN.getDateTimeValue());
            selTipoData    = (Entity.MovimentoEmprestimo.DATA_FILTRO)cbxTipoData.getIntValue();
            selSeqMovSearch = txtSequencia.getIntValue();

            isValidBuscar();
            updateGrid();

            gcMovimento.selectFirstItem();
        }

        /// <summary>
        /// Binds the movement grid to a DevExpress InfiniteSource. It asks FetchRows for further
        /// pages as the user scrolls, with Movimento as the row type. The source is disposed when
        /// the window unloads, and any exception ends up in the status bar.
        /// </summary>
        public void updateGrid()
        {
            try
            {
                bStatus.Content = string.Empty;
                InfiniteSource source = new InfiniteSource() { ElementType = typeof(Entity.Movimento) };
                Unloaded += (o, e) => source.Dispose();
                source.FetchRows += (o, e) => {
                    var res = FetchRows(e);
                    e.Result = res.Rows;
                    e.HasMoreRows = res.HasMoreRows;
                };
                gcMovimento.ItemsSource = source;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// e.Skip is the number of rows already loaded and is used as the page offset. A page
        /// holding exactly the user's Linhas count means more rows may follow. Example: with Linhas
        /// 100, a page of 100 rows leads to a request with Skip 100, while a page of 37 ends the
        /// loading.
        /// </summary>
        static FetchRowsResult FetchRows(FetchRowsEventArgs e) {
            List<Movimento> result = MovimentoEmprestimoBLL.listMovimentoForAcerto(selTipoOperacao, selTipoData, selDateRange, selCliFor, selSeqMovSearch, customOrderBy(e), e.Skip);
            object[] rows = result.ToArray();
            return new FetchRowsResult(rows, result.Count == Login.get.User.Linhas);
        }
        /// <summary>
        /// Turns the grid's sort columns into an order-by list, mapping each property through
        /// MovimentoBLL.getCustomOrderByName. Example: two sorts, the first ascending and the
        /// second descending, give "A ASC, B DESC", where A and B are the mapped names. No sort
        /// returns an empty string.
        /// </summary>
        static string customOrderBy(FetchRowsEventArgs e) {
            if (e.SortOrder.Length > 0) {
                string orderBy = string.Empty;
                foreach (SortDefinition sort in e.SortOrder) {
                    string propertyName = MovimentoBLL.getCustomOrderByName(sort.PropertyName);

                    string virgula  = orderBy.isEmpty() ? string.Empty : ", ";

                    orderBy = sort.Direction == System.ComponentModel.ListSortDirection.Ascending ? orderBy + virgula + propertyName + " ASC" : orderBy + virgula + propertyName + " DESC";
                }
                return orderBy;
            }

            return string.Empty;
        }
        #endregion

        #region Events - Produtos grid
        /// <summary>
        /// Opens the grade picker for the current product and writes the chosen grade's code into
        /// the product field before fillProduto validates it.
        /// </summary>
        private void callGradeProduto(string codigo)
        {
            using (ProdutosUI_SearchGrade ui = new ProdutosUI_SearchGrade(selProduto))
            {
                ui.ShowDialog();
                selProduto = ui.selProduto;
                txtCodProduto.EditValue = selProduto.SelectedGrade.Codigo.ToString();
                fillProduto();
            }
        }


        //Venda - Search
        private void callSearchProduto(string start_filtro) {

            // The outgoing settlement type searches products as SAIDA; any other type searches as
            // ENTRADA.
            Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH tipoBusca = selTipoOperacao.Equals(Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA_CONTA_CORRENTE) ? Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.SAIDA : Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.ENTRADA;
            using (ProdutoSearchUI ui = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, tipoBusca ))
            {
                ui.ShowDialog();
                selProduto = ui.selectedObject;
                txtCodProduto.EditValue = selProduto.Codigo.ToString();
                fillProduto();
            }
        }

        /// <summary>
        /// Rebuilds items from selObj.ListAcertos and binds the grid to them ordered by
        /// Codigo_Ordenacao. RefreshData makes the grid read the new source and recompute totals.
        /// </summary>
        private void fillGridProdutos() {
            items            = new ObservableCollection<MovimentoEmprestimoAcerto>(selObj.ListAcertos);
            gcProduto.ItemsSource = items.OrderBy(i => i.MovimentoProduto.Produto.Codigo_Ordenacao);
            gcProduto.RefreshData();
        }

        //Venda - Search - Produto
        private void fillProduto()
        {
            // A grade product without a chosen grade puts the base code back in the field and
            // throws. The Up key, handled in txtCodProduto_PreviewKeyDown, then opens the grade
            // picker.
            if (selProduto.isGrade() && selProduto.SelectedGrade.Codigo.isEmpty())
            {
                txtCodProduto.EditValue = selProduto.Codigo;
                throw new ExceptionFP("Produto de grade. Pressione seta para cima para escolher a grade.");
            }

            txtCodProduto.EditValue = selProduto.getCodigo.ToString();
            lblProdutoNome.Label   = selProduto.getNome;
            
            // An empty product code clears the field so it does not show a leftover value.
            if (selProduto.Codigo.isEmpty()) txtCodProduto.EditValue = string.Empty;
        }

        /// <summary>
        /// Filters the products grid to the rows whose product code equals the selected product,
        /// keeping the Codigo_Ordenacao order. With no product selected, every row is shown.
        /// </summary>
        private void callSearchProduto() {
            items                 = new ObservableCollection<MovimentoEmprestimoAcerto>(selObj.ListAcertos);
            if (selProduto.Codigo.isNotEmpty()) gcProduto.ItemsSource = items.Where(i => i.MovimentoProduto.Produto.getCodigo.Equals(selProduto.getCodigo)).OrderBy(i => i.MovimentoProduto.Produto.Codigo_Ordenacao);
            else gcProduto.ItemsSource = items.OrderBy(i => i.MovimentoProduto.Produto.Codigo_Ordenacao);

            gcProduto.RefreshData();
        }

        private void tblViewProduto_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                // Only settlement rows are checked, and any other row type is left to the grid's
                // default handling.
                if (e.Row is null || !(e.Row is MovimentoEmprestimoAcerto)) return;

                // A value that is not a decimal makes Parse throw, which lands in the catch and
                // cancels the row edit.
                decimal quantidade = decimal.Parse(e.Value.ToString());
                string property    = e.Cell.Property; 
                string fieldName   = e.Column.FieldName;

                // MovimentoEmprestimoAcertoBLL.isValidRow decides whether the quantity is allowed
                // for this field. The edit is committed only when it returns without throwing.
                MovimentoEmprestimoAcertoBLL.isValidRow(e.Row as MovimentoEmprestimoAcerto, property, fieldName, quantidade);
                tblViewProduto.CommitEditing();
            }
            catch (Exception ex)
            {
                tblViewProduto.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        private void TblViewProduto_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Totals are recalculated after each accepted cell change so the summary row matches
            // the edited quantities.
            gcProduto.UpdateTotalSummary();
        }
        #endregion

        #region Events - Produtos search
        private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                // Down opens the product search with the typed text. Up loads the product by the
                // typed code and opens its grade picker, and throws when the field is empty.
                if (e.Key == Key.Down) callSearchProduto(txtCodProduto.DisplayText);
                else if(e.Key == Key.Up)
                {
                    selProduto = ProdutoBLL.get(txtCodProduto.DisplayText);
                    if (txtCodProduto.DisplayText.isNotEmpty()) callGradeProduto(txtCodProduto.DisplayText);
                    else throw new ExceptionFP("Não foi possível identificar o produto selecionado.");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (txtCodProduto.DisplayText.isNotEmpty())
                {
                    // A typed code is resolved with getAllCodigoForMovimento, and an empty field
                    // resets to a new Produto. Both paths go through fillProduto, so the grade
                    // check applies to typed codes too.
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodProduto.DisplayText);
                    fillProduto();
                }
                else
                {
                    selProduto = new Produto();
                    fillProduto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearchProduto_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            try {
                callSearchProduto(txtCodProduto.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnBuscarProduto_Click(object sender, RoutedEventArgs e) {
            try {
                callSearchProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Events - Produtos search - Venda
        /// <summary>
        /// Resolves the typed seller code. An inactive employee is replaced by an empty one and an
        /// error is raised. The catch calls fillVendedor again, so the field always shows whatever
        /// selFuncionario holds after a failure, and the message goes to the status bar.
        /// </summary>
        private void verificaVendedor()
        {
            try
            {
                if (txtVendedor.DisplayText.isNotEmpty())
                {
                    selFuncionario = FuncionarioBLL.get(txtVendedor.getIntValue());

                    if (selFuncionario.Inativo)
                    {
                        selFuncionario = new Funcionario();
                        fillVendedor();
                        throw new ExceptionFP("Funcionário informado está inativo");
                    }
                }
                else selFuncionario = new Funcionario();

                fillVendedor();
            }
            catch (Exception ex)
            {
                fillVendedor();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillVendedor()
        {
            txtVendedor.EditValue           = selFuncionario.Codigo.ToString();
            lblVendedor__Nome.Label         = selFuncionario.Nome;

            // The seller is treated as empty by its Ide, not its Codigo as the client and
            // operation fields are.
            if (selFuncionario.Ide.isEmpty()) txtVendedor.EditValue = string.Empty;
        }

        private void callSearchVendedor(string start_filtro)
        {
            try
            {
                // Opens the employee search in seller mode seeded with the typed text. Its
                // selectedObject becomes the shared seller.
                using (MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search ui = new MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO))
                {
                    ui.ShowDialog();
                    selFuncionario = ui.selectedObject;
                    fillVendedor();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchVendedor(txtVendedor.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchVendedor(txtVendedor.DisplayText);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Events - Operacoes
        private void fillOperacaoVendaCompra()
        {
            // A zero code means no operation, so the field is cleared instead of showing "0".
            txtOperacao.EditValue           = selOpVendaCompra.Codigo.ToString();
            lblOperacao__Nome.Label         = selOpVendaCompra.Nome;

            if (selOpVendaCompra.Codigo.isZero()) txtOperacao.EditValue = string.Empty;
        }

        private void callSearchOperacaoVendaCompra(string start_filtro)
        {
            // The search is limited to the window's direction and to the sale or purchase type
            // chosen in setupTipoOperacao.
            using (OperacaoSearchUI ui = new OperacaoSearchUI(start_filtro, selTipoEntradaOuSaida.toStringDescription(), searchTipoOperacao.toStringDescription()))
            {
                ui.ShowDialog();
                selOpVendaCompra = ui.selectedObject;
                fillOperacaoVendaCompra();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacaoVendaCompra(txtOperacao.DisplayText);
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchOperacaoVendaCompra(txtOperacao.DisplayText);
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A typed code is looked up only among operations of this direction and type, and
                // an empty field resets to a new Operacao.
                if (txtOperacao.DisplayText.isNotEmpty())
                    selOpVendaCompra = OperacaoBLL.getByTipo(txtOperacao.getIntValue(), selTipoEntradaOuSaida, searchTipoOperacao);
                else selOpVendaCompra = new Operacao();

                fillOperacaoVendaCompra();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Events - Operacoes - Devolução
        private void fillOperacaoDevolucao() {
            txtOperacaoDevolucao.EditValue   = selOpDevolucao.Codigo.ToString();
            lblOpDevolucao__Nome.Label = selOpDevolucao.Nome;
            if (selOpDevolucao.Codigo.isZero()) txtOperacaoDevolucao.EditValue = string.Empty;
        }

        private void callSearchOperacaoDevolucao(string start_filtro) {
            // Returns move goods the opposite way. For an outgoing settlement the return operation
            // is searched among incoming operations, and the reverse for an incoming settlement.
            string operacao = selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA) ? Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription() : Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription();
            using (OperacaoSearchUI ui = new OperacaoSearchUI(start_filtro, operacao, searchTipoOperacaoDevolucao.toStringDescription())) {
                ui.ShowDialog();
                selOpDevolucao = ui.selectedObject;
                fillOperacaoDevolucao();
            }
        }

        private void searchOperacaoDevolucao_Click(object sender, RoutedEventArgs e) {
            callSearchOperacaoDevolucao(txtOperacaoDevolucao.DisplayText);

        }

        private void txtOperacaoDevolucao_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) callSearchOperacaoDevolucao(txtOperacaoDevolucao.DisplayText);
        }

        private void txtOperacaoDevolucao_LostFocus(object sender, RoutedEventArgs e) {
            try {
                // Uses the same reversed direction as callSearchOperacaoDevolucao, so typed and
                // searched return operations follow one rule.
                Operacao.ENTRADA_SAIDA enum_Operacao = selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA) ? Operacao.ENTRADA_SAIDA.SAIDA : Operacao.ENTRADA_SAIDA.ENTRADA;

                if (txtOperacaoDevolucao.DisplayText.isNotEmpty()) selOpDevolucao = OperacaoBLL.getByTipo(txtOperacaoDevolucao.getIntValue(), enum_Operacao, searchTipoOperacaoDevolucao);
                else selOpDevolucao = new Operacao();
                fillOperacaoDevolucao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Events - Movimento
        private void openMovimentoVendaOuCompra()
        {
            // An outgoing settlement's sale opens in SaidaUI and an incoming one's purchase opens
            // in EntradaUI. The movement is loaded fresh by Ide, and the window is not modal.
            if (selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA))
            {
                SaidaUI ui = new SaidaUI(MovimentoBLL.get(selObj.MovimentoVenda.Ide));
                ui.Show();
            }
            else
            {
                EntradaUI ui = new EntradaUI(MovimentoBLL.get(selObj.MovimentoVenda.Ide));
                ui.Show();
            }
        }

        private void btnAbrirVenda_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (selObj.MovimentoVenda.Ide.isNotEmpty()) openMovimentoVendaOuCompra();
                else throw new ExceptionFP("Necessário gerar a sequência do movimento de venda/compra para visualizá-lo.");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void openMovimentoDevolucao()
        {
            // The return movement goes the opposite way from the settlement, so the window types
            // are swapped compared with openMovimentoVendaOuCompra.
            if(selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.SAIDA))
            {
                EntradaUI ui = new EntradaUI(MovimentoBLL.get(selObj.MovimentoDevolvido.Ide));
                ui.Show();
            } else
            {
                SaidaUI ui = new SaidaUI(MovimentoBLL.get(selObj.MovimentoDevolvido.Ide));
                ui.Show();
            } 
        }

        private void btnAbrirDevolucao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (selObj.MovimentoDevolvido.Ide.isNotEmpty()) openMovimentoDevolucao();
                else throw new ExceptionFP("Necessário gerar a sequência do movimento de devolução para visualizá-lo.");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillMovimentoGravado()
        {
            // Locks the date, the seller and product editing once a movement has been generated
            // from the current values.
            layDataNovoAcerto.IsEnabled  = txtVendedor.IsEnabled              = tblViewProduto.AllowEditing = false;
        }

        /// <summary>
        /// A sale or purchase movement can be generated only once per settlement, which is checked
        /// by an empty MovimentoVenda.Ide. validDataAcerto runs first. The new sequence is read
        /// from selObj.MovimentoVenda after generation, and the operation field is locked.
        /// </summary>
        private void callGerarVendaOuCompra()
        {
            if (selObj.MovimentoVenda.Ide.isEmpty())
            {
                validDataAcerto();
                genMovimentoByMovEmprestimo(selObj, selOpVendaCompra, selCliFor, selFuncionario, txtDataAcerto.toDateTime());
                lblSequenciaVenda.Label   = selObj.MovimentoVenda.Sequencia;
                bStatus.Content =  "Movimento de venda/compra salvo com sucesso.";
                txtOperacao.IsEnabled = false;

                fillMovimentoGravado();
            }
            else throw new ExceptionFP("A sequência do movimento de venda/compra já foi gerada.");
        }

        private void btnGerarSeqVenda_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callGerarVendaOuCompra();
            }
            catch (Exception ex)
            {
                // Focus goes back to the operation field because a missing or invalid operation is
                // the input the user can correct here.
                txtOperacao.Focus();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same flow as callGerarVendaOuCompra, but for the return movement. It is guarded by
        /// MovimentoDevolvido.Ide and uses selOpDevolucao.
        /// </summary>
        private void callGerarDevolucao()
        {
            if (selObj.MovimentoDevolvido.Ide.isEmpty())
            {
                validDataAcerto();
                genMovimentoByMovEmprestimo(selObj, selOpDevolucao, selCliFor, selFuncionario, txtDataAcerto.toDateTime());
                lblSequenciaDevolucao.Label = selObj.MovimentoDevolvido.Sequencia;
                bStatus.Content = "Movimento de venda/compra salvo com sucesso.";
                txtOperacaoDevolucao.IsEnabled = false;
                fillMovimentoGravado();
            }
            else throw new ExceptionFP("A sequência do movimento de devolução já foi gerada.");
        }

        private void btnGerarSeqDevolucao_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callGerarDevolucao();
            }
            catch (Exception ex)
            {
                txtOperacaoDevolucao.Focus();
                bStatus.Content = ex.getExceptionMessage();
            }
        }


        private void callClearForm()
        {
            // The form is cleared only when resultMsgBox allows it, so leaving a settlement that
            // is not completed needs confirmation.
            if (resultMsgBox()) clearForm();
        }

        /// <summary>
        /// Returns the window to a new settlement. Tabs, buttons and fields are reset, and selObj,
        /// the seller and the client are replaced. Default operations are loaded for the current
        /// operation type, and the search range is set to default dates while the date boxes show
        /// today. Focus on the client field is queued until layout is idle.
        /// </summary>
        private void clearForm()
        {
            bStatus.Content = string.Empty;

            tabItemSelecao.Visibility   = Visibility.Visible;
            tabAcertoEmprestimo.SelectedIndex = cbxTipoData.SelectedIndex = 0;

            tabItemProdutos.IsEnabled = tabItemEfetivar.IsEnabled = biProsseguir.IsVisible
                = biRetornar.IsVisible = biEfetivar.IsVisible     = biImprimir.IsVisible = false;

            lgCliFor.IsEnabled      = 
            tblViewProduto.AllowEditing = 
            txtVendedor.IsEnabled   = 
            txtOperacao.IsEnabled   =
            txtOperacaoDevolucao.IsEnabled =
            txtDataAcerto.IsEnabled =
            layDataNovoAcerto.IsEnabled = true;

            layDataNovoAcerto.Visibility = Visibility.Collapsed;

            selObj                       = new MovimentoEmprestimo();
            selFuncionario               = new Funcionario();
            selCliFor                    = new Cli_For();

            getOperacoesFromConfig();

            selDateRange                                = new DateRange(Tool.getDefaultDateTime(), Tool.getDefaultDateTime());
            txtSearch_DataIN.EditValue  = txtSearch_DataFN.EditValue = DateTime.Now.Date;

            selSeqMovSearch             = 0;
            txtDataAcerto.Clear();
            txtSequencia.Clear();
            lblSequencia.Label = lblSequenciaDevolucao.Label = lblSequenciaVenda.Label = string.Empty;

            fillForm();
            clearGridViews();

            base.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (SimpleDelegate)delegate () {
                txtCliente.Focus();
            });
        }

        private void clearGridViews()
        {
            // The movement grid is bound to the new empty collection, which replaces any
            // InfiniteSource from an earlier search. fillGridProdutos then rebuilds items from the
            // new, empty selObj.
            items = new ObservableCollection<MovimentoEmprestimoAcerto>();
            gcMovimento.ItemsSource = items;
            gcMovimento.RefreshData();

            fillGridProdutos();
        }

        /// <summary>
        /// Sets the outgoing values first and overrides them for the incoming direction. That way
        /// each window sets every type field, labels and column headers included, even though the
        /// shared static type may have been left by another window.
        /// </summary>
        private void setupTipoOperacao() {
            selTipoOperacao = Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA_CONTA_CORRENTE;
            lblOpVendaCompra.Label = "Venda";
            colVendido.Header = "Vendido";
            searchTipoOperacao = Operacao.TIPO.VENDA;
            searchTipoOperacaoDevolucao = Operacao.TIPO.ACERTO_EMPRESTIMO_SAIDA_DEVOLUCAO;

            if (selTipoEntradaOuSaida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA)) {
                selTipoOperacao = Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA_CONTA_CORRENTE;
                base.Title = "Acerto Empréstimo - Entrada";
                lblOpVendaCompra.Label = "Compra";
                colVendido.Header = "Comprado";
                searchTipoOperacao = Operacao.TIPO.COMPRA;
                searchTipoOperacaoDevolucao = Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA_DEVOLUCAO;
            }
        }

        private void getOperacoesFromConfig() {
            // The incoming type takes the purchase and incoming-return defaults from config, and
            // any other type takes the sale and outgoing-return defaults.
            if (selTipoOperacao.Equals(Operacao.TIPO.ACERTO_EMPRESTIMO_ENTRADA_CONTA_CORRENTE)) {
                selOpVendaCompra = OperacaoBLL.get(config.OperacaoEntradaCompra);
                selOpDevolucao   = OperacaoBLL.get(config.OperacaoEntradaDevolucao);
            }
            else{
                selOpVendaCompra = OperacaoBLL.get(config.OperacaoSaidaVenda);
                selOpDevolucao   = OperacaoBLL.get(config.OperacaoSaidaDevolucao);
            }
        }

        private void fillForm()
        {
            fillVendedor();
            fillCliente();
            fillOperacaoDevolucao();
            fillOperacaoVendaCompra();

            // The settlement sequence is shown only when it is non-zero, so a new settlement
            // leaves the label blank.
            if(selObj.Sequencia.isNotZero()) lblSequencia.Label = selObj.Sequencia.ToString();
        }

        /// <summary>
        /// Shows a loaded or just completed settlement. The selection tab is hidden, the products
        /// and Efetivar tabs are opened, and the grid, seller, operations and sequences are filled
        /// from selObj and its stored movements, with zero sequences shown as blank.
        /// </summary>
        public void fillEmprestimoEfetivado()
        {
            tabItemSelecao.Visibility                = Visibility.Collapsed;
           
            tabItemProdutos.IsEnabled                = tabItemProdutos.IsSelected = tabItemEfetivar.IsEnabled       = biImprimir.IsVisible = true;

            biEfetivar.IsVisible                     =
            biRetornar.IsVisible                     =
            biProsseguir.IsVisible                   =
            txtOperacao.IsEnabled                    =
            txtOperacaoDevolucao.IsEnabled           = false;

            fillGridProdutos();

            selFuncionario = selObj.UsuarioAcerto;
            fillVendedor();

             selOpDevolucao = selObj.MovimentoDevolvido.Operacao;
            selOpVendaCompra = selObj.MovimentoVenda.Operacao;
            
            fillOperacaoVendaCompra();
            fillOperacaoDevolucao();

            fillMovimentoGravado();

            setVisibilityOperacoesAndDataAcerto();

            lblSequencia.Label         =  selObj.Sequencia.ToString();
            lblSequenciaVenda.Label    =  selObj.MovimentoVenda.Sequencia.isZero()? string.Empty : selObj.MovimentoVenda.Sequencia.ToString();
            lblSequenciaDevolucao.Label =  selObj.MovimentoDevolvido.Sequencia.isZero() ? string.Empty : selObj.MovimentoDevolvido.Sequencia.ToString();

            // A settlement that is not completed gets Efetivar back, and its operation fields are
            // re-enabled only for the kind that is still pending. Example: a pending sale with the
            // return already done enables txtOperacao but not txtOperacaoDevolucao.
            if (!selObj.Efetivado)
            {
                biEfetivar.IsVisible = true;
                    layDataNovoAcerto.IsEnabled =
                    txtOperacao.IsEnabled =
                    txtOperacaoDevolucao.IsEnabled = false;

                if (selObj.hasVendaPendente)    txtOperacao.IsEnabled = true;
                if (selObj.hasDevolucaoPendente) txtOperacaoDevolucao.IsEnabled = true;
                if (selObj.hasAnyPendente && !selObj.Efetivado && (selObj.hasVendaPendente || selObj.hasDevolucaoPendente))
                {
                    layDataNovoAcerto.Visibility = Visibility.Visible;
                    layDataNovoAcerto.IsEnabled = true;
                }
            }
        }
        private void printAcertoEmprestimo()
        {
            bStatus.Content = string.Empty;
            // The report opens only when the current user has the print-summary permission.
            // Otherwise nothing is shown.
            if (CommonBLL.valPermissaoFrase(Tela.PermiteImprimirResumoEmprestimo, Tipo.Permitir, Login.get.copyUser))
            {
                AcertoEmprestimoRelatorioUIResult ui = new AcertoEmprestimoRelatorioUIResult(selObj.Ide);
                ui.Show();
            }
        }

        private void biImprimir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                printAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region MsgBoxResults
        /// <summary>
        /// Returns true at once unless the settlement is marked NaoEfetivado. In that case it asks
        /// the user and returns true only on Yes.
        /// </summary>
        bool resultMsgBox() => !selObj.NaoEfetivado || (selObj.NaoEfetivado && MessageBox.Show("O empréstimo atual ainda não foi efetivado. Deseja realmente fecha-lo?", string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes) ;
        #endregion

        private void cbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            try
            {
                // Fills the start and end date boxes from the chosen shortcut entry.
                Entity.Extensions.setDataEdits(cbShortcutData, txtSearch_DataIN, txtSearch_DataFN);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnOkNovoVencimento_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            try {
                // Sends the MovimentoProduto Ide of every row in items, together with the chosen
                // date, to updateDataAcertoEmprestimoPendente as the new acerto date for the
                // pending items.
                updateDataAcertoEmprestimoPendente(items.Select(i => i.MovimentoProduto.Ide).ToList(), txtDataAcerto.toDateTime());
                bStatus.Content = "Datas de acerto alteradas com sucesso!";
            }catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
