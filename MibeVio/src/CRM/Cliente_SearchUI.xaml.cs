/*
 * Runs a maximized customer/supplier search window that pages results from Cli_ForBLL into a
 * DevExpress grid and also doubles as a quick-add and quick-edit form for point-of-sale and
 * delivery use. The window is in one of two modes kept in modoAdicionarCliente and
 * modoEditarCliente: search mode shows the grid and filters, while form mode shows the add panel
 * that createObjectCliente reads. Every exit path (row selection, full registration, quick save,
 * edit) ends by updating selectedObject, possibly choosing a delivery address for selMov, and
 * closing with DialogResult true only when selectedObject has an Ide. Keyboard shortcuts on the
 * window route to the same call* methods as the ribbon buttons, and most handlers report errors in
 * the bStatus bar instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using MibeVio.Comercial;
using MibeVio.CRM.CidadesUIs;
using MibeVio.CRM.ClienteUIs;
using MibeVio.CRM.PessoaUIs.EnderoPessoaUIs;
using MibeVio.GeneralUIs;
using MibeVio.Outros.GourmetUIs.AreaEntregaUIs;
using Util;
using Util.Extensions;
using Util.CustomClasses;
using BLL;
using BLL.BuscaCep;
using BLL.GridConfig;
using BLL.ReceitaWs;
using BLL.Configs;
using MibeVio.Comercial.SaidaUIs;

namespace MibeVio.CRM
{
    public partial class Cliente_SearchUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Result read by the caller after the dialog closes; an empty Ide means nothing was chosen
        /// or saved.
        /// </summary>
        public Cli_For selectedObject { get; private set; }
        /// <summary>
        /// Loaded in the field initializer, before either constructor body runs, for the logged-in
        /// branch; fillCbFields uses its FieldsForSearch to preselect search columns.
        /// </summary>
        public Entity.Configs.BuscaClienteConfig buscaClienteConfig = BuscaClienteConfigBLL.get(Login.get.Filial.Codigo);
        
        /// <summary>
        /// Search text passed to Cli_ForBLL.list on every page fetch; callSearch refreshes it from
        /// txtBuscar before rebuilding the grid source.
        /// </summary>
        private string strFiltro = string.Empty;
        private string strTipo = string.Empty;

        /// <summary>
        /// Selects the grid column layout and search configuration, and PDV enables the form-first
        /// behaviour in InitializeWindow and the permission check in callNewCliente.
        /// </summary>
        private Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH windowsType = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.FORM;
        private Guid cliForIde = Guid.Empty;

        /// <summary>
        /// Types and fields used by FetchRows; they are rebuilt from the comboboxes only by
        /// callSearch, so other grid refreshes reuse the last lists.
        /// </summary>
        private List<Cli_For.TIPO> listTipos = new List<Cli_For.TIPO>();
        private List<Cli_For.FIELDS_FOR_SEARCH> listFields = new List<Cli_For.FIELDS_FOR_SEARCH>();

        /// <summary>
        /// Sale being built by the caller; its delivery address may be set here and it is passed to
        /// area validation and to saveFromPDV.
        /// </summary>
        public Movimento selMov = new Movimento();

        private Cidades selCidade = new Cidades();

        /// <summary>
        /// Stored from the constructor but not read anywhere in this window.
        /// </summary>
        private bool obrigaCNPJ = false;
        private bool fillCampos = false;
        private bool modoAdicionarCliente = false;
        private bool modoEditarCliente = false;
        /// <summary>
        /// Filter values kept as ints and cast to Cli_For.FILTRO_INATIVO and FILTRO_BLOQUEADO in
        /// FetchRows; InitializeWindow sets active-only and unblocked, and only callSuperBusca
        /// changes them afterwards.
        /// </summary>
        private int filterInativos = 0;
        private int filterBloqueados = 0;
        private int filterIdMercos = 0;
        private bool isDelivery = false;
        /// <summary>
        /// Starts true, so the first KeyUp that reaches the window is ignored unless a key press in
        /// txtBuscar has already cleared the flag.
        /// </summary>
        private bool skipKeyUp = true;
        private List<AreaEntrega> listAreaEntrega = new List<AreaEntrega>();

        /// <summary>
        /// General search entry point: defaults to the PADRAO layout and an empty selectedObject,
        /// and searches immediately when filtro is not empty.
        /// </summary>
        public Cliente_SearchUI(string filtro, Cli_For.TIPO tipo, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH winType = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PADRAO)
        {
            this.windowsType = winType;
            this.strFiltro = filtro;
            this.listTipos.Add(tipo);
            this.selectedObject = new Cli_For();

            InitializeWindow();
        }

        /// <summary>
        /// PDV entry point: receives the current customer and sale, and can open straight into the
        /// quick-add form (fill) or into delivery editing.
        /// </summary>
        public Cliente_SearchUI(Cli_For cliSelecionado, Movimento m, bool fill = false, bool obrigaCNPJ = false, Cli_For.TIPO tipo = Cli_For.TIPO.Cliente, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH winType = Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PDV, bool isSetDelivery = false)
        {
            this.windowsType = winType;

            // Called before any field is assigned, so if it throws the window is never
            // constructed.
            MovimentoBLL.isValidOperacoesBridge(m);

            this.selMov = m;
            this.obrigaCNPJ = obrigaCNPJ;
            this.selectedObject = cliSelecionado;
            this.isDelivery = isSetDelivery;
            this.listTipos.Add(tipo);
            this.fillCampos = fill;

            InitializeWindow();

            // Runs after InitializeWindow has put the window in search mode, so a delivery
            // customer that exists and is not the PDV default customer reopens with its data in
            // the form instead.
            if (Login.get.PDV != null && isDelivery && cliSelecionado.Ide.isNotEmpty() && !cliSelecionado.Ide.Equals(Login.get.PDV.ClientePadrao))
                callEditClienteForDelivery();
        }

        #region Geral

        /// <summary>
        /// Order matters: the theme is applied before InitializeComponent, and grid and combobox
        /// setup must follow InitializeComponent because the controls only exist afterwards.
        /// </summary>
        public void InitializeWindow()
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            this.InitializeComponent();

            configureGrid();

            filterInativos = (Int32)Cli_For.FILTRO_INATIVO.SOMENTE_ATIVOS.toInt();
            filterBloqueados = (Int32)Cli_For.FILTRO_BLOQUEADO.SOMENTE_DESBLOQUEADOS.toInt();

            txtBuscar.EditValue = this.strFiltro;

            fillCbTipo();
            fillCbFields();
            fillCbFisica();
            fillCbAreaEntrega();

            // Always starts in search mode; the PDV branch below may switch to form mode straight
            // away.
            habilitaComponentes(false);

            if (windowsType.Equals(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PDV))
            {
                // With fill set the form opens pre-filled with the person type, CNPJ and UF of the
                // customer that was passed in.
                if (fillCampos)
                {
                    callNewClientePDV();
                    fillCliente();
                }

                // A new customer gets the branch's city and UF as defaults.
                if (selectedObject.Ide.isEmpty())
                    fillCidadeEUfPadrao();
            }
            else
            {
                // Outside PDV an initial filter runs the search at once; otherwise focus is queued
                // at Background priority so it applies after the window finishes loading.
                if (this.strFiltro.isNotEmpty())
                    this.callSearch();
                else
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        txtBuscar.Focus();
                    }));
            }

            txtBuscar.focusAndSelectAll();
        }

        public void Dispose()
        {
        }

        private void fillCbTipo()
        {
            try
            {
                cbTipo.Items.Clear();

                // Distinct drops enum names that share one underlying value, so each value appears
                // once in the combobox.
                foreach (Cli_For.TIPO e in ((Cli_For.TIPO[])Enum.GetValues(typeof(Cli_For.TIPO))).Distinct())
                {
                    if (!e.Equals(Cli_For.TIPO.Todos))
                    {
                        ItemCombobox i = new ItemCombobox() { Text = e.ToString(), Value = e.toStringDescription() };
                        cbTipo.Items.Add(i);

                        // SelectedItems are updated item by item as they are added, so the
                        // preselection follows the constructor's tipo.
                        if (listTipos.Contains(e) || listTipos.Contains(Cli_For.TIPO.Todos))
                            cbTipo.SelectedItems.Add(i);
                        else
                            cbTipo.SelectedItems.Remove(i);
                    }
                }

                // When the negative-permission check returns false the type combobox is locked,
                // and fillTiposForSearch then keeps the constructor's type.
                if (!CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteAlterarTipoClienteNasPesquisas, BLL.Tipo.CLIENTE))
                    cbTipo.IsEnabled = false;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Stores each search field's numeric value as a string, which fillFieldsForSearch parses
        /// back to the enum.
        /// </summary>
        private void fillCbFields()
        {
            try
            {
                cbFields.Items.Clear();
                cbFields.SelectedItems.Clear();

                foreach (Cli_For.FIELDS_FOR_SEARCH e in Enum.GetValues(typeof(Cli_For.FIELDS_FOR_SEARCH)))
                {
                    ItemCombobox i = new ItemCombobox() { Text = e.toStringDescription(), Value = e.toInt().ToString() };
                    cbFields.Items.Add(i);

                    // An empty configuration selects every field; otherwise only the configured
                    // ones are selected.
                    if (!buscaClienteConfig.FieldsForSearch.Any() || buscaClienteConfig.FieldsForSearch.Contains(e.toInt()))
                        cbFields.SelectedItems.Add(i);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Rethrows after returning focus to the search box, so callers such as selectedRowDataGrid
        /// show the message and stop before reading the grid.
        /// </summary>
        private void validSelectedRow()
        {
            try
            {
                if(gridControl.VisibleRowCount.isNotZero())
                {
                    gridControl.validSelectedRow();
                }
                else
                {
                    throw new Exception("Selecione um registro.");
                }
            }
            catch (Exception ex)
            {
                txtBuscar.Focus();
                throw ex;
            }
        }

        /// <summary>
        /// Shared last step of every successful exit: in delivery mode it lets the user pick one of
        /// the customer's delivery addresses, then validates the delivery area. It has no catch, so
        /// a validation failure goes to the caller and the window stays open.
        /// </summary>
        private void showEnderecoEntregaAndValidAreaEntrega()
        {
            if (isDelivery && selectedObject.EnderecosOnlyEntrega().Any())
            {
                EnderecoPessoaUISearch enderecoPessoaUI = new EnderecoPessoaUISearch(
                    selectedObject,
                    EnderecoPessoa.TIPO_ENDERECO.ENTREGA
                );
                enderecoPessoaUI.Owner = this;

                // Cancelling the address picker leaves selMov.EnderecoEntrega as it was.
                Boolean result = enderecoPessoaUI.ShowDialog().Value;

                if (result)
                    selMov.EnderecoEntrega = enderecoPessoaUI.SelEndereco;
            }

            // The last argument is true only for delivery on a PDV whose delivery fee is charged
            // per customer and price table; otherwise that stricter check is not asked for.
            Cli_ForBLL.validAreaEntregaToAddCliente(
                selMov,
                selectedObject,
                isDelivery &&
                Login.get.PDV != null &&
                Login.get.PDV.TipoCobrancaTaxaEntrega.Equals(
                    Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.POR_CLIENTE_E_TABELA_PRECO.toInt()
                )
            );
        }

        /// <summary>
        /// Reloads the full record by the Ide read from the selected row; if that Ide is empty the
        /// previous selectedObject is kept, and the dialog result reflects whichever object
        /// remains.
        /// </summary>
        private void selectedRowDataGrid()
        {
            try
            {
                this.validSelectedRow();

                this.cliForIde = this.gridControl.getGuidValueFromSelectedItem("Ide");

                if (this.cliForIde.isNotEmpty())
                {
                    this.selectedObject = Cli_ForBLL.get(this.cliForIde);
                }

                showEnderecoEntregaAndValidAreaEntrega();

                this.DialogResult = this.selectedObject.Ide.isNotEmpty();

                this.Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                this.selectedRowDataGrid();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #endregion

        #region Grid

        /// <summary>
        /// Applies the saved column layout for the current window type to gridControl.
        /// </summary>
        private void configureGrid()
        {
            try
            {
                GridCliForConfigBLL.configureGrid(Cli_For_Search_ConfigBLL.get(windowsType), this.gridControl);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Checks view permissions for every selected type before a new infinite source is built.
        /// If any check throws, the message goes to the status bar and the grid keeps its previous
        /// source.
        /// </summary>
        private void updateGrid()
        {
            try
            {
                if (this.cbTipo.SelectedItems.Cast<ItemCombobox>().Any(c => c.Value.Equals(Cli_For.TIPO.Cliente.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCliente, BLL.Tipo.CLIENTE);

                if (this.cbTipo.SelectedItems.Cast<ItemCombobox>().Any(c => c.Value.Equals(Cli_For.TIPO.Fornecedor.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFornecedor, BLL.Tipo.CLIENTE);

                if (this.cbTipo.SelectedItems.Cast<ItemCombobox>().Any(c => c.Value.Equals(Cli_For.TIPO.Comissionado.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarComissionado, BLL.Tipo.CLIENTE);

                if (this.cbTipo.SelectedItems.Cast<ItemCombobox>().Any(c => c.Value.Equals(Cli_For.TIPO.Transportadora.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarTransportadora, BLL.Tipo.CLIENTE);

                if (this.cbTipo.SelectedItems.Cast<ItemCombobox>().Any(c => c.Value.Equals(Cli_For.TIPO.Socio.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarSocio, BLL.Tipo.CLIENTE);

                // The infinite source asks for pages on demand through FetchRows as the user
                // scrolls, instead of loading every customer at once.
                DevExpress.Xpf.Data.InfiniteSource infiniteSourceCli = new DevExpress.Xpf.Data.InfiniteSource { ElementType = typeof(Cli_For) };
                // The source is disposed when the window unloads.
                this.Unloaded += (object o, RoutedEventArgs e) => { infiniteSourceCli.Dispose(); };

                infiniteSourceCli.FetchRows += (object o, DevExpress.Xpf.Data.FetchRowsEventArgs e) =>
                {
                    var rslt = FetchRows(e);
                    e.Result = rslt.Rows;
                    e.HasMoreRows = rslt.HasMoreRows;
                };

                this.gridControl.ItemsSource = infiniteSourceCli;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Loads one page of Login.get.User.Linhas rows starting at e.Skip, using the current
        /// filter, types, fields, sort order and super-search filters.
        /// </summary>
        DevExpress.Xpf.Data.FetchRowsResult FetchRows(DevExpress.Xpf.Data.FetchRowsEventArgs e)
        {
            try
            {
                var dt = Cli_ForBLL.list(this.strFiltro, this.listTipos, this.listFields, e.getOrderBy(),
                    e.Skip, Login.get.User.Linhas, (Cli_For.FILTRO_INATIVO)filterInativos,
                    (Cli_For.FILTRO_BLOQUEADO)filterBloqueados, filterIdMercos).ToList();

                object[] rows = dt.ToArray();
                // A full page means more may follow: with Linhas at 50, a 50-row result makes the
                // grid request Skip 50 next, while a 37-row result stops paging.
                return new DevExpress.Xpf.Data.FetchRowsResult(rows, dt.Count.Equals(Login.get.User.Linhas));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion

        #region Events

        /// <summary>
        /// Reads the search text, rebuilds the type and field lists, replaces the grid source and
        /// queues selection of the first row. The two fill methods catch their own errors, so a
        /// failure there still searches with the previous lists.
        /// </summary>
        private void callSearch()
        {
            try
            {
                this.strFiltro = this.txtBuscar.DisplayText;   

                this.fillTiposForSearch();
                this.fillFieldsForSearch();

                this.updateGrid();
                this.selectFirstRow();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Queued on the dispatcher so it runs after the grid has taken its new source.
        /// </summary>
        private void selectFirstRow()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.gridControl.selectFirstItem();
            }));
        }

        /// <summary>
        /// Rebuilds listTipos only when the type combobox is editable; each selected value is
        /// converted to one char and cast to the enum, so each type's description must be a single
        /// character.
        /// </summary>
        private void fillTiposForSearch()
        {
            try
            {
                if (CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteAlterarTipoClienteNasPesquisas, BLL.Tipo.CLIENTE))
                {
                    if (this.cbTipo.EditValue == null)
                        throw new Exception("Informe o tipo que deseja buscar.");

                    this.listTipos.Clear();

                    List<object> items = this.cbTipo.EditValue as List<object>;
                    foreach (object i in items)
                        this.listTipos.Add((Cli_For.TIPO)Convert.ToChar(i.ToString()));
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Requires at least one search field and rebuilds listFields from the selected numeric
        /// strings.
        /// </summary>
        private void fillFieldsForSearch()
        {
            try
            {
                if (this.cbFields.EditValue == null)
                    throw new Exception("Selecione um ou mais campos para realizar a busca.");

                this.listFields.Clear();

                List<object> items = this.cbFields.EditValue as List<object>;

                foreach (object i in items)
                    this.listFields.Add((Cli_For.FIELDS_FOR_SEARCH)i.ToString().toInt());
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Quick-add is just switching the window into form mode.
        /// </summary>
        private void callNewClientePDV()
        {
            this.habilitaComponentes(true);
        }

        /// <summary>
        /// Opens the full registration window. In quick-add mode, selectedObject is first built
        /// from the form so that window opens pre-filled.
        /// </summary>
        private void callNewCliente()
        {
            this.bStatus.Content = string.Empty;

            try
            {
                if (this.windowsType.Equals(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PDV))
                    CommonBLL.valPermissao(Tela.Permite_Acessar_Cadastro_Cliente_No_PDV, BLL.Tipo.CLIENTE);

                if (modoAdicionarCliente)
                    createObjectCliente();

                using (ClienteUI ui = new ClienteUI(selectedObject, false, false, false))
                {
                    ui.Owner = this;
                    bool? result = ui.ShowDialog();

                    // When the registration window leaves no existing customer, selectedObject
                    // becomes empty and this window stays open.
                    selectedObject = Cli_ForBLL.valNotExists(ui.selectedObject) ? new Cli_For() : ui.selectedObject;
                }

                if (selectedObject.Ide.isNotEmpty())
                {
                    showEnderecoEntregaAndValidAreaEntrega();

                    DialogResult = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fills the form from selectedObject. Person type and IE type are set before CNPJ and
        /// inscrição because their change handlers clear those boxes.
        /// </summary>
        private void callEditClienteForDelivery()
        {
            modoEditarCliente = true;

            this.habilitaComponentes(true);

            txtNomeAdd.EditValue = selectedObject.Nome;
            cbFisica.selectIndexFromStringValue(selectedObject.FisicaJuridica);
            cbTipo_IE.selectIndexFromStringValue(selectedObject.Tipo_IE);
            txtCNPJ.EditValue = selectedObject.getFormatCNPJ;
            txtInscricao.EditValue = selectedObject.Inscricao;
            txtNascimento.EditValue = selectedObject.Nascimento.toDateTimeOrNull();
            txtEndereco.EditValue = selectedObject.Endereco;
            txtNum.EditValue = selectedObject.Numero;
            txtComplemento.EditValue = selectedObject.Complemento;
            cbBairro.EditValue = selectedObject.Bairro;
            txtCidade.EditValue = selectedObject.Cidade;
            txtUF.EditValue = selectedObject.UF;
            txtCep.EditValue = selectedObject.getFormatCEP;
            txtFone1.EditValue = selectedObject.Fone1;
        }

        /// <summary>
        /// Opens the full registration window for the selected row, which is reloaded by its Ide;
        /// the window closes only when that dialog returns true with a saved customer.
        /// </summary>
        private void callEdit()
        {
            this.bStatus.Content = string.Empty;

            try
            {
                this.validSelectedRow();

                Guid ide = Guid.Parse(this.gridControl.getStringValueFromSelectedItem("Ide"));

                using (ClienteUI ui = new ClienteUI(Cli_ForBLL.get(ide), true))
                {
                    if (ui.ShowDialog() == true && ui.selectedObject.Ide.isNotEmpty())
                    {
                        this.selectedObject = ui.selectedObject;

                        Cli_ForBLL.validAreaEntregaToAddCliente(
                            selMov,
                            selectedObject,
                            isDelivery &&
                            Login.get.PDV != null &&
                            Login.get.PDV.TipoCobrancaTaxaEntrega.Equals(
                                Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.POR_CLIENTE_E_TABELA_PRECO.toInt()
                            )
                        );

                        showEnderecoEntregaAndValidAreaEntrega();

                        this.DialogResult = this.selectedObject.Ide.isNotEmpty();
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the settings window for this window type; changes are not applied to the current
        /// grid.
        /// </summary>
        private void callOpenConfiguracao()
        {
            try
            {
                Cliente_SearchUI_Config configUI = new Cliente_SearchUI_Config(windowsType);
                configUI.Owner = this;
                configUI.ShowDialog();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biSelecionar_Click(object sender, ItemClickEventArgs e)
        {
            this.callSelectOrAdd();
        }

        private void BiCadCompleto_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callNewCliente();
        }

        private void BiConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callOpenConfiguracao();
        }

        private void BiNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callNewCliente();
        }

        private void BiEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callEdit();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            this.callSearch();
        }

        private void biSelecionar_Click(object sender, RoutedEventArgs e)
        {
            this.selectedRowDataGrid();
        }

        /// <summary>
        /// Any key pressed in the search box clears skipKeyUp, so the matching key release is
        /// handled normally by the window.
        /// </summary>
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            skipKeyUp = false;
        }

        /// <summary>
        /// Down arrow in the search box moves into the grid by selecting its first row.
        /// </summary>
        private void TxtBuscar_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down))
                    this.selectFirstRow();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Marking Return as handled here stops the window's KeyUp handler, which would otherwise
        /// run a new search instead of choosing the row.
        /// </summary>
        private void TableView1_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    e.Handled = true;
                    this.selectedRowDataGrid();
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Up arrow on the first row (handle 0) returns focus to the search box, the reverse of the
        /// Down key in TxtBuscar_KeyUp.
        /// </summary>
        private void GridControl_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Up) && this.tableView1.FocusedRowHandle.isZero())
                    this.txtBuscar.Focus();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the whole window. Return is checked against form mode before
        /// search mode, so Return in form mode saves rather than searches.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // skipKeyUp irá permitir o TxtBuscar_KeyUp e DXRibbonWindow_KeyUp terem sido chamados ao mesmo tempo
                if (skipKeyUp)
                {
                    skipKeyUp = false;
                    return;
                }

                if (e.Key.Equals(Key.F2))
                    this.callNewClientePDV();
                else if (e.Key.Equals(Key.F3))
                    this.callSearch();
                else if (e.Key.Equals(Key.F8))
                    this.callNewCliente();
                else if (e.Key.Equals(Key.F4))
                    this.callEdit();
                else if (e.Key.Equals(Key.G) && Keyboard.Modifiers.Equals(ModifierKeys.Control))
                    this.callOpenConfiguracao();
                else if (e.Key.Equals(Key.B) && Keyboard.Modifiers.Equals(ModifierKeys.Control))
                    this.callSuperBusca();
                else if (e.Key.Equals(Key.Escape) && modoAdicionarCliente == true)
                {
                    // Escape in form mode goes back to search mode instead of closing.
                    modoEditarCliente = false;
                    this.habilitaComponentes(false);
                }
                else if (e.Key.Equals(Key.Escape) && modoAdicionarCliente == false)
                {
                    // Escape in search mode closes the window with no selection.
                    this.DialogResult = false;
                    this.Close();
                }
                else if (e.Key.Equals(Key.Return) && (modoAdicionarCliente == true || modoEditarCliente == true))
                    this.addAndReturn();
                else if (e.Key.Equals(Key.Return) && modoAdicionarCliente == false)
                    this.callSearch();
                else if (e.Key.Equals(Key.F9))
                    searchEnderecoByCep();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// The ribbon close button only hides the window in search mode; in form mode it returns to
        /// the search view.
        /// </summary>
        private void callClose()
        {
            modoEditarCliente = false;

            if (modoAdicionarCliente)
                this.habilitaComponentes(false);
            else if (modoAdicionarCliente == false)
                base.Hide();
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callClose();
        }

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            removeCloseButton();
        }

        /// <summary>
        /// Deferred with BeginInvoke so the template parts exist when they are looked up. With the
        /// close button and caption buttons hidden, the window can only be left through its own
        /// actions.
        /// </summary>
        private void removeCloseButton()
        {
            try
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    var button = (System.Windows.Controls.Button)LayoutHelper.FindElementByName(this, DXWindow.ButtonParts.PART_CloseButton.ToString());

                    if (button != null)
                    {
                        button.IsHitTestVisible = false;
                        button.Opacity = 0;
                        button.Visibility = Visibility.Collapsed;
                    }

                    var grid = (System.Windows.Controls.Grid)LayoutHelper.FindElementByName(this, "PART_Buttons");

                    if (grid != null)
                        grid.Visibility = Visibility.Collapsed;

                    // Maximized in the same deferred step, after the caption buttons are hidden.
                    this.WindowState = WindowState.Maximized;
                }));
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BiSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callSelectOrAdd();
        }

        /// <summary>
        /// Resets every control to search mode first, then hides the search parts when addCliente
        /// is true, so both modes start from a known state.
        /// </summary>
        private void habilitaComponentes(bool addCliente)
        {
            try
            {
                this.modoAdicionarCliente = addCliente;

                this.gridControl.UnselectAll();

                llcAddCliente.Visibility = Visibility.Collapsed;
                llcBuscar.Visibility = cbTipo.Visibility = cbFields.Visibility = llgGrid.Visibility = Visibility.Visible;

                btnSalvar.IsVisible = false;
                biSearch.IsVisible = btnCadastroPDV.IsVisible = btnEditar.IsVisible = btnSelecionar.IsVisible = true;

                btnAreaEntrega.IsVisible = isDelivery;

                if (addCliente)
                {
                    this.llcAddCliente.Visibility = Visibility.Visible;
                    // Whatever was typed in the search box becomes the new customer's name.
                    this.txtNomeAdd.EditValue = this.txtBuscar.DisplayText;

                    llcBuscar.Visibility = cbTipo.Visibility = cbFields.Visibility = llgGrid.Visibility = Visibility.Collapsed;

                    biSearch.IsVisible = btnCadastroPDV.IsVisible = btnEditar.IsVisible = btnSelecionar.IsVisible = false;

                    // Showing Salvar and focusing the name field run at Background priority, after
                    // the layout change has been processed.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {                        
                        btnSalvar.IsVisible = true;
                        txtNomeAdd.Focus();
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        // Writes the displayed text back as the edit value before focus returns,
                        // keeping the search box's value in line with what it shows.
                        this.txtBuscar.EditValue = this.txtBuscar.DisplayText;
                        this.txtBuscar.Focus();
                    }));
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void cbFisica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                this.fillCbFisica();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void cbTipoIESelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.fillTipoIE();
        }

        private void BtnSearchInfoSefaz_Click(object sender, RoutedEventArgs e)
        {
            this.searchInformacaoClienteIeSefaz();
        }

        private void BtnSearchInfoReceita_Click(object sender, RoutedEventArgs e)
        {
            this.searchInformacaoClienteCnpjReceita();
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Sets labels, the CPF or CNPJ mask and the IE controls for the selected person type. The
        /// document box is emptied because a value in one mask does not fit the other.
        /// </summary>
        private void fillCbFisica()
        {
            if (cbFisica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
            {
                this.lblCNPJ.Label = "CPF";
                this.lblRG.Label = "RG";

                this.txtInscricao.IsEnabled = true;
                this.txtCNPJ.Text = string.Empty;
                this.txtCNPJ.Mask = "###.###.###-##";

                // Natural persons get IE type index 2 with its controls hidden; legal persons
                // start at index 0.
                this.cbTipo_IE.SelectedIndex = 2;
                this.lblTipo_IE.Visibility = Visibility.Collapsed;
                this.btnSearchInfoSefaz.Visibility = Visibility.Collapsed;
                this.txtNascimento.Visibility = Visibility.Visible;
            }
            else
            {
                this.lblCNPJ.Label = "CNPJ";
                this.lblRG.Label = "IE";

                this.txtCNPJ.Text = string.Empty;
                this.txtCNPJ.Mask = "##.###.###/####-##";

                this.cbTipo_IE.SelectedIndex = 0;
                this.lblTipo_IE.Visibility = Visibility.Visible;
                this.btnSearchInfoSefaz.Visibility = Visibility.Visible;
                this.txtNascimento.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clears the inscrição, then for legal persons shows the IE field only for contributors;
        /// for natural persons the RG field is always shown.
        /// </summary>
        private void fillTipoIE()
        {
            try
            {
                this.txtInscricao.EditValue = string.Empty;

                if (cbFisica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.JURIDICA.toStringDescription()))
                {
                    if (cbTipo_IE.getStringValue().Equals(Cli_For.TIPO_IE.CONTRIBUINTE.toStringDescription()))
                        this.lblRG.Visibility = Visibility.Visible;
                    else if (cbTipo_IE.getStringValue().Equals(Cli_For.TIPO_IE.ISENTO.toStringDescription()))
                        this.lblRG.Visibility = Visibility.Collapsed;
                    else if (cbTipo_IE.getStringValue().Equals(Cli_For.TIPO_IE.NAO_CONTRIBUINTE.toStringDescription()))
                        this.lblRG.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.lblRG.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Copies the data returned by ReceitaWsBLL into the quick-add form, overwriting what was
        /// typed.
        /// </summary>
        private void fillFormDadosReceita(Cli_For obj)
        {
            this.txtNomeAdd.EditValue = obj.Nome;
            this.txtEndereco.EditValue = obj.Endereco;
            this.txtNum.EditValue = obj.Numero;
            this.txtComplemento.EditValue = obj.Complemento;
            this.cbBairro.EditValue = obj.Bairro;
            this.txtCidade.EditValue = obj.Cidade;
            this.txtUF.EditValue = obj.UF;
            this.txtFone1.EditValue = obj.Fone1;
            this.txtCep.EditValue = obj.CEP;
            this.txtInscricao.EditValue = obj.Inscricao;
        }

        /// <summary>
        /// Sets the person type before the CNPJ because changing the type runs fillCbFisica, which
        /// empties the document box.
        /// </summary>
        private void fillCliente()
        {
            try
            {
                cbFisica.selectIndexFromStringValue(selectedObject.FisicaJuridica);

                this.txtCNPJ.EditValue = selectedObject.CNPJ;
                this.txtUF.EditValue = selectedObject.UF;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillCidadeEUfPadrao()
        {
            try
            {
                this.txtCidade.EditValue = Login.get.Filial.Cidade;
                this.txtUF.EditValue = Login.get.Filial.UF;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// With no document typed, switches to form mode and focuses it at ContextIdle, which runs
        /// after the Background focus on the name field queued by habilitaComponentes.
        /// </summary>
        private void searchInformacaoClienteIeSefaz()
        {
            try
            {
                if (this.txtCNPJ.DisplayText.isEmpty())
                {
                    this.habilitaComponentes(true);

                    Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        this.txtCNPJ.Focus();
                    }));
                }
                else
                {
                    // Otherwise, after validation, the digits are copied to the clipboard and the
                    // UF is parsed as a SintegraUrl name whose description is opened. A UF that is
                    // not a member makes Enum.Parse throw, shown in the status bar.
                    ReceitaWsBLL.isValidInformacaoIeSintegra(this.txtCNPJ.DisplayText, this.txtUF.DisplayText);
                    Clipboard.SetDataObject(this.txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                    System.Diagnostics.Process.Start(((SintegraUrl)Enum.Parse(typeof(SintegraUrl), this.txtUF.DisplayText)).toStringDescription());
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// For a natural person it copies the CPF digits and opens the public CPF lookup page; for
        /// a legal person it fetches the company data and fills the form under a splash screen.
        /// </summary>
        private void searchInformacaoClienteCnpjReceita()
        {
            try
            {
                if (this.txtCNPJ.DisplayText.isEmpty())
                {
                    this.habilitaComponentes(true);

                    Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        this.txtCNPJ.Focus();
                    }));
                }
                else
                {
                    if (cbFisica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
                    {
                        Clipboard.SetDataObject(this.txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                        System.Diagnostics.Process.Start(@"https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp");
                    }
                    else
                    {
                        DXSplashScreen.Show<SplashScreen_View>();
                        fillFormDadosReceita(ReceitaWsBLL.getDadosCliente(this.txtCNPJ.DisplayText));
                        if (DevExpress.Xpf.Core.DXSplashScreen.IsActive) DevExpress.Xpf.Core.DXSplashScreen.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes the splash screen on failure too, so it never stays open over the window.
                if (DevExpress.Xpf.Core.DXSplashScreen.IsActive) DevExpress.Xpf.Core.DXSplashScreen.Close();

                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Outside edit mode a new customer is created with a fresh Guid, the next code (0 in
        /// bridge mode) and type Cliente. In both modes every form field is then copied over
        /// selectedObject.
        /// </summary>
        private void createObjectCliente()
        {
            if(modoEditarCliente == false)
            {
                this.selectedObject = new Cli_For();
                this.selectedObject.Ide = Guid.NewGuid();
                this.selectedObject.Codigo = Login.get.ModoBridge ? 0 : Cli_ForBLL.nextCodigo();
                this.selectedObject.Tipo = Cli_For.TIPO.Cliente.toStringDescription();
            }

            this.selectedObject.Nome = this.txtNomeAdd.DisplayText;
            this.selectedObject.Endereco = this.txtEndereco.DisplayText;
            this.selectedObject.Numero = this.txtNum.DisplayText;
            this.selectedObject.Complemento = this.txtComplemento.DisplayText;
            this.selectedObject.Bairro = cbBairro.DisplayText;
            this.selectedObject.Cidade = this.txtCidade.DisplayText;
            this.selectedObject.UF = this.txtUF.DisplayText;
            this.selectedObject.CEP = this.txtCep.DisplayText;
            this.selectedObject.FisicaJuridica = this.cbFisica.getStringValue();
            this.selectedObject.CNPJ = this.txtCNPJ.DisplayText;
            this.selectedObject.Inscricao = this.txtInscricao.DisplayText;
            this.selectedObject.Nascimento = txtNascimento.getDateTimeValue();
            this.selectedObject.Tipo_IE = cbTipo_IE.getStringValue();
            this.selectedObject.Fone1 = this.txtFone1.DisplayText;
            // The linked city record is looked up by UF and city name from the form.
            this.selectedObject.Cidades = CidadesBLL.get(this.txtUF.DisplayText, this.txtCidade.DisplayText);
        }

        /// <summary>
        /// Shared by the select and save buttons: form mode saves the typed customer, search mode
        /// picks the grid row.
        /// </summary>
        private void callSelectOrAdd()
        {
            try
            {
                if (this.modoAdicionarCliente == true || this.modoEditarCliente == true)
                    this.addAndReturn();
                else this.selectedRowDataGrid();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BiCadastroPDV_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.callNewClientePDV();
        }

        /// <summary>
        /// Opens the advanced filter dialog with the current filters; on OK it stores the three
        /// returned filters and rebuilds the grid with the existing search text and lists.
        /// </summary>
        private void callSuperBusca()
        {
            try
            {
                using (Cliente_SearchUI_SuperBusca ui = new Cliente_SearchUI_SuperBusca(filterInativos, filterBloqueados, true))
                {
                    ui.Owner = this;
                    bool? result = ui.ShowDialog();

                    if (result == true)
                    {
                        filterInativos = ui.filtroInativos;
                        filterBloqueados = ui.filtroBloqueados;
                        filterIdMercos = ui.filtroIdMercos;
                        updateGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biSuperBusca_ItemClick(object sender, ItemClickEventArgs e)
        {
            callSuperBusca();
        }

        /// <summary>
        /// Builds the customer from the form, validates the delivery area, saves it together with
        /// the sale, then picks the delivery address and closes. Validation comes first, so a
        /// rejected area stops the save.
        /// </summary>
        private void addAndReturn()
        {
            try
            {
                createObjectCliente();

                Cli_ForBLL.validAreaEntregaToAddCliente(
                    selMov,
                    selectedObject,
                    isDelivery &&
                    Login.get.PDV != null &&
                    Login.get.PDV.TipoCobrancaTaxaEntrega.Equals(
                        Entity.Configs.Gourmet_Config.COBRANCA_TAXA_ENTREGA.POR_CLIENTE_E_TABELA_PRECO.toInt()
                    )
                );

                Cli_ForBLL.saveFromPDV(this.selectedObject, this.selMov);

                showEnderecoEntregaAndValidAreaEntrega();

                DialogResult = this.selectedObject.Ide.isNotEmpty();
                this.Close();
            }
            catch (Exception ex)
            {
                // On a failure outside edit mode selectedObject is replaced with an empty Cli_For,
                // so a caller reading it after a failed save never receives a half-built customer.
                // In edit mode the existing customer is kept so a retry still updates it.
                if (modoEditarCliente == false)
                    selectedObject = new Cli_For() ;
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the city search with the typed text and copies its selection back into the city
        /// and UF boxes.
        /// </summary>
        private void callCidadeClienteSearch(string start_filtro)
        {
            using (CidadesSearch ui = new CidadesSearch(start_filtro))
            {
                ui.ShowDialog();
                this.selCidade = ui.selObj;
                this.fillCidade();
            }
        }

        private void txtCidadeCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callCidadeClienteSearch(this.txtCidade.DisplayText);
        }

        /// <summary>
        /// Looks the city up by UF and name, then by name alone, and writes the result back, so a
        /// match makes both boxes consistent.
        /// </summary>
        private void txtCidadeCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            selCidade = CidadesBLL.get(txtUF.DisplayText, txtCidade.DisplayText);

            if (selCidade.Ide.isEmpty())
                selCidade = CidadesBLL.get(txtCidade.DisplayText);

            fillCidade();
        }

        private void searchCidadeCliente_Click(object sender, RoutedEventArgs e)
        {
            callCidadeClienteSearch(this.txtCidade.DisplayText);
        }

        /// <summary>
        /// Writes selCidade into the city and UF boxes.
        /// </summary>
        private void fillCidade()
        {
            this.txtCidade.EditValue = this.selCidade.Cidade;
            this.txtUF.EditValue = this.selCidade.UF;
        }

        private void fillEnderecoByAreaEntrega(AreaEntrega areaEntrega)
        {
            this.txtUF.EditValue = areaEntrega.UF;
            this.txtCidade.EditValue = areaEntrega.Cidade;
            this.cbBairro.EditValue = areaEntrega.Bairro;
        }

        /// <summary>
        /// Reloads the delivery areas and offers their neighbourhood names as cbBairro's choices.
        /// </summary>
        private void fillCbAreaEntrega()
        {
            listAreaEntrega = AreaEntregaBLL.list(0, 0);

            cbBairro.ItemsSource = listAreaEntrega.Select(i => i.Bairro).ToList();
            cbBairro.RefreshData();
        }

        /// <summary>
        /// Lets the user register a delivery area if they hold the permission; otherwise
        /// callLiberarPassword asks another user to authorize it. The || means the password dialog
        /// appears only when the permission check fails.
        /// </summary>
        private void validOpenAreaEntrega()
        {
            try
            {
                if (CommonBLL.valPermissao(Tela.AreaEntrega, BLL.Tipo.SISTEMA, Login.get.User) || callLiberarPassword(Tela.AreaEntrega, BLL.Tipo.SISTEMA))
                    callAddAreaEntrega();
                else return;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Needs a neighbourhood. An area with the same neighbourhood, city and UF supplies the
        /// starting fee; if there is none, a new AreaEntrega supplies it.
        /// </summary>
        private void callAddAreaEntrega()
        {
            string bairro = cbBairro.DisplayText;
            string cidade = txtCidade.DisplayText;
            string uf = txtUF.DisplayText;

            if (bairro.isEmpty())
                throw new Exception("Selecione o bairro");

            AreaEntrega areaEntrega = listAreaEntrega.FirstOrDefault(i => i.Bairro.Equals(bairro) && i.Cidade.Equals(cidade) && i.UF.Equals(uf)) ?? new AreaEntrega();

            using (InformarTaxaEntregaUI informarTaxaEntregaUI = new InformarTaxaEntregaUI(areaEntrega.Valor))
            {
                informarTaxaEntregaUI.ShowDialog();

                if (informarTaxaEntregaUI?.DialogResult == true)
                {
                    decimal valorTaxaEntrega = informarTaxaEntregaUI != null ? informarTaxaEntregaUI.valorTaxaEntrega : 0;
                    // Creates the area only if it does not exist yet, then reloads the choices and
                    // copies its location into the form.
                    AreaEntrega newAreaEntrega = AreaEntregaBLL.createNewAreaEntregaIfNotExists(uf, cidade, bairro, valorTaxaEntrega);

                    fillCbAreaEntrega();
                    fillEnderecoByAreaEntrega(newAreaEntrega);
                }
            }
        }

        private void btnInsertAreaEntrega_Click(object sender, RoutedEventArgs e)
        {
            validOpenAreaEntrega();
        }

        private void SearchCep_Click(object sender, RoutedEventArgs e)
        {
            searchEnderecoByCep();
        }

        /// <summary>
        /// Looks up the address by postal code under a splash screen. With no digits typed it only
        /// selects the field, and finally hides the splash screen in both cases.
        /// </summary>
        private void searchEnderecoByCep()
        {
            try
            {
                if (txtCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                    txtCep.focusAndSelectAll();
                else
                {
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(EnderecoBLL.getEnderecoByCep(txtCep.DisplayText));
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        private void biAreaEntrega_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opened without an owner and without waiting, so the search window stays usable.
                AreaEntregaUI ui = new AreaEntregaUI();
                ui.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fills the address from the postal-code lookup; focus moves to the number field only when
        /// a postal code came back.
        /// </summary>
        private void fillEnderecoByApi(Entity.BuscaCep.Endereco endereco)
        {
            txtEndereco.EditValue = endereco.logradouro;
            txtComplemento.EditValue = endereco.complemento;
            cbBairro.EditValue = endereco.bairro;
            txtCidade.EditValue = endereco.localidade;
            txtUF.EditValue = endereco.uf;

            if (endereco.cep.isNotEmpty())
                txtNum.Focus();
        }

        /// <summary>
        /// The numeric keypad plus key opens delivery-area registration; marking it handled keeps
        /// the character out of the neighbourhood box.
        /// </summary>
        private void cbBairro_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Add))
            {
                e.Handled = true;
                validOpenAreaEntrega();
            }
        }

        /// <summary>
        /// Asks for an authorizing user, by barcode password when the PDV is set up for it and
        /// otherwise by user and password. It returns whether that user was validated and logs the
        /// release when it was.
        /// </summary>
        public bool callLiberarPassword(Tela telaPermissao, BLL.Tipo type = BLL.Tipo.CLIENTE, bool validaPermissaoNegativa = false)
        {
            bool blnValidado = false;
            Funcionario userLiberou = new Funcionario();

            try
            {
                if (Login.get.PDV != null && Login.get.PDV.UsarSenhaBarras)
                {
                    Venda_RapidaUI_ExigeSenha usuarioUI_Senha = new Venda_RapidaUI_ExigeSenha(telaPermissao, validaPermissaoNegativa, BLL.Tipo.CLIENTE);
                    usuarioUI_Senha.Owner = this;
                    usuarioUI_Senha.ShowDialog();

                    userLiberou = usuarioUI_Senha.userLiberou;
                    blnValidado = usuarioUI_Senha.blnValidado;
                }
                else
                {
                    Venda_RapidaUI_ExigeSenhaUser usuarioUI_Ide = new Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa);
                    usuarioUI_Ide.Owner = this;
                    usuarioUI_Ide.ShowDialog();

                    blnValidado = usuarioUI_Ide.blnValidado;
                    userLiberou = usuarioUI_Ide.userLiberou;
                }
            }
            catch (Exception)
            { throw; }

            if (blnValidado)
                LogBLL.save(BLL.Tipo.SISTEMA, Tela.AreaEntrega.logPermitiu("Permitiu alterar informações sobre área de entrega"), Tela.AreaEntrega, userLiberou);

            return blnValidado;
        }

        #endregion
    }
}
