/*
 * A WPF window that takes CRM client report filters and opens a result window for the chosen
 * report type. Start-up checks the active user and the permission, logs the access, and loads the
 * report types into cbTipo and the mailing groups into cbGrupo. Changing the report type rebuilds
 * the ordering combo, clears the date fields, switches between the movement and reminder panels,
 * and shows the add or remove favorite button from the logged-in user's stored favorite. The city
 * and salesperson lookups keep selCidade and selFuncionario, which each print method reads
 * together with the combos and date edits to build its parameter object.
 */
using MibeVio;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.CRM.CidadesUIs;
using BLL;
using Entity;
using Entity.Parameter.RelatorioParameter;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs;
using DevExpress.Xpf.Core;
using Util.Collections;
using Util.CustomClasses;
using Util.Extensions;
using CadastroClienteParameter = Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using Util;

namespace MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs {


    public partial class CadastroClienteRelatorioUI : ThemedWindow {

        /// <summary>
        /// Data source of cbGrupo; after initializeWindow its index 0 is a blank group with Codigo
        /// 0.
        /// </summary>
        private List<Grupo_Mala_Direta> selGrupos = new List<Grupo_Mala_Direta>();
        /// <summary>
        /// Starts as an empty instance, so fillCidade and the print methods can read it before any
        /// city is picked; it is replaced by the search dialog or by the lookup on focus loss.
        /// </summary>
        private Cidades selCidade = new Cidades();
        /// <summary>
        /// Same pattern as selCidade, replaced by the salesperson search or the lookup on focus
        /// loss.
        /// </summary>
        private Funcionario selFuncionario = new Funcionario();
        /// <summary>
        /// Copied from chkClientesAtivos only when a print starts, so it holds the checkbox state
        /// of the last print request.
        /// </summary>
        private bool showOnlyAtivos = false;
        /// <summary>
        /// Written only by removeFavorito, where it holds the record fetched just before it is
        /// deleted.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Kept after binding so the second constructor can find a report type item by its Value.
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();


        public CadastroClienteRelatorioUI() {

            initializeWindow();
        }

        /// <summary>
        /// Preselects a report type by comparing each item's string Value with the number's text,
        /// so 7 matches Value "7"; with no match SelectedItem becomes null. fillTipoRel then
        /// rebuilds the ordering combo, panels and favorite buttons for the selected type.
        /// </summary>
        public CadastroClienteRelatorioUI(Int32 selectedTipoRelatorio) {

            initializeWindow();
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        /// <summary>
        /// InitializeComponent must run before any control is touched, and the permission check
        /// comes before the access is logged.
        /// </summary>
        public void initializeWindow() {

            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Rel_Cad_Cliente, Tipo.MATRIZ);
            LogBLL.save(Tipo.ACESSOU, Tela.Rel_Cad_Cliente.logAcessou(), Tela.Rel_Cad_Cliente);
            // Report items of the CRM module become the cbTipo entries; their numeric Value is
            // what every report-code comparison in this window reads.
            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(Entity.Reports.Enums.MenuModuloSub.CRM);
            cbTipo.ItemsSource = loTipo;
            // Runs once the report types are bound, so the ordering combo and panels match the
            // initial type.
            fillTipoRel();
            cbTipo.Focus();
            selGrupos = Grupo_Mala_DiretaBLL.listAll();
            // Gives the group combo an empty first entry; choosing it passes a group with Codigo 0
            // into the report parameter.
            selGrupos.Insert(0, new Grupo_Mala_Direta() { Codigo = 0, Nome = string.Empty });
            cbGrupo.ItemsSource = selGrupos;
            cbGrupo.RefreshData();
            // Runs again after the group combo is filled, resetting dates, ordering and favorite
            // buttons a second time.
            fillTipoRel();
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) => printRelatorio();

