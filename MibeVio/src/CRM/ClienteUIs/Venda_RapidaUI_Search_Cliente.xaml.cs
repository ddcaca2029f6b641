/*
 * Lets the user pick the customer (Cli_For) for a sale movement (Movimento) in one of four ways:
 * choosing a row from a lazily paged grid, typing a CPF/CNPJ for a quick consumer record (F3),
 * filling a short add form, or opening the full customer editor (F8). habilitaComponentes switches
 * between search mode (grid plus select/configure buttons) and add mode (add layout plus save
 * button), and callSelectOrAdd routes Enter, double-click and save according to which group is
 * visible. The chosen customer is left in selectedObject for the caller. Most failures are written
 * to the status bar bStatus instead of escaping the window.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using BLL.Configs;
using BLL.GridConfig;
using BLL.ReceitaWs;
using Entity;
using Entity.Enumerators;
using Entity.Configs;
using DevExpress.Data.Linq;
using DevExpress.Data.Filtering;
using System.Collections.Generic;
using Util;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using System.Diagnostics;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Ribbon;
using System.Windows.Threading;

namespace MibeVio.CRM.ClienteUIs
{
    public partial class Venda_RapidaUI_Search_Cliente : DXRibbonWindow, IDisposable
    {
        LinqInstantFeedbackSource linq = new LinqInstantFeedbackSource();
        /// <summary>
        /// Search text that FetchRows reads on every page request; it changes only when callSearch
        /// runs, so typing alone does not change the listed rows.
        /// </summary>
        string strFiltro = string.Empty;
        string strTipo = string.Empty;
        /// <summary>
        /// The single customer type the grid lists; the constructor replaces this default with its
        /// tipo argument.
        /// </summary>
        Cli_For.TIPO tipoCliente = Cli_For.TIPO.CONSUMIDOR;
        Movimento selMovimento;
        /// <summary>
        /// Set true in the constructor, so the first KeyUp the window receives only clears it and
        /// runs no shortcut.
        /// </summary>
        bool _handler = false;
        bool obrigaCNPJ;
        /// <summary>
        /// Mirrors the last argument given to habilitaComponentes; txtBuscar_PreviewKeyDown uses it
        /// to decide whether Enter saves or searches.
        /// </summary>
        bool modoAdicionarClientes;

        /// <summary>
        /// Result read by the caller; the catch blocks in addAndReturn and btnImport_Click reset it
        /// to a new Cli_For, so a failed save leaves an object with an empty Ide.
        /// </summary>
        public Cli_For selectedObject { get; private set; }

        public Venda_RapidaUI_Search_Cliente(Cli_For cliSelecionado, Movimento m, bool fill = false, bool obrigaCNPJ = false, Cli_For.TIPO tipo = Cli_For.TIPO.CONSUMIDOR)
        {
            InitializeComponent();
            MovimentoBLL.isValidOperacoesBridge(m, false);
            _handler = true;
            selMovimento = m;
            this.obrigaCNPJ = obrigaCNPJ;

            selectedObject = cliSelecionado;
            tipoCliente = tipo;
            // The grid layout is loaded before the first search attaches a data source, and the
            // window opens in search mode.
            configureGrid();
            habilitaComponentes(false);
            this.PreviewKeyDown += HandleEsc;

            // Runs an initial search with whatever txtBuscar holds, then puts the cursor in the
            // search box.
            callSearch();
            txtBuscar.Focus();
            // Sets the CPF/CNPJ labels, mask and IE type for the person type currently selected in
            // cbFisica.
            fillCbFisica();

            // With fill, the window opens in add mode and copies the passed customer's person
            // type, CNPJ and UF into the form.
            if (fill)
            {
                callAddCliente();
                fillCliente();
            }

            // cliSelecionado must not be null; an existing customer is shown in the label, while a
            // new one gets the branch's city and UF as defaults.
            if (selectedObject.Ide.isNotEmpty())
                lblCliente_Selecionado.Content = selectedObject.Codigo + " - " + selectedObject.Nome;
            else
                fillCidadeEUfPadrao();
        }

        /// <summary>
        /// Prefills city and UF with the values of the logged-in user's branch.
        /// </summary>
        private void fillCidadeEUfPadrao()
        {
            try
            {
                txtCidade.Text = Login.get.Filial.Cidade;
                txtUF.Text = Login.get.Filial.UF;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Attached to PreviewKeyDown, so Esc is seen before the focused editor; marking it handled
        /// keeps child controls from acting on it as well.
        /// </summary>
        void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.DialogResult = false;
                this.Hide();
            }
        }

        /// <summary>
        /// Loads the saved column layout for the customer search window; a failure only reports to
        /// the status bar and the window keeps working.
        /// </summary>
        void configureGrid()
        {
            try
            {
                var config = Cli_For_Search_ConfigBLL.get(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CADASTRO_CLI_FOR_SEARCH);
                GridCliForConfigBLL.configureGrid(config, gridControl);
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        /// <summary>
        /// Each call builds a new InfiniteSource, so scrolling restarts from the first row; every
        /// call also adds an Unloaded handler that disposes only its own source.
        /// </summary>
        void updateGrid()
        {
            var source = new InfiniteSource { ElementType = typeof(Cli_For) };
            Unloaded += (o, e) => source.Dispose();
            source.FetchRows += delegate (object o, FetchRowsEventArgs e) {
                var result = FetchRows(e);
                e.Result = result.Rows;
                e.HasMoreRows = result.HasMoreRows;
            };
            gridControl.ItemsSource = source;
        }

        /// <summary>
        /// Called by the grid each time it needs more rows: e.Skip is the offset and the user's
        /// Linhas setting is the page size, limited to active, unblocked customers of tipoCliente.
        /// </summary>
        FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var lstType = new List<Cli_For.TIPO>() { tipoCliente };
            var list = Cli_ForBLL.list(
                strFiltro,
                lstType,
                new List<Cli_For.FIELDS_FOR_SEARCH>(),
                e.getOrderBy(string.Empty),
                e.Skip,
                Login.get.User.Linhas,
                Cli_For.FILTRO_INATIVO.ATIVO,
                Cli_For.FILTRO_BLOQUEADO.DESBLOQUEADO).ToList();

            // A full page reports more rows: with Linhas 50, a fetch returning 50 makes the grid
            // ask again with Skip 50, while one returning 37 ends paging; a total that is an exact
            // multiple costs one extra empty fetch.
            return new FetchRowsResult(list.ToArray(), list.Count == Login.get.User.Linhas, null);
        }

        void fillCliente()
        {
            try
            {
                // The person type is set before the CNPJ because fillCbFisica empties txtCNPJ
                // whenever it runs.
                cbFisica.selectIndexFromStringValue(selectedObject.FisicaJuridica);
                txtCNPJ.EditValue = selectedObject.CNPJ;
                txtUF.EditValue = selectedObject.UF;
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        /// <summary>
        /// Returns to search mode, which also clears the grid selection, captures the filter text
        /// and replaces the grid source.
        /// </summary>
        void callSearch()
        {
            habilitaComponentes(false);
            strFiltro = txtBuscar.Text;
            gridControl.ShowLoadingPanel = false;
            updateGrid();
        }

        /// <summary>
        /// Requires exactly one selected row and a movement that is not yet efetivado.
        /// </summary>
        void validSelectGridRow()
        {
            if (!(gridControl.GetSelectedRowHandles().Length == 1))
                throw new ExceptionFP("Selecione um registro");

            if (selMovimento.Efetivado)
                throw new ExceptionFP("Movimento já efetivado.");
        }

        /// <summary>
        /// Turns the selected row into a customer by reading its Ide column text and reloading the
        /// record by Guid; the window closes only after every check in validFormBasic passes.
        /// </summary>
        void selectedGridRow()
        {
            try
            {
                validSelectGridRow();
                // The first selected row handle is converted to text and parsed back to an int
                // before its Ide cell is read; Guid.Parse on the next line throws on text that is
                // not a GUID, and that error ends in the status bar.
                string gridValue = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns["Ide"]).ToString();
                if (gridValue != null) selectedObject = Cli_ForBLL.get(Guid.Parse(gridValue));
                validFormBasic();
                DialogResult = !selectedObject.Ide.Equals(Guid.Empty);
                this.Close();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        /// <summary>
        /// Builds a customer from the add form, validates it, then saves it with the minimum
        /// required fields check; DialogResult depends on the Ide after saving.
        /// </summary>
        void addAndReturn()
        {
            try
            {
                selectedObject = createObjectCliente();
                // createObjectCliente assigns Guid.NewGuid, so the empty-Ide check in
                // validFormBasic passes here and the remaining checks decide.
                validFormAdd();
                Cli_ForBLL.saveWithValidPermission(selectedObject, Cli_For.VALIDACAO_CADASTRO_CLIENTE.CAMPOS_OBG_MINIMO);
                DialogResult = selectedObject.Ide.isNotEmpty();
                this.Close();
            }
            catch (Exception e)
            {
                selectedObject = new Cli_For();
                bStatus.Content = e.getExceptionMessage();
            }
        }

        /// <summary>
        /// In add mode the search box doubles as the name field, so an empty txtBuscar means no
        /// name.
        /// </summary>
        void validFormAdd()
        {
            validFormBasic();

            if (string.IsNullOrEmpty(txtBuscar.Text))
            {
                txtBuscar.Focus();
                throw new ExceptionFP("Nome é obrigatório.");
            }
        }

        /// <summary>
        /// Checks run in order: the customer must exist and have a UF, the movement must not be
        /// efetivado, and a blocked customer is accepted only when the movement has Liberou_Saida.
        /// </summary>
        void validFormBasic()
        {
            if (selectedObject.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Cliente não localizado.");

            if(string.IsNullOrWhiteSpace(selectedObject.UF))
                throw new ExceptionFP("Cliente sem UF.");

            if (selMovimento.Efetivado)
                throw new ExceptionFP("Movimento já efetivado.");

            if (selectedObject.Bloqueado && !selMovimento.Liberou_Saida)
                throw new ExceptionFP("Cliente encontra-se bloqueado");
        }

        /// <summary>
        /// Visibility is used as the mode flag: the grid selects, the add layout saves, and when
        /// neither is visible nothing happens.
        /// </summary>
        void callSelectOrAdd()
        {
            try
            {
                if (gridControl.Visibility == Visibility.Visible)
                    selectedGridRow();
                else if (llcAddCliente.Visibility == Visibility.Visible)
                    addAndReturn();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        #region Events

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callSelectOrAdd();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Hide();
        }

        /// <summary>
        /// Enter saves in add mode and searches otherwise; plus keys switch to add mode and jump to
        /// the address; Down moves focus to the first grid row.
        /// </summary>
        private void txtBuscar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && modoAdicionarClientes)
            {
                callSelectOrAdd();
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                // This Enter is not marked handled, so other handlers still receive it after the
                // search.
                callSearch();
            }
            else if (e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                callAddCliente();
                txtEndereco.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                gridControl.Focus();
                gridControl.View.MoveFirstRow();
                gridControl.SelectItem(0);
                e.Handled = true;
            }
        }

        void callAddCliente()
        {
            habilitaComponentes(true);
        }

        /// <summary>
        /// Hides both groups and clears the grid selection first, then shows exactly one group, so
        /// a mode switch never leaves a stale row selected.
        /// </summary>
        void habilitaComponentes(bool addCliente)
        {
            modoAdicionarClientes = addCliente;
            gridControl.UnselectAll();
            llcAddCliente.Visibility = Visibility.Hidden;
            btnSalvar.Visibility = Visibility.Hidden;

            gridControl.Visibility = Visibility.Hidden;
            btnSelecionar.Visibility = Visibility.Hidden;
            btnConfigurar.Visibility = Visibility.Hidden;

            if (addCliente)
            {
                llcAddCliente.Visibility = Visibility.Visible;
                btnSalvar.Visibility = Visibility.Visible;
            }
            else
            {
                gridControl.Visibility = Visibility.Visible;
                btnSelecionar.Visibility = btnConfigurar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Quick consumer registration from the search box (F3): an existing CPF/CNPJ is returned
        /// as found, without the checks in validFormBasic; otherwise a record named Consumidor is
        /// saved with the branch UF.
        /// </summary>
        void callAddConsumidor()
        {
            try
            {
                var strInput = txtBuscar.DisplayText;
                // Separators are stripped only to count digits: "000.000.000-00" becomes 11 digits
                // and is marked F, while 14 digits are marked J; other lengths leave
                // FisicaJuridica unset for validCPF_CNPJ to judge.
                var strValue = txtBuscar.DisplayText.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty).Replace("_", string.Empty).Replace(",", string.Empty);
                if (string.IsNullOrWhiteSpace(strInput)) throw new Exception("Digite o CPF/CNPJ do cliente");
                var cliFor = new Cli_For();
                // The masked input, not the stripped digits, is stored and used for the lookup.
                cliFor.CNPJ = strInput;
                if (strValue.Length.Equals(11))
                    cliFor.FisicaJuridica = "F";
                else if (strValue.Length.Equals(14))
                    cliFor.FisicaJuridica = "J";
                if (cliFor.validCPF_CNPJ)
                {
                    var cli = Cli_ForBLL.getByCpfOrCnpj(strInput) ?? new Cli_For();
                    if (cli.Ide.isNotEmpty())
                    {
                        selectedObject = cli;
                        DialogResult = true;
                        this.Close();
                    }
                    else
                    {
                        // A code is drawn only outside bridge mode.
                        if (Login.get.isNotModoBridge)
                            cliFor.Codigo = Cli_ForBLL.nextCodigo();
                        cliFor.Nome = "Consumidor";
                        cliFor.Tipo = Cli_For.TIPO.CONSUMIDOR.toStringDescription();
                        cliFor.UF = Login.get.Filial.UF;
                        Cli_ForBLL.saveWithValidPermission(cliFor, Cli_For.VALIDACAO_CADASTRO_CLIENTE.HABILITAR_CONSUMIDOR);
                        selectedObject = cliFor;
                        DialogResult = selectedObject.Ide.isNotEmpty();
                        this.Close();
                    }
                }
                else
                {
                    txtBuscar.SelectAll();
                    throw new Exception("CPF/CNPJ Inválido");
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearch();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void addCliente_Click(object sender, RoutedEventArgs e)
        {
            callAddCliente();
        }
        #endregion

        private void cbFisica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCbFisica();
        }

        /// <summary>
        /// "F" switches the form to an individual (CPF mask, RG label, IE type index 2, SEFAZ
        /// button hidden); any other value, including no selection, is treated as a legal entity
        /// with CNPJ and IE; txtCNPJ is always emptied.
        /// </summary>
        private void fillCbFisica()
        {
            var box = (ItemCombobox)(cbFisica.SelectedItem ?? new ItemCombobox());

            if (box.Value.Equals("F"))
            {
                lblCNPJ.Label = "CPF";
                lblRG.Label = "RG";
                txtInscricao.IsEnabled = true;

                txtCNPJ.Text = string.Empty;
                txtCNPJ.Mask = "###.###.###-##";
                cbTipo_IE.SelectedIndex = 2;
                lblTipo_IE.Visibility = Visibility.Hidden;
                btnSearchInfoSefaz.Visibility = Visibility.Hidden;
            }
            else
            {
                lblCNPJ.Label = "CNPJ";
                lblRG.Label = "IE";
                txtCNPJ.Text = string.Empty;
                txtCNPJ.Mask = "##.###.###/####-##";
                cbTipo_IE.SelectedIndex = 0;
                lblTipo_IE.Visibility = Visibility.Visible;
                btnSearchInfoSefaz.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clears the inscription; for a legal entity the RG/IE field is shown only for IE type
        /// "C", and for anything else it stays visible.
        /// </summary>
        private void cbTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            txtInscricao.Text = string.Empty;

            var cbf = (ItemCombobox)(cbFisica.SelectedItem ?? new ItemCombobox());

            if (cbf.Value.Equals("J"))
            {
                var obj = (ItemCombobox)(cbTipo_IE.SelectedItem ?? new ItemCombobox());

                if (obj.Value.Equals("C"))
                    lblRG.Visibility = Visibility.Visible;
                else if (obj.Value.Equals("I"))
                    lblRG.Visibility = Visibility.Hidden;
                else if (obj.Value.Equals("N"))
                    lblRG.Visibility = Visibility.Hidden;
            }
            else
            {
                lblRG.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Window shortcuts: F2 add mode, F3 quick consumer, F6 Receita lookup, F7 Sintegra page,
        /// F8 full editor, Ctrl+G grid layout.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (_handler) { _handler = false; return; }
            if (e.Key.Equals(Key.F2)) callAddCliente();
            else if (e.Key.Equals(Key.F3)) callAddConsumidor();
            else if (e.Key == Key.F6) searchInformacaoClienteCnpjReceita();
            else if (e.Key == Key.F7) searchInformacaoClienteIeSefaz();
            else if (e.Key.Equals(Key.F8)) btnImport_Click(sender, e);
            else if (e.Key == Key.G && Keyboard.Modifiers == ModifierKeys.Control) callConfigurarGrid();
        }

        /// <summary>
        /// Each add-form field handler below does the same: Enter submits through callSelectOrAdd.
        /// </summary>
        private void txtCNPJ_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtEndereco_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtComplemento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtBairro_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtCidade_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtUF_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtCep_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtFone1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void txtInscricao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
                callSelectOrAdd();
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            callSelectOrAdd();
        }

        /// <summary>
        /// Marked handled so the grid does not also process Enter.
        /// </summary>
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                callSelectOrAdd();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only non-empty values overwrite, so fields the user typed stay where the lookup returned
        /// nothing; the name goes into the search box.
        /// </summary>
        private void fillFormDadosReceita(Cli_For obj)
        {
            if (StringExtension.isNotEmpty(obj.Nome)) txtBuscar.EditValue = obj.Nome;
            if (StringExtension.isNotEmpty(obj.Endereco)) txtEndereco.EditValue = obj.Endereco;
            if (StringExtension.isNotEmpty(obj.Numero)) txtNum.EditValue = obj.Numero;
            if (StringExtension.isNotEmpty(obj.Complemento)) txtComplemento.EditValue = obj.Complemento;
            if (StringExtension.isNotEmpty(obj.Bairro)) txtBairro.EditValue = obj.Bairro;
            if (StringExtension.isNotEmpty(obj.Cidade)) txtCidade.EditValue = obj.Cidade;
            if (StringExtension.isNotEmpty(obj.UF)) txtUF.EditValue = obj.UF;
            if (StringExtension.isNotEmpty(obj.Fone1)) txtFone1.EditValue = obj.Fone1;
            if (StringExtension.isNotEmpty(obj.CEP)) txtCep.EditValue = obj.CEP;
            if (StringExtension.isNotEmpty(obj.Inscricao)) txtInscricao.EditValue = obj.Inscricao;
        }

        /// <summary>
        /// With no CPF/CNPJ it switches to add mode and focuses the CNPJ field at ContextIdle,
        /// after the newly shown fields are laid out.
        /// </summary>
        private void searchInformacaoClienteCnpjReceita()
        {
            try
            {
                if (StringExtension.isEmpty(txtCNPJ.DisplayText))
                {
                    habilitaComponentes(true);
                    this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        txtCNPJ.Focus();
                    }));
                }
                else
                {
                    if (cbFisica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
                    {
                        // For an individual, the digits are copied to the clipboard and the public
                        // CPF status page is opened in the browser.
                        Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                        Process.Start("https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp");
                    }
                    else
                    {
                        // For a legal entity, company data is fetched while a splash screen shows;
                        // the catch also closes the splash, so an error never leaves it open.
                        DXSplashScreen.Show<SplashScreen_View>();
                        fillFormDadosReceita(ReceitaWsBLL.getDadosCliente(txtCNPJ.DisplayText));
                        if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BtnSearchInfoReceita_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteCnpjReceita();
        }

        /// <summary>
        /// Same empty-CNPJ handling as the Receita lookup; otherwise it checks CNPJ and UF, copies
        /// the digits and opens the Sintegra page whose SintegraUrl member name equals the UF text.
        /// </summary>
        private void searchInformacaoClienteIeSefaz()
        {
            try
            {
                if (txtCNPJ.DisplayText.isEmpty())
                {
                    habilitaComponentes(true);
                    this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        txtCNPJ.Focus();
                    }));
                }
                else
                {
                    ReceitaWsBLL.isValidInformacaoIeSintegra(txtCNPJ.DisplayText, txtUF.DisplayText);
                    Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                    // Enum.Parse throws for a UF text that is not a member name, and that message
                    // goes to the status bar.
                    Process.Start(((SintegraUrl)Enum.Parse(typeof(SintegraUrl), txtUF.DisplayText)).toStringDescription());
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BtnSearchInfoSefaz_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteIeSefaz();
        }

        /// <summary>
        /// Builds an unsaved customer from the add form with a fresh Ide; Codigo is 0 in bridge
        /// mode and the next code otherwise.
        /// </summary>
        private Cli_For createObjectCliente()
        {
            var obj = new Cli_For();
            obj.Ide = Guid.NewGuid();
            obj.Codigo = Login.get.ModoBridge ? 0 : Cli_ForBLL.nextCodigo();
            obj.Nome = txtBuscar.Text;
            obj.Tipo = 'C'.ToString();
            obj.Endereco = txtEndereco.Text;
            obj.Numero = txtNum.Text;
            obj.Complemento = txtComplemento.Text;
            obj.Bairro = txtBairro.Text;
            obj.Cidade = txtCidade.Text;
            obj.UF = txtUF.Text;
            obj.CEP = txtCep.Text;
            obj.FisicaJuridica = ((ItemCombobox)(cbFisica.SelectedItem ?? new ItemCombobox())).Value.ToString();
            obj.CNPJ = txtCNPJ.Text;
            obj.Inscricao = txtInscricao.Text;
            obj.Tipo_IE = ((ItemCombobox)(cbTipo_IE.SelectedItem ?? new ItemCombobox())).Value.ToString();
            obj.Fone1 = txtFone1.Text;
            // The city record is looked up from the UF and city editor values.
            obj.Cidades = CidadesBLL.get(txtUF.EditValue.ToString(), txtCidade.EditValue.ToString());
            return obj;
        }

        /// <summary>
        /// Permission is checked first; the selected grid row is loaded, or a draft is built from
        /// the form, and the full editor ClienteUI opens modally over this window.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Permite_Acessar_Cadastro_Cliente_No_PDV);

                // habilitaComponentes clears the selection, so in add mode this always takes the
                // form draft.
                if (gridControl.GetSelectedRowHandles().Length > 0)
                {
                    string gridValue = gridControl.GetCellDisplayText(int.Parse(gridControl.GetSelectedRowHandles().GetValue(0).ToString()), gridControl.Columns["Ide"]).ToString();
                    selectedObject = Cli_ForBLL.get(Guid.Parse(gridValue));
                }
                else
                {
                    selectedObject = createObjectCliente();
                }

                using (var pview = new ClienteUI(selectedObject, false, false, false))
                {
                    pview.Owner = this;
                    var result = pview.ShowDialog();
                    // The editor's result is kept only when valNotExists rejects it as missing no
                    // longer; otherwise an empty customer makes DialogResult false.
                    selectedObject = Cli_ForBLL.valNotExists(pview.selectedObject) ? (new Cli_For()) : pview.selectedObject;
                }

                this.DialogResult = selectedObject.Ide.isNotEmpty();
                this.Close();
            }
            catch (Exception ex)
            {
                selectedObject = new Cli_For();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Opens the layout editor for the same window key configureGrid reads; ExceptionFP goes to
        /// the status bar, other errors to a message box.
        /// </summary>
        private void callConfigurarGrid()
        {
            try
            {
                var view = new Cliente_SearchUI_Config(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.CADASTRO_CLI_FOR_SEARCH);
                view.Owner = this;
                view.ShowDialog();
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

        private void btnConfigurar_Click(object sender, RoutedEventArgs e)
        {
            callConfigurarGrid();
        }

        /// <summary>
        /// Same path as Enter and double-click.
        /// </summary>
        private void btnSelecoinar_Click(object sender, RoutedEventArgs e)
        {
            callSelectOrAdd();
        }
    }
}
