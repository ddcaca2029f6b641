/*
 * Collects filters for service-order reports (branch, date range, client, technician, order type,
 * order situation and date type) and opens a result window for the report chosen in cbAgrupamento.
 * The selected report code drives two things: which favorite record is looked up to toggle the
 * add/remove favorite buttons, and which parameter object callImprimir builds. Client, technician
 * and branch share one pattern: a code typed in a text box is resolved into a selected entity on
 * focus loss, or through a search dialog opened with the Down key or a button. A fill method then
 * writes that entity's code and name back to the screen. Validation errors and caught exceptions
 * appear in the bStatus label instead of a message box.
 */
using BLL;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using Entity.Reports.Enums;
using MibeVio.CRM;
using MibeVio.Configuracoes.FuncionarioUIs;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Entity.Reports;
using MibeVio.Configuracoes;

namespace MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs
{
    /// <summary>
    /// Interaction logic for OrdemServicoRelatorioUI.xaml
    /// </summary>
    public partial class OrdemServicoRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        #region Atributos

        /// <summary>
        /// The first entry is an empty OS_Tipo, which gives the combo a blank choice; it is the
        /// combo's ItemsSource and is passed as the selected item to the report parameters.
        /// </summary>
        private List<OS_Tipo> tiposOS;

        /// <summary>
        /// Built like tiposOS: an empty OS_Situacao first, then every situation returned by the
        /// list call with an empty filter.
        /// </summary>
        private List<OS_Situacao> situacaoOS;

        /// <summary>
        /// Starts as an empty client whose code is zero, which fillCliente shows as an empty text
        /// box; it is replaced by lookups and search dialogs.
        /// </summary>
        public Cli_For selCliente = new Cli_For();

        public Funcionario selTecnico = new Funcionario();

        public OS_Situacao selSituacaoOS = new OS_Situacao();

        public OS_Tipo selTipoOS = new OS_Tipo();

        public string selTipoData = string.Empty;

        public DateTime dataIn = new DateTime();

        public DateTime dataFn = new DateTime();

        /// <summary>
        /// Starts as the logged-in branch. validForm rejects printing while its code is zero, for
        /// example after the branch box is cleared.
        /// </summary>
        private Filial selFilial = Login.get.copyFilial;

        /// <summary>
        /// Only written by removeFavorito, which reloads it before deleting.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Report items for the commercial service-order menu; each Value is a report code held as
        /// a string, which is why the constructor compares against ToString().
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();

        /// <summary>
        /// Used to queue TextEdit.SelectAll on the dispatcher from the focus handler.
        /// </summary>
        private delegate void SimpleDelegate();

        #endregion

        public OrdemServicoRelatorioUI() => initializeWindow();

