/*
 * Drives several input modes of the Input_View control: a search grid that lists products,
 * suppliers or account plans according to TipoSearch, the cash-withdrawal-with-account form, the
 * discount/surcharge and customer-credit panels, postal-code address lookup, person-type field
 * switching and table-reservation display. Typing in txtBuscar sets searchCriteria, and callBuscar
 * runs the matching search; selecting a row goes through selectedRowDataGrid, which uses the same
 * TipoSearch switch. Products and suppliers load through a DevExpress InfiniteSource that fetches
 * pages of Login.get.User.Linhas rows, while account plans are loaded once into memory. The
 * withdrawal form opens sub-inputs for value, description, supplier and plan; each returns to the
 * form through retornaAoTipoRetiradaComConta, storing results in txtValorTotal, txtDescricao,
 * selFornecedor and selPlanoConta.
 */
using BLL;
using BLL.BuscaCep;
using BLL.GridConfig;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using MibeVio.CRM;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.Comercial.SaidaUIs;
using Entity;
using Entity.BuscaCep;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util.Exceptions;
using Util.Extensions;
using DevExpress.Data;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Editors.Settings;
using WindowsInput;
using System.Drawing.Printing;
using System.Data;
using Gourmet;
using Gourmet.InputView;

namespace Gourmet
{
    /// <summary>
    /// Lógica interna para Input_View.xaml
    /// </summary>
    public partial class Input_View : UserControl
    {
        private void searchEnderecoByCep()
        {
            // Lookup errors go to principal.setResult, and the finally block hides the splash on
            // every path, including the empty-CEP branch where it was never shown.
            try
            {
                // Non-digits are stripped first, so input made only of mask characters counts as
                // empty and just refocuses the field for retyping without calling the lookup.
                if (txtCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                    txtCep.focusAndSelectAll();
                else
                {
                    // The splash is shown before getEnderecoByCep runs, so it stays up while the
                    // lookup is in progress.
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(EnderecoBLL.getEnderecoByCep(txtCep.DisplayText));
                }
            }
            catch (Exception f)
            {
                principal.setResult(f.getExceptionMessage());
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        /// <summary>
        /// Every address editor is overwritten with the returned values, even empty ones, replacing
        /// whatever the user typed.
        /// </summary>
        private void fillEnderecoByApi(Endereco endereco)
        {
            txtEndereco.EditValue = endereco.logradouro;
            txtComplemento.EditValue = endereco.complemento;
            cbBairro.EditValue = endereco.bairro;
            txtCidade.EditValue = endereco.localidade;
            txtUF.EditValue = endereco.uf;

            // Focus moves to the number field only when the returned address carries a CEP, so a
            // lookup that found nothing leaves focus where it was.
            if (endereco.cep.isNotEmpty())
                txtNum.Focus();
        }
        /// <summary>
        /// Sets both the search box and searchCriteria, so every page the new grid source fetches
        /// uses this text.
        /// </summary>
        public void searchProduto(string produto)
        {
            txtBuscar.Text = searchCriteria = produto;
            callBuscarProdutos();
        }
        private void callBuscarProdutos()
        {
            // Couvert searches are chosen only when the input mode is SEARCH_PRODUTO_COUVERT;
            // every other mode uses _Outro.
            tipoBusca = Tipo == TIPO_INPUT.SEARCH_PRODUTO_COUVERT ? Entity.Enumerators.TipoBuscaProduto.Couvert : Entity.Enumerators.TipoBuscaProduto._Outro;
            // Stores the criteria in the login session as the last product search, the same thing
            // setLastSearch does.
            Entity.Login.get.Last_Search_Prod = searchCriteria;
            updateGridProdutos();
        }
        /// <summary>
        /// Each call builds a fresh InfiniteSource, so the grid restarts from the first page with
        /// the current searchCriteria; the source is disposed when the control unloads.
        /// </summary>
        void updateGridProdutos()
        {
            // The panel covers only the source swap; while pages load, the AsyncOperationStarted
            // and AsyncOperationCompleted handlers show and hide it.
            gridControl.ShowLoadingPanel = true;

            var source = new InfiniteSource { ElementType = typeof(Produto) };
            Unloaded += (o, e) =>
            {
                source.Dispose();
            };

            // The source raises FetchRows whenever the grid needs more rows; e.Skip is the number
            // of rows already loaded.
            source.FetchRows += (o, e) =>
            {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };

            gridControl.ItemsSource = source;

            gridControl.ShowLoadingPanel = false;
        }
        /// <summary>
        /// Fetches one page: ordering comes from the grid's current sort, the page size is
        /// Login.get.User.Linhas and the offset is e.Skip. A full page signals more rows. With
        /// Linhas 50, a page of 50 makes the grid ask again with Skip 50, while a page of 37 ends
        /// the paging. A total that is an exact multiple of 50 costs one extra, empty fetch.
        /// </summary>
        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var customOrder = GridProdutoConfigBLL.customOrderBy(e);

            var issues = ProdutoBLL.list(searchCriteria, customOrder, e.Skip, Login.get.User.Linhas, configTelaProd.Fields, listFields, superBuscaProdutoParameter);

            // Every fetched product is appended to issuesHistory, which
            // gridControl_CustomColumnDisplayText reads under the same lock, so a fetch never
            // changes the list during a display-text read.
            lock (issuesHistory)
                issues.ForEach(i => issuesHistory.Add(i));
            var rows = issues.ToArray();
            var hasMoreRows = issues.Count == Login.get.User.Linhas;
            return new FetchRowsResult(rows, hasMoreRows, null);
        }
        /// <summary>
        /// Requires exactly one selected row, reloads the full product by its Codigo cell and
        /// closes the input through principal.
        /// </summary>
        private void selectRowProduto()
        {
            try
            {
                // Zero or several selected rows raise ExceptionFP, which selectedRowDataGrid shows
                // in principal's status area.
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                var ide = gridControl.getValueFromRow<string>(tableView1, "Codigo");
                selProduto = ProdutoBLL.get(ide);

                principal.confirmAndCloseInput();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The supplier's Ide cell is converted to a Guid and the record is reloaded. Its code and
        /// name are copied into the withdrawal form, and the view returns to that form.
        /// </summary>
        private void selectRowFornecedor()
        {
            try
            {
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                var ide = gridControl.getStringValueFromSelectedItem("Ide").toGuid();
                selFornecedor = Cli_ForBLL.get(ide);

                fillFornecedorParaContaPaga();
                retornaAoTipoRetiradaComConta();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The supplier code goes into the text box and the name into the field label;
        /// validGerarConta later checks selFornecedor.Codigo.
        /// </summary>
        private void fillFornecedorParaContaPaga()
        {
            txtFornecedor.Text = selFornecedor.Codigo.ToString();
            lblFonecedor.Label = selFornecedor.Nome;
        }
        /// <summary>
        /// Suppliers use the generic Cli_For grid, filtered to the FORNECEDOR type.
        /// </summary>
        private void callBuscarFornecedores()
        {
            updateGrid(Cli_For.TIPO.FORNECEDOR);
        }
        private void fillPlanoContaParaContaPaga()
        {
            txtPlano.Text = selPlanoConta.Codigo.ToString();
            lblPlano__Nome.Label = selPlanoConta.Nome;
        }
        /// <summary>
        /// Rows from the instant-feedback source come wrapped in a thread-safe proxy, so the
        /// selected row is unwrapped to its OriginalRow before use.
        /// </summary>
        private void selectRowPlanoDeContas()
        {
            try
            {
                if (tableView1.Grid.GetSelectedRowHandles().Length != 1)
                    throw new ExceptionFP("Selecione um registro");

                // Only the first selected handle is read; the check above has already ensured
                // there is exactly one.
                var row = gridControl.GetRow((int)tableView1.Grid.GetSelectedRowHandles().GetValue(0)) as DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread;
                // A missing proxy, or a wrapped object that is not a PlanoConta1, is treated like
                // having no selection.
                if (row == null || !(row.OriginalRow is PlanoConta1))
                    throw new ExceptionFP("Selecione um registro");

                PlanoConta1 planoConta = (PlanoConta1)row.OriginalRow;
                // The plan is reloaded by Codigo, so selPlanoConta holds the stored record rather
                // than the grid's copy.
                selPlanoConta = PlanoConta1BLL.get(planoConta.Codigo);

                fillPlanoContaParaContaPaga();
                retornaAoTipoRetiradaComConta();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Loads a single batch of active plans matching searchCriteria, up to Linhas items, into
        /// planos_conta. The grid then queries that in-memory collection, so scrolling never asks
        /// the server for more plans.
        /// </summary>
        private void callBuscarPlanoContas()
        {
            planos_conta = new ObservableCollection<PlanoConta1>(PlanoConta1BLL.listOnlyAtivo(Entity.PlanoConta3.TIPO.PLANO_CONTA_OUTROS, searchCriteria, string.Empty, 0, Login.get.User.Linhas).Result);

            gridControl.ItemsSource = new DevExpress.Data.Linq.LinqInstantFeedbackSource(i =>
            {
                // Codigo identifies rows in the instant-feedback source, so each plan in
                // planos_conta needs a distinct Codigo.
                i.KeyExpression = "Codigo";

                i.QueryableSource = planos_conta.AsQueryable();
            });
        }
        /// <summary>
        /// Checks run in a fixed order: value, description, supplier, plan. The first failure
        /// throws ExceptionFP, and every check except the value moves focus to its field. A Codigo
        /// of 0 means no supplier or plan has been chosen yet.
        /// </summary>
        private void validGerarConta()
        {
            if (txtValorTotal.getDecimalValue() <= 0)
                throw new ExceptionFP("Valor deve ser maior que 0");

            if (string.IsNullOrEmpty(txtDescricao.Text))
            {
                txtDescricao.Focus();
                throw new ExceptionFP("Descrição é obrigatória");
            }

            if (selFornecedor.Codigo == 0)
            {
                txtFornecedor.Focus();
                throw new ExceptionFP("Fornecedor é obrigatório");
            }

            if (selPlanoConta.Codigo == 0)
            {
                txtPlano.Focus();
                throw new ExceptionFP("Plano de Contas é obrigatório");
            }
        }
        private void cbTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtInscricao.Text = string.Empty;
            if (((Util.CustomClasses.ItemCombobox)cbFisica.SelectedItem).Value.Equals("J"))
            {
                if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem).Value.Equals("C"))
                    lblRG.Visibility = Visibility.Visible;
                else if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem).Value.Equals("I"))
                    lblRG.Visibility = Visibility.Collapsed;
                else if (((Util.CustomClasses.ItemCombobox)cbTipo_IE.SelectedItem).Value.Equals("N"))
                    lblRG.Visibility = Visibility.Collapsed;
            }
            else
                lblRG.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Clearing txtCNPJ before swapping the mask keeps digits typed under one mask from being
        /// forced into the other. F selects IE option index 2 and hides the IE-type and lookup
        /// controls; any other value selects index 0 and shows them.
        /// </summary>
        private void fillCbFisica()
        {
            if (((Util.CustomClasses.ItemCombobox)cbFisica.SelectedItem).Value.Equals("F"))
            {
                lblCNPJ.Label = "CPF";
                lblRG.Label = "RG";
                txtInscricao.IsEnabled = true;
                txtCNPJ.Text = string.Empty;
                txtCNPJ.Mask = "###.###.###-##";
                cbTipo_IE.SelectedIndex = 2;
                lblTipo_IE.Visibility = Visibility.Collapsed;
                cbTipo_IE.Visibility = Visibility.Collapsed;
                btnSearchInfoSefaz.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblCNPJ.Label = "CNPJ";
                lblRG.Label = "IE";
                txtCNPJ.Text = string.Empty;
                txtCNPJ.Mask = "##.###.###/####-##";
                cbTipo_IE.SelectedIndex = 0;
                lblTipo_IE.Visibility = Visibility.Visible;
                cbTipo_IE.Visibility = Visibility.Visible;
                btnSearchInfoSefaz.Visibility = Visibility.Visible;
            }
        }
        private void setUsarComo(CadastrarClienteUI.USAR_COMO usarComo)
        {
            // The registration window receives the current search text as its initial input; the
            // new instance is not kept here.
            new CadastrarClienteUI(principal, this, getFinalidade(), "", usarComo, txtBuscar.DisplayText);
        }
        /// <summary>
        /// A blank search box gives an empty searchCriteria; otherwise EditValue is used as text. A
        /// TipoSearch value outside the four cases only turns on the loading panel.
        /// </summary>
        private void callBuscar()
        {
            try
            {

                searchCriteria = string.IsNullOrEmpty(txtBuscar.Text.ToString()) ? string.Empty : txtBuscar.EditValue.ToString();
                gridControl.ShowLoadingPanel = true;
                switch (TipoSearch)
                {
                    case TIPO_SEARCH.PRODUTOS:
                        callBuscarProdutos(); break;
                    case TIPO_SEARCH.CLIENTES:
                        callBuscarClientes(); break;
                    case TIPO_SEARCH.FORNECEDORES:
                        callBuscarFornecedores(); break;
                    case TIPO_SEARCH.PLANO_CONTAS:
                        callBuscarPlanoContas(); break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void setLastSearch()
        {
            Entity.Login.get.Last_Search_Prod = searchCriteria;
        }
        /// <summary>
        /// Dispatches selection by TipoSearch. ExceptionFP messages go to principal's status area;
        /// any other error opens a message box.
        /// </summary>
        private void selectedRowDataGrid()
        {
            try
            {
                switch (TipoSearch)
                {
                    case TIPO_SEARCH.PRODUTOS:
                        selectRowProduto(); break;
                    case TIPO_SEARCH.CLIENTES:
                        selectRowCliente(); break;
                    case TIPO_SEARCH.FORNECEDORES:
                        selectRowFornecedor(); break;
                    case TIPO_SEARCH.PLANO_CONTAS:
                        selectRowPlanoDeContas(); break;
                }
            }
            catch (ExceptionFP msg)
            {
                principal.setResult(msg);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.getExceptionMessage());
            }
        }
        /// <summary>
        /// Works like updateGridProdutos but for Cli_For records. The tipo argument is captured by
        /// the fetch closure, so every page of this source is filtered by the same type.
        /// </summary>
        private void updateGrid(Cli_For.TIPO tipo)
        {
            gridControl.ShowLoadingPanel = false;

            var source = new InfiniteSource { ElementType = typeof(Cli_For) };
            Unloaded += (o, e) =>
            {
                source.Dispose();
            };

            source.FetchRows += (o, e) =>
            {
                var result = FetchRows(e, tipo);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }
        /// <summary>
        /// Passes an empty search-field list and the grid's current order. The page-full rule
        /// matches the product fetch, but these rows are not added to issuesHistory.
        /// </summary>
        FetchRowsResult FetchRows(FetchRowsEventArgs e, Cli_For.TIPO tipo)
        {
            try
            {
                var issues = Cli_ForBLL.list(
                    searchCriteria,
                    new List<Cli_For.TIPO> { tipo },
                    new List<Cli_For.FIELDS_FOR_SEARCH>(),
                    e.getOrderBy(),
                    e.Skip,
                    Login.get.User.Linhas 
                ).ToList();

                var rows = issues.ToArray();
                var hasMoreRows = issues.Count == Login.get.User.Linhas;
                return new FetchRowsResult(rows, hasMoreRows, null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Paired with AsyncOperationStarted, this keeps the loading panel visible only while the
        /// grid is fetching.
        /// </summary>
        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = false;
        }
        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gridControl.ShowLoadingPanel = true;
        }
        private void gridControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter on the grid confirms the focused selection, the same as a double-click.
            if (e.Key.Equals(Key.Enter))
                selectedRowDataGrid();
        }
        /// <summary>
        /// Checks run in order: Enter searches, Down moves into the grid, and Ctrl+G opens the
        /// search configuration. Any other key except Tab, Shift or CapsLock searches on every
        /// keystroke unless buscaProdutosConfig.NaoBuscarRallenormente is set.
        /// </summary>
        private void txtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Enter))
                callBuscar();
            else if (e.Key.Equals(Key.Down))
                gridControl.selectFirstItem();
            else if (e.Key == Key.G && System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control)
                callOpenConfiguracao();
            else if (!e.Key.Equals(Key.Tab) && !e.Key.Equals(Key.LeftShift) && !e.Key.Equals(Key.RightShift) && !e.Key.Equals(Key.CapsLock) && !buscaProdutosConfig.NaoBuscarRallenormente)
                callBuscar();
        }
        /// <summary>
        /// Only product and client searches have a configuration window; for other TipoSearch
        /// values nothing opens.
        /// </summary>
        private void callOpenConfiguracao()
        {
            try
            {
                if (TipoSearch.Equals(TIPO_SEARCH.PRODUTOS))
                {
                    ProdutoSearchUIConfig search = new ProdutoSearchUIConfig(Produto_Search_Config.WINDOWS_PROD_SEARCH.GOURMET) { Owner = this.principal };
                    search.ShowDialog();
                }
                else if (TipoSearch.Equals(TIPO_SEARCH.CLIENTES))
                {
                    // The client configuration window opens in search mode when Tipo is
                    // SEARCH_CLIENTE and in unified-input mode otherwise.
                    Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH windows = Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE) ? Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.SEARCH : Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.INPUT_UNIFICADO;
                    Cliente_SearchUI_Config search = new Cliente_SearchUI_Config(windows) { Owner = principal };
                    search.ShowDialog();
                }
            }
            catch (ExceptionFP msg)
            {
                principal.setResult(msg);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.getExceptionMessage());
            }
        }
        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            selectedRowDataGrid();
        }
        /// <summary>
        /// Display text is computed from issuesHistory under its lock, so a background fetch
        /// appending rows cannot change the list during the read.
        /// </summary>
        private void gridControl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                lock (issuesHistory)
                    GridProdutoConfigBLL.customColumnDisplayText(e, gridControl, issuesHistory);
            }
            catch (ExceptionFP msg)
            {
                principal.setResult(msg);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.getExceptionMessage());
            }
        }
        /// <summary>
        /// confirmForm runs first; if it throws, the input stays open and the error is shown. After
        /// closing, an item discount asks for a reason when that reason is mandatory. When it is
        /// not, the code falls through to the movement-discount check, which also applies to every
        /// other mode.
        /// </summary>
        private void aplicaDescAcresc()
        {
            principal.clearResult();
            try
            {
                descontoUI.confirmForm();
                principal.confirmAndCloseInput();

                if (Tipo.Equals(TIPO_INPUT.APLICA_DESCONTO_ITEM) && CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoDescontoItem, BLL.Tipo._Obrigatorio))
                    new MotivoCancelamentoSearchUI(principal, Entity.MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO_ITEM.toInt());
                else if (CommonBLL.valPermissaoObrigatoriedadeBool(Tela.MotivoDescontoMovimento, BLL.Tipo._Obrigatorio))
                    new MotivoCancelamentoSearchUI(principal, Entity.MotivoCancelamento.TIPO_CANCELAMENTO.DESCONTO_MOVIMENTO.toInt());
            }
            catch (Exception f)
            {
                principal.setResult(f);
            }
        }
        /// <summary>
        /// Hosts a Desconto_PDV inside gridDescAcresc with its own buttons and status bar hidden,
        /// so confirmation comes from this control through aplicaDescAcresc.
        /// </summary>
        private void configDescAcresc(Movimento mov, Movimento_Produto movProd, bool alteraPreco, Entity.Enumerators.TipoDescontoAcrescimo tipo)
        {
            hideAllLayouts();
            showOnlyDescAcresc();
            descontoUI = new Desconto_PDV(mov, movProd, alteraPreco, null, comportamento: tipo, func: Login.get.copyUser);
            descontoUI.btnCancelar.Visibility = Visibility.Collapsed;
            descontoUI.btnOK.Visibility = Visibility.Collapsed;

            descontoUI.statusBar.Visibility = Visibility.Collapsed;
            gridDescAcresc.Children.Add(descontoUI);
        }
        /// <summary>
        /// Any TEF status update closes the input.
        /// </summary>
        public void saidaTEF_StatusUpdated(object sender, EventArgs e)
        {
            principal.confirmAndCloseInput();
        }
        /// <summary>
        /// The change is marshalled through the Dispatcher with Send priority, so the back button
        /// is disabled on the UI thread even when the event comes from elsewhere.
        /// </summary>
        public void saidaTEF_ExceptionRaised(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => { btnVoltar.IsEnabled = false; }));
        }
        /// <summary>
        /// Hosts the customer-credit panel with the amount taken from spinEdit. Its own
        /// txtValorCredito KeyUp handler is detached, and configValorCredito runs only after the
        /// panel is added.
        /// </summary>
        private void configPagamentoCreditoCliente(Movimento mov)
        {
            hideAllLayouts();
            showOnlyDescAcresc();

            btnConfirmar.Visibility = Visibility.Visible;

            credClienteUI = new Venda_RapidaUI_CreditoCliente(mov, spinEdit.getDecimalValue());

            credClienteUI.txtValorCredito.KeyUp -= credClienteUI.txtValorCredito_KeyUp;
            credClienteUI.btnCancelar.Visibility = Visibility.Collapsed;
            credClienteUI.btnConfirmar.Visibility = Visibility.Collapsed;
            credClienteUI.bStatus.Visibility = Visibility.Collapsed;
            gridDescAcresc.Children.Add(credClienteUI);

            credClienteUI.configValorCredito();
        }
        /// <summary>
        /// Closes the input only if confirmForm succeeds; errors go to the caller.
        /// </summary>
        private void efetuaPgtoCreditoCliente()
        {
            try
            {
                credClienteUI.confirmForm();
                principal.confirmAndCloseInput();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Only shows the form and confirm button; callers run hideAllLayouts first so that no
        /// other layout stays visible.
        /// </summary>
        private void showOnlyRetiradaComConta()
        {
            layRetiradaCaixaComConta.Visibility = Visibility.Visible;
            btnConfirmar.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Marking the event handled keeps the press from reaching the editor, so the numeric input
        /// opens instead of direct editing.
        /// </summary>
        private void txtValorTotal_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                callInputValorRetirada();
                e.Handled = true;
            }
            catch (Exception f)
            {
                principal.setResult(f);
            }
        }
        private void callInputValorRetirada()
        {
            try
            {
                // Tipo marks the numeric pad as collecting the withdrawal value, which
                // confirmValorRetiradaComConta copies back.
                Tipo = TIPO_INPUT.INFORMA_VALOR_RETIRADA_COM_CONTA;
                hideAllLayouts();
                showOnlyNumbers("Retirada de caixa", "Informe o valor da retirada", "n2");
                criaTecladoOnlyNumbers(Keyboard, true);
                // Focus is queued at Background priority so it runs after the layout switch has
                // been processed.
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { spinEdit.Focus(); }));
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void txtDescricao_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                callInputDescricaoRetirada();
                e.Handled = true;
            }
            catch (Exception f)
            {
                principal.setResult(f);
            }
        }
        private void txtFornecedor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The permission check throws for users barred from viewing suppliers, so the
                // supplier search never opens for them.
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFornecedor, BLL.Tipo._Obrigatorio);
                setTipoInput(TIPO_INPUT.SEARCH_FORNECEDOR, TIPO_SEARCH.FORNECEDORES);
                e.Handled = true;
            }
            catch (Exception f)
            {
                principal.setResult(f);
            }
        }
        /// <summary>
        /// Opens the plan search with no permission check, unlike the supplier field.
        /// </summary>
        private void txtPlano_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            setTipoInput(TIPO_INPUT.SEARCH_PLANO_CONTAS, TIPO_SEARCH.PLANO_CONTAS);
            e.Handled = true;
        }
        private void callInputDescricaoRetirada()
        {
            try
            {
                Tipo = TIPO_INPUT.INFORMA_DESCRICAO_RETIRADA_COM_CONTA;
                hideAllLayouts();
                showOnlyAlphaObs("Informe a descrição para a retirada de caixa");
                // The shared observation box is limited to 100 characters while it collects the
                // withdrawal description.
                txtObs.MaxLength = 100;
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { txtObs.Focus(); }));
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void confirmValorRetiradaComConta()
        {
            txtValorTotal.EditValue = spinEdit.getDecimalValue();
            retornaAoTipoRetiradaComConta();
        }

        private void confirmDescricaoRetiradaComConta()
        {
            txtDescricao.EditValue = txtObs.Text;
            retornaAoTipoRetiradaComConta();
        }
        /// <summary>
        /// Restores the withdrawal form and resets Tipo to RETIRADA_COM_CONTA, so sub-inputs and
        /// searches all return the same way.
        /// </summary>
        private void retornaAoTipoRetiradaComConta()
        {
            hideAllLayouts();
            showOnlyRetiradaComConta();
            Tipo = TIPO_INPUT.RETIRADA_COM_CONTA;
        }
        private void fillDadosReservaMesa()
        {
            // The reservation comes from the table selected in the quick-sale view. An Ide equal
            // to Guid.Empty means it was not found and raises ExceptionFP.
            MesaReserva reserva = MesaReservaBLL.get(principal.vendaRapidaView.selMesa.Reserva__Ide);
            if (reserva.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Reserva não encontrada");

            txtDataReservaMesa.EditValue = reserva.Data.ToShortDateString();
            txtHoraReservaMesa.EditValue = reserva.Data.ToShortTimeString();
            txtQtdePessoasReservaMesa.EditValue = reserva.QtdePessoa;

            // In MINUTOS format the stored pre-block value is divided by 60 for display; for
            // example, 1800 is shown as 30.
            if (Login.get.Gourmet.FormatoTempoPreBloqueio.Equals(Gourmet_Config.FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA.MINUTOS.toInt()))
                txtPreBloquearReservaMesa.EditValue = (reserva.PreBloqueio / 60);
            else
                txtPreBloquearReservaMesa.EditValue = reserva.PreBloqueio;

            txtObsReservaMesa.EditValue = reserva.Obs;
        }
    }
}