        /// <summary>
        /// Clears the status label, snapshots the checkbox, then calls the print method whose
        /// report code matches cbTipo. A code matching no branch does nothing. Any exception from
        /// building, validating or opening the report ends up as text in bStatus instead of
        /// propagating.
        /// </summary>
        private void printRelatorio() {

            try {

                bStatus.Content = string.Empty;
                showOnlyAtivos = chkClientesAtivos.IsChecked.Value;
                if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmDependente.Codigo))
                    callPrintDependente();
                else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmTelefone.Codigo))
                    callPrintTelefones();
                else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmDetalhado.Codigo))
                    callPrintDetalhado();
                else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmCidade.Codigo))
                    callPrintCidade();
                else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmBairro.Codigo))
                    callPrintBairro();

            } catch(Exception ex) {
                // Errors from par.isValid() or the result window surface here, and no window is
                // opened.
                bStatus.Content = ex.getExceptionMessage(); ;
            }
        }

        /// <summary>
        /// Maps every filter control into a dependent-report parameter. A nonzero birth month
        /// becomes the first day of that month in the current year: month 3 in year Y gives
        /// Y-03-01, while 0 gives Tool's default date. cbOrdem's integer is cast to ORDEM, and the
        /// two date edit pairs become DateRange values. par.isValid() runs before the window is
        /// created, so an invalid parameter throws to printRelatorio and no window opens.
        /// </summary>
        private void callPrintDependente() {

            var par = new CadastroClienteDependenteRelatorioParameter((Cli_For.TIPO)cbTipoCliente.getCharValue(), (CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)cbOrdem.getIntValue()) {
                DataNascimento = cbMes.getIntValue().isNotZero() ? new DateTime(DateTime.Now.Year, cbMes.getIntValue(), 1) : Tool.getDefaultDateTime(),
                Grupo = (Grupo_Mala_Direta)cbGrupo.SelectedItem,
                Cidade = this.selCidade,
                DataLembrete = new DateRange(txtLembrete.getDateTimeValue(), txtDtLembreFim.getDateTimeValue()),
                DataMovimentacao = new DateRange(txtMovDtInicio.getDateTimeValue(), txtMovDtFim.getDateTimeValue()),
                Funcionario = this.selFuncionario,
                ShowOnlyAtivos = this.showOnlyAtivos
            }; par.isValid();
            // The result window gets the parameter object and is opened non-modally, so several
            // results can stay open alongside this form.
            var relResul = new CadastroClienteRelatorioUIResult(par);
            relResul.Show();
        }

        /// <summary>
        /// Same filter mapping and validation as callPrintDependente, building
        /// CadastroClientePorTelefoneRelatorioParameter.
        /// </summary>
        private void callPrintTelefones() {

            var par = new CadastroClientePorTelefoneRelatorioParameter((Cli_For.TIPO)cbTipoCliente.getCharValue(), (CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)cbOrdem.getIntValue()) {
                DataNascimento = cbMes.getIntValue().isNotZero() ? new DateTime(DateTime.Now.Year, cbMes.getIntValue(), 1) : Tool.getDefaultDateTime(),
                Grupo = (Grupo_Mala_Direta)cbGrupo.SelectedItem,
                Cidade = this.selCidade,
                DataLembrete = new DateRange(txtLembrete.getDateTimeValue(), txtDtLembreFim.getDateTimeValue()),
                DataMovimentacao = new DateRange(txtMovDtInicio.getDateTimeValue(), txtMovDtFim.getDateTimeValue()),
                Funcionario = this.selFuncionario,
                ShowOnlyAtivos = this.showOnlyAtivos
            }; par.isValid();
            var relResul = new CadastroClienteRelatorioUIResult(par);
            relResul.Show();
        }

        /// <summary>
        /// Same mapping and validation, building CadastroClienteDetalhadoRelatorioParameter.
        /// </summary>
        private void callPrintDetalhado() {

            var par = new CadastroClienteDetalhadoRelatorioParameter((Cli_For.TIPO)cbTipoCliente.getCharValue(), (CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)cbOrdem.getIntValue()) {
                DataNascimento = cbMes.getIntValue().isNotZero() ? new DateTime(DateTime.Now.Year, cbMes.getIntValue(), 1) : Tool.getDefaultDateTime(),
                Grupo = (Grupo_Mala_Direta)cbGrupo.SelectedItem,
                Cidade = this.selCidade,
                DataLembrete = new DateRange(txtLembrete.getDateTimeValue(), txtDtLembreFim.getDateTimeValue()),
                DataMovimentacao = new DateRange(txtMovDtInicio.getDateTimeValue(), txtMovDtFim.getDateTimeValue()),
                Funcionario = this.selFuncionario,
                ShowOnlyAtivos = this.showOnlyAtivos
            }; par.isValid();
            var relResul = new CadastroClienteRelatorioUIResult(par);
            relResul.Show();
        }

        /// <summary>
        /// Same mapping and validation, building CadastroClientePorCidadeRelatorioParameter.
        /// </summary>
        private void callPrintCidade() {

            var par = new CadastroClientePorCidadeRelatorioParameter((Cli_For.TIPO)cbTipoCliente.getCharValue(), (CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)cbOrdem.getIntValue()) {
                DataNascimento = cbMes.getIntValue().isNotZero() ? new DateTime(DateTime.Now.Year, cbMes.getIntValue(), 1) : Tool.getDefaultDateTime(),
                Grupo = (Grupo_Mala_Direta)cbGrupo.SelectedItem,
                Cidade = this.selCidade,
                DataLembrete = new DateRange(txtLembrete.getDateTimeValue(), txtDtLembreFim.getDateTimeValue()),
                DataMovimentacao = new DateRange(txtMovDtInicio.getDateTimeValue(), txtMovDtFim.getDateTimeValue()),
                Funcionario = this.selFuncionario,
                ShowOnlyAtivos = this.showOnlyAtivos
            }; par.isValid();
            var relResul = new CadastroClienteRelatorioUIResult(par);
            relResul.Show();
        }

        /// <summary>
        /// Same mapping and validation, building CadastroClientePorBairroRelatorioParameter.
        /// </summary>
        private void callPrintBairro() {
            var par = new CadastroClientePorBairroRelatorioParameter((Cli_For.TIPO)cbTipoCliente.getCharValue(), (CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)cbOrdem.getIntValue()) {
                DataNascimento = cbMes.getIntValue().isNotZero() ? new DateTime(DateTime.Now.Year, cbMes.getIntValue(), 1) : Tool.getDefaultDateTime(),
                Grupo = (Grupo_Mala_Direta)cbGrupo.SelectedItem,
                Cidade = this.selCidade,
                DataLembrete = new DateRange(txtLembrete.getDateTimeValue(), txtDtLembreFim.getDateTimeValue()),
                DataMovimentacao = new DateRange(txtMovDtInicio.getDateTimeValue(), txtMovDtFim.getDateTimeValue()),
                Funcionario = this.selFuncionario,
                ShowOnlyAtivos = this.showOnlyAtivos
            }; par.isValid();
            var relResul = new CadastroClienteRelatorioUIResult(par);
            relResul.Show();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) => Close();

        private void txtCidade_PreviewKeyDown(object sender, KeyEventArgs e) {

            // The Down arrow opens the city search seeded with the text already typed.
            if (e.Key.Equals(Key.Down)) callSearchCidade(txtCidade.DisplayText);
        }

        private void callSearchCidade(string start_filtro) {

            // The dialog is modal and disposed when the using block ends. selObj is read after it
            // closes, whatever it holds, and the display is refreshed from it.
            using(var ui = new CidadesSearch(start_filtro)) {
                ui.ShowDialog();
                selCidade = ui.selObj;
                fillCidade();
            }
        }

        private void fillCidade() {
            // Shows the city Id in the edit box and its name and state in the labels.
            txtCidade.EditValue = selCidade.Id.ToString();
            lblCidade__Nome.Label = selCidade.Cidade;
            lblUF__Nome.Label = selCidade.UF;
        }

        private void txtCidade_LostFocus(object sender, RoutedEventArgs e) {
            // Leaving the box reloads the city by the typed Id, so a typed code overrides any city
            // chosen earlier in the dialog.
            selCidade = CidadesBLL.get(txtCidade.getIntValue());
            fillCidade();
        }

        private void searchCidade_Click(object sender, RoutedEventArgs e) => callSearchCidade(txtCidade.DisplayText);

        private void fillVendedor() {

            // A salesperson with Codigo 0 leaves the box empty instead of showing "0".
            txtVendedor.EditValue = selFuncionario.Codigo.isNotZero() ? selFuncionario.Codigo.ToString() : string.Empty;
            lblVendedor__Nome.Label = selFuncionario.Nome;
        }

        private void callSearchFuncionario(string start_filtro) {

            // Modal salesperson search in MIBEVIO mode, seeded with the typed text; the result is
            // read after the dialog closes.
            using(var c = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO)) {
                c.ShowDialog();
                selFuncionario = c.selectedObject;
                fillVendedor();
            }
        }

        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callSearchFuncionario(txtVendedor.DisplayText);
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e) {
            // Leaving the box reloads the salesperson by the typed code, overriding an earlier
            // dialog choice.
            selFuncionario = FuncionarioBLL.get(txtVendedor.getIntValue());
            fillVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e) => callSearchFuncionario(txtVendedor.DisplayText);

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>
        /// Rebuilds the ordering options, clears all four date edits so no range from the previous
        /// type is sent, and shows the movement panel by default. Only the telephone report swaps
        /// it for the reminder panel. Each known type then looks up the user's favorite for that
        /// report code; for an unmatched code the favorite buttons keep their previous state.
        /// </summary>
        private void fillTipoRel() {

            fillComboOrdem();
            // The chained assignment sets all four date edits to an empty string.
            txtMovDtInicio.EditValue = txtMovDtFim.EditValue = txtLembrete.EditValue = txtDtLembreFim.EditValue = string.Empty;
            llyMovimentacao.Visibility = Visibility.Visible;
            llyLembrete.Visibility = Visibility.Collapsed;
            if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmTelefone.Codigo)) {
                llyMovimentacao.Visibility = Visibility.Collapsed;
                llyLembrete.Visibility = Visibility.Visible;
                // The hidden movement edits were just cleared, so at print time this report's
                // movement range is built from empty edits.
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(global::Entity.Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.CrmTelefone.Codigo));
            } else if (cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmDependente.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(global::Entity.Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.CrmDependente.Codigo));
            else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmDetalhado.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(global::Entity.Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.CrmDetalhado.Codigo));
            else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmCidade.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(global::Entity.Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.CrmCidade.Codigo));
            else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmBairro.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(global::Entity.Login.get.copyUser.Ide, Entity.Reports.MenuReportItem.CrmBairro.Codigo));
        }

        /// <summary>
        /// Ordering options per report type: bairro gets 4 and 5, cidade and dependente get 4, 1,
        /// 2, detalhado gets 4, 1, 2, 3, and telefone gets 1, 2. Text is the enum description and
        /// Value the integer as a string, which the print methods read back with getIntValue and
        /// cast to ORDEM. The first option listed becomes the selection.
        /// </summary>
        public void fillComboOrdem() {

            cbOrdem.Items.Clear();
            if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmBairro.Codigo)) {
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)4).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)4).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)5).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)5).toInt().ToString() });    
            } else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmCidade.Codigo) || cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmDependente.Codigo)) {
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)4).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)4).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)1).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)1).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)2).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)2).toInt().ToString() });    
            } else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmDetalhado.Codigo)) {
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)4).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)4).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)1).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)1).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)2).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)2).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)3).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)3).toInt().ToString() }); 
            }else if(cbTipo.getIntValue().Equals(Entity.Reports.MenuReportItem.CrmTelefone.Codigo)) {
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)1).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)1).toInt().ToString() });
                cbOrdem.Items.Add(new ItemCombobox() { Text = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)2).toStringDescription(), Value = ((CadastroClienteParameter.ClienteRelatorioParameter.ORDEM)2).toInt().ToString() });
            }    
            cbOrdem.SelectedIndex = 0;
        }

        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito) {
            // An empty Ide means no favorite exists, which shows the add button; a non-empty Ide
            // shows the remove button, so exactly one of the two is visible.
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty()  ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) => removeFavorito();

        /// <summary>
        /// Builds a favorite from the logged-in user's Ide and the selected report code, saves it,
        /// and passes that same object to fillFavorito. The buttons therefore switch only if the
        /// object's Ide is non-empty after the save. A failed save leaves the buttons unchanged and
        /// shows the message in bStatus.
        /// </summary>
        private void salvaFavorito() {

            try {
                var relFavoritoTemp = new FuncionarioRelatorioFavorito();
                relFavoritoTemp.Funcionario__Ide = Entity.Login.get.copyUser.Ide;
                relFavoritoTemp.RelatorioId = cbTipo.getIntValue();
                FuncionarioRelatorioFavoritoBLL.save(relFavoritoTemp);
                fillFavorito(relFavoritoTemp);
            } 
            catch(Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void removeFavorito() {

            try {
                // The favorite is fetched again by user and report code to get the Ide that del
                // needs.
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Entity.Login.get.copyUser.Ide, cbTipo.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                // A blank favorite has an empty Ide, which brings the add button back.
                fillFavorito(new FuncionarioRelatorioFavorito());
            } catch (Exception ex) {
                // If the lookup or delete throws, the buttons keep their current state and only
                // the status label changes.
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