        /// <summary>
        /// Preselects a report by code, e.g. 7 selects the item whose Value is "7"; with no match
        /// FirstOrDefault gives null. fillTipoRel runs again because the call inside
        /// initializeWindow happened before this selection.
        /// </summary>
        public OrdemServicoRelatorioUI(int selectedTipoRelatorio)
        {
            initializeWindow();

            cbAgrupamento.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));

            fillTipoRel();
        }

        public void initializeWindow()
        {
            // Both checks run before InitializeComponent, so if either one throws, the window is
            // never built.
            App.valCurrentUserActive(Keys.TIPO_SERIAL.MultiTempo); 

            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarRelatorioOs, Tipo.VISUALIZAR);

            InitializeComponent();

            // clearForm resets client and technician before any data is loaded; the branch keeps
            // its login default.
            clearForm();

            fillCombosOS();

            fillFilial();

            cbShortcutData.fillShortcutData();
            
            // The report combo must be filled before fillTipoRel, which reads its value to pick
            // the favorite record.
            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Comercial_OrdemServico);

            cbAgrupamento.ItemsSource = loTipo;

            cbAgrupamento.Focus();

            fillTipoRel();

            fillForm();

            txtSearch_DataIN.Focus();

            // A class handler reacts to every DevExpress TextEdit in the application, not only
            // this window's editors. BeginInvoke delays SelectAll until focus handling ends, so
            // the editor's own focus logic does not undo the selection.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),UIElement.GotFocusEvent, new RoutedEventHandler(delegate (object s, RoutedEventArgs e) {  ((DevExpress.Xpf.Editors.TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((DevExpress.Xpf.Editors.TextEdit)s).SelectAll)); }));

        }
        #region Functions
        /// <summary>
        /// Clears client, technician, order type and situation (index -1 leaves SelectedItem null)
        /// and resets the date shortcuts. Branch, report choice and date type are kept.
        /// </summary>
        private void clearForm()
        {
            selTecnico = new Funcionario();

            selCliente = new Cli_For();

            fillForm();

            cbxTipoOS.SelectedIndex = -1;

            cbSituacaoOS.SelectedIndex = -1;

            cbShortcutData.fillShortcutData();
        }

        private void fillForm()
        {
            fillCliente();

            fillFuncionario();
        }

        /// <summary>
        /// Throws ExceptionFP at the first failed rule; callImprimir catches it and shows it in
        /// bStatus. Equal start and end dates pass, so a single-day range is allowed.
        /// </summary>
        private void validForm()
        {
            if (selFilial.Codigo.isZero())
                throw new ExceptionFP("Filial é obrigatório.");

            if (txtSearch_DataIN.getDateTimeValue().isDefaultDate())
                throw new ExceptionFP("Data inicial é obrigatória.");

            if (txtSearch_DataFN.getDateTimeValue().isDefaultDate())
                throw new ExceptionFP("Data final é obrigatória.");

            if (txtSearch_DataIN.getDateTimeValue() > txtSearch_DataFN.getDateTimeValue())
                throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();

        private void CbAgrupamento_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Picking a date shortcut writes its computed range into both date editors.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) => cbShortcutData.setDataEdits(txtSearch_DataIN, txtSearch_DataFN);
        #endregion

        #region Combos_OS

        private void fillCombosOS()
        {
            fillComboTipoOS();

            fillComboSituacaoOS();

            // The date-type combo supplies the value that the print methods cast to
            // Movimento_OS.TIPO_DATA_OS.
            cbTipoData.fillFrom_TIPO_DATA_OS();
        }

        private void fillComboTipoOS()
        {
            tiposOS = new List<OS_Tipo>();

            tiposOS.Add(new OS_Tipo());

            tiposOS.AddRange(OS_TipoBLL.list(string.Empty).ToList());

            cbxTipoOS.ItemsSource = tiposOS;
        }

        private void fillComboSituacaoOS()
        {
            situacaoOS = new List<OS_Situacao>();

            situacaoOS.Add(new OS_Situacao());

            situacaoOS.AddRange(OS_SituacaoBLL.list(string.Empty).ToList());

            cbSituacaoOS.ItemsSource = situacaoOS;
        }
        #endregion

        #region Print

        private void BtnImprimir_Click(object sender, RoutedEventArgs e) => callImprimir();

        /// <summary>
        /// Validates, then sends the request to one of three builders by report code. A code that
        /// matches none of them does nothing. Only ExceptionFP is caught here; other exceptions
        /// from the builders go to the caller.
        /// </summary>
        private void callImprimir()
        {
            try
            {
                validForm();

                if (cbAgrupamento.getIntValue().Equals(MenuReportItem.OsTipoPorCliente.Codigo))
                    callTipoPorCliente();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.OsDetalhada.Codigo))
                    callOsDetalhada();
                else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.OsServicoTecnico.Codigo))
                    callServicoTecnico();
            }
            catch (ExceptionFP fe)
            {
                bStatus.Content = fe.getExceptionMessage();
            }

        }

        /// <summary>
        /// All three builders pass the same filters in the same order and differ only in parameter
        /// type. Show is modeless, so several result windows can be open while this form stays
        /// usable.
        /// </summary>
        private void callTipoPorCliente()
        {
            // The type and situation combos pass SelectedItem as-is, so after clearForm they hand
            // over null rather than the empty first entry.
            RelOsPorClienteParameter parameters = new RelOsPorClienteParameter(selFilial, new DateRange(txtSearch_DataIN.getDateTimeValue(), txtSearch_DataFN.getDateTimeValue()), selCliente, selTecnico, (OS_Tipo)cbxTipoOS.SelectedItem, (OS_Situacao)cbSituacaoOS.SelectedItem, (Movimento_OS.TIPO_DATA_OS)cbTipoData.getIntValue());

            OrdemServicoRelatorioUIResult sp = new OrdemServicoRelatorioUIResult(parameters);

            sp.Show();
        }

        private void callOsDetalhada()
        {
            RelOsDetalhadaParameter parameters = new RelOsDetalhadaParameter(selFilial, new DateRange(txtSearch_DataIN.getDateTimeValue(), txtSearch_DataFN.getDateTimeValue()), selCliente, selTecnico, (OS_Tipo)cbxTipoOS.SelectedItem, (OS_Situacao)cbSituacaoOS.SelectedItem, (Movimento_OS.TIPO_DATA_OS)cbTipoData.getIntValue());

            OrdemServicoRelatorioUIResult sp = new OrdemServicoRelatorioUIResult(parameters);

            sp.Show();
        }

        private void callServicoTecnico()
        {
            RelOsServicoTecnicoParameter parameters = new RelOsServicoTecnicoParameter(selFilial, new DateRange(txtSearch_DataIN.getDateTimeValue(), txtSearch_DataFN.getDateTimeValue()), selCliente, selTecnico, (OS_Tipo)cbxTipoOS.SelectedItem, (OS_Situacao)cbSituacaoOS.SelectedItem, (Movimento_OS.TIPO_DATA_OS)cbTipoData.getIntValue());

            OrdemServicoRelatorioUIResult sp = new OrdemServicoRelatorioUIResult(parameters);

            sp.Show();
        }

        #endregion

        #region Tipos_Rel
        /// <summary>
        /// Loads the current user's favorite for the selected report. If the value matches none of
        /// the three codes, the favorite buttons keep their current visibility.
        /// </summary>
        private void fillTipoRel()
        {
            if (cbAgrupamento.getIntValue().Equals(MenuReportItem.OsTipoPorCliente.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.OsTipoPorCliente.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.OsDetalhada.Codigo))
                 fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.OsDetalhada.Codigo));
            else if (cbAgrupamento.getIntValue().Equals(MenuReportItem.OsServicoTecnico.Codigo))
                 fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.OsServicoTecnico.Codigo));
        }
        #endregion 

        #region Cliente

        /// <summary>
        /// The code is written first and then blanked when it is zero, so an empty selection shows
        /// an empty box rather than "0".
        /// </summary>
        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.ToString();
            this.lblCliente__Nome.Label = selCliente.Nome;

            if (selCliente.Codigo.isZero())
                txtCliente.EditValue = string.Empty;
        }

        /// <summary>
        /// Whatever selectedObject holds after the dialog closes replaces the current client, and
        /// the box and name label are refreshed from it.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            using (Cliente_SearchUI Cli = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.SEARCH_CLI))
            {
                Cli.ShowDialog();
                selCliente = Cli.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchCliente(this.txtCliente.DisplayText);
        }

        /// <summary>
        /// Non-empty text is read as a long code and looked up; empty text resets to an empty
        /// client, which clears the name label.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.txtCliente.DisplayText.isNotEmpty())
                this.selCliente = Cli_ForBLL.get(this.txtCliente.getLongValue());
            else
                this.selCliente = new Cli_For();

            this.fillCliente();
        }

        /// <summary>
        /// Opens the client registration window in the mode set by true and adopts its
        /// selectedObject. Any exception is shown in the status bar rather than thrown.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI cliente = new ClienteUI(true))
                {
                    cliente.ShowDialog();
                    selCliente = cliente.selectedObject;
                    this.fillCliente();
                }
            }
            catch (Exception err)
            {
                bStatus.Content = err.getExceptionMessage();
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e) => this.callSearchCliente(txtCliente.DisplayText);
        #endregion

        #region Tecnico

        /// <summary>
        /// If the lookup throws, selTecnico keeps its old value, and fillFuncionario writes that
        /// technician back. Typing an unknown code therefore returns the box to the last valid
        /// technician.
        /// </summary>
        private void verificaFuncionario()
        {
            try
            {
                if (this.txtTecnico.DisplayText.isNotEmpty())
                    this.selTecnico = FuncionarioBLL.get(this.txtTecnico.getIntValue());
                else
                    this.selTecnico = new Funcionario();

                this.fillFuncionario();
            }
            catch (Exception err)
            {
                this.fillFuncionario();

                bStatus.Content = err.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same display rule as fillCliente: code zero leaves the box empty.
        /// </summary>
        private void fillFuncionario()
        {
            txtTecnico.EditValue = selTecnico.Codigo.ToString();
            this.lblTecnico__Nome.Label = selTecnico.Nome;

            if (selTecnico.Codigo.isZero())
                txtTecnico.EditValue = string.Empty;
        }

        private void callSearchFuncionario(string start_filtro)
        {
            using (FuncionarioUI_Search funcionarioUI_Search = new FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                funcionarioUI_Search.ShowDialog();
                selTecnico = funcionarioUI_Search.selectedObject;
                this.fillFuncionario();
            }
        }

        private void txtTecnico_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchFuncionario(this.txtTecnico.DisplayText);
        }

        private void txtTecnico_LostFocus(object sender, RoutedEventArgs e) => this.verificaFuncionario();

        private void searchTecnico_Click(object sender, RoutedEventArgs e) => this.callSearchFuncionario(this.txtTecnico.DisplayText);

        /// <summary>
        /// Opens the same technician search, seeded from Text instead of DisplayText.
        /// </summary>
        private void searchUsuarioAbertura_Click(object sender, RoutedEventArgs e) => this.callSearchFuncionario(this.txtTecnico.Text);
        #endregion

        #region Filial

        /// <summary>
        /// The branch returned by the dialog replaces selFilial directly; validForm later checks
        /// its code.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search filialUI_Search = new FilialUI_Search(start_filtro))
            {
                filialUI_Search.ShowDialog();

                selFilial = filialUI_Search.filialSelected;

                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callFilialSearch(this.txtFilial.DisplayText);
        }

        /// <summary>
        /// Empty text sets a new Filial with code zero, so printing fails with the branch-required
        /// message until a branch is chosen.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.txtFilial.DisplayText.isNotEmpty())
                this.selFilial = FilialBLL.get(this.txtFilial.getIntValue());
            else
                this.selFilial = new Filial();

            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) => this.callFilialSearch(this.txtFilial.DisplayText);

        private void fillFilial()
        {
            txtFilial.EditValue = selFilial.Codigo.ToString();
            this.lblFilial__Nome.Label = selFilial.Nome;
            if (selFilial.Codigo.isZero())
                txtFilial.EditValue = string.Empty;
        }
        #endregion

        #region Favoritos

        /// <summary>
        /// An empty Ide means no saved favorite, so exactly one of the two buttons is visible at
        /// any time.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty()     ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility  = relatorioFavorito.Ide.isNotEmpty()  ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) => removeFavorito();

        /// <summary>
        /// Builds a favorite for the current user and selected report. fillFavorito receives the
        /// same object passed to save, so the buttons switch only if its Ide is non-empty after
        /// saving.
        /// </summary>
        void salvaFavorito()
        {
            try
            {
                FuncionarioRelatorioFavorito relatorioFavorito = new FuncionarioRelatorioFavorito();

                relatorioFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                relatorioFavorito.RelatorioId      = cbAgrupamento.getIntValue();

                FuncionarioRelatorioFavoritoBLL.save(relatorioFavorito);

                fillFavorito(relatorioFavorito);

            }
            catch (Exception err)
            {
                bStatus.Content = err.getExceptionMessage();
            }
        }

        /// <summary>
        /// Reloads the record for the current user and report to get the Ide to delete. It then
        /// passes a new empty favorite so the Add button shows again.
        /// </summary>
        void removeFavorito()
        {
            try
            { 
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbAgrupamento.getIntValue());

                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);

                fillFavorito(new FuncionarioRelatorioFavorito());

            }
            catch (Exception err)
            {
                bStatus.Content = err.getExceptionMessage();
            }
        }

        #endregion

    }
}
