/*
 * Collects filters for fiscal note reports and opens a preview window with the chosen report. The
 * filters are branch, date range, movement type, model, status, date kind and report view. fillRel
 * runs whenever the view or model changes. It enables, disables or forces some filters for that
 * view and shows the add or remove favorite button from the user's stored favorite.
 * btnImprimir_Click validates the form, then picks one parameter class by the view's code and
 * passes it to NFe_ReportUI_Result. selFilial is the shared branch state; it is set from the login
 * copy, the search dialog or a typed code, and errors are shown in bStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;
using MibeVio.Comercial.RelatorioUIs;
using MibeVio.Configuracoes;
using Entity.Parameters.Reports.Comercial;
using Entity;
using Entity.Reports;
using Entity.Reports.Enums;
using Util.Collections;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using PermissaoAcessoFilial = Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators.PermissaoAcessoFilial;
using static Entity.Movimento_NFe;
using static Entity.Movimento;
using static Util.Extensions.EnumExtension;

namespace MibeVio.Comercial.SaidaUIs {
    /// <summary>
    /// Interaction logic for NFe_ReportUI.xaml
    /// </summary>
    public partial class NFe_ReportUI : ThemedWindow {
        #region Atributos
        /// <summary>
        /// Current branch for the report. A Codigo of zero means no branch is chosen, which
        /// validForm rejects.
        /// </summary>
        private Filial selFilial;

        /// <summary>
        /// Only written by removeFavorito, which stores here the record it fetched just before
        /// deleting it.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();

        /// <summary>
        /// This list also has an NFS-e entry with value -1; it is not assigned to any combo in this
        /// file: cbModelo lists comboBoxModelo.
        /// </summary>
        private List<ItemCombobox> comboBoxModeloNotasEmitidas = new List<ItemCombobox>() {
                    new ItemCombobox() { Text = "NF-e", Value = "55" },
                    new ItemCombobox() { Text = "NFC-e", Value = "65" },
                    new ItemCombobox() { Text = "CF-e", Value = "59" },
                    new ItemCombobox() { Text = "NFS-e", Value = "-1" }
                };

        /// <summary>
        /// The Value strings are read back by cbModelo.getIntValue() and cast to MODELO when
        /// building parameters, so "55" becomes (MODELO)55.
        /// </summary>
        private List<ItemCombobox> comboBoxModelo = new List<ItemCombobox>() {
                    new ItemCombobox() { Text = "NF-e", Value = "55" },
                    new ItemCombobox() { Text = "NFC-e", Value = "65" },
                    new ItemCombobox() { Text = "CF-e", Value = "59" }
                };

        /// <summary>
        /// Replaced in initializeWindow by the report items of the commercial fiscal note submenu;
        /// each Value is a report code string compared with MenuReportItem codes.
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();
        #endregion

        #region Construtores
        public NFe_ReportUI() {
            initializeWindow();
        }

        /// <summary>
        /// initializeWindow already ran fillRel for the default selection, so it is called again to
        /// apply the rules of the preselected view. The match is by string, so 12 selects the item
        /// whose Value is "12"; when no item matches, null is assigned.
        /// </summary>
        public NFe_ReportUI(int selectedTipoRelatorio) {
            initializeWindow();

            cbVisualizacao.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));

            fillRel();
        }
        #endregion

        #region Métodos
        /// <summary>
        /// InitializeComponent must come first because every later step touches controls. loTipo is
        /// loaded before it becomes cbVisualizacao's source, and cbTipo_Data is filled before a
        /// value is selected in it.
        /// </summary>
        public void initializeWindow() {
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Relatorio_NFe, Tipo.Alterar);
            LogBLL.save(Tipo.Alterar, Tela.Relatorio_NFe.logAcessou(), Tela.Relatorio_NFe);

            // Placeholder only: it is replaced by the login branch a few lines below.
            selFilial = new Filial();

            cbModelo.ItemsSource = comboBoxModelo;
            cbStatus.fillFrom_SITUACAO_BUSCA_VENDA();
            // Index 1 is the default status.
            cbStatus.SelectedIndex = 1;

            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Comercial_Nota_Fiscal);

            cbVisualizacao.ItemsSource = loTipo;
            // Applies the view rules to whatever item is selected at this point, before the other
            // combos are filled.
            fillRel();
            cbShortcutData.fillShortcutData();
            cbTipo_Data.fillFrom_TIPO_DATA_RELATORIO();
            cbTipo_Data.selectIndexFromIntValue(TIPO_DATA_RELATORIO.hEmissao.toInt());

            // Default branch is a copy of the logged-in branch; fillFilial then shows its code and
            // name.
            selFilial = Login.get.copyFilial;

            fillFilial();

            cbTipo.Focus();
        }

        /// <summary>
        /// Writes the start and end dates of the chosen shortcut into the two date editors.
        /// </summary>
        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
            => cbShortcutData.setDataEdits(txtDataIN, txtDataFN);

        /// <summary>
        /// Throws ExceptionFP at the first failed check, in this order: branch chosen, start date
        /// set, end date set. After that it checks the user's report access to the branch.
        /// </summary>
        private void validForm() {
            if (selFilial.Codigo.isZero())
                throw new ExceptionFP("Filial é obrigatório.");

            if (txtDataIN.getDateTimeValue().isDefaultDate())
                throw new ExceptionFP("Data inicial é obrigatória.");
            if (txtDataFN.getDateTimeValue().isDefaultDate())
                throw new ExceptionFP("Data final é obrigatória.");
            Login.get.User.checkFilial(PermissaoAcessoFilial.Relatorios, selFilial);
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e) {
            try {
                bStatus.Content = "Aguarde, gerando relatório...";
                // Lets the wait message paint before the validation and report generation block
                // the UI thread.
                App.DoEvents();

                validForm();

                // Each report view code maps to one call method; a code matching none of the four
                // builds no report.
                if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalEmitidasPorCfop.Codigo))
                    callImprimirPorCfop();
                else if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalEmitidas.Codigo))
                    callImprimirDiscriminado();
                else if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalVendasPorTipoRecebimento.Codigo))
                    callImprimirPorTipoRecebimento();
                else if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalProdutoDiario.Codigo))
                    callImprimirProdutoDiario();
            }
            catch (Exception ex) {
                // Any failure from validation, parameter building or the result window lands here
                // and replaces the wait message.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The movement type is the first character of cbTipo's string value cast to
        /// TIPO_MOVIMENTO, so "S" gives (TIPO_MOVIMENTO)'S'. An empty value throws
        /// IndexOutOfRangeException, which btnImprimir_Click catches.
        /// </summary>
        private void callImprimirProdutoDiario() {
            RelNfeProdutoDiarioParameter parameter = new RelNfeProdutoDiarioParameter(
                                      selFilial,
                                      new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                      (TIPO_MOVIMENTO)(cbTipo.getStringValue().ToCharArray())[0],
                                      (MODELO)cbModelo.getIntValue(),
                                      cbStatus.getIntValue(),
                                      (TIPO_DATA_RELATORIO)cbTipo_Data.getIntValue());

            NFe_ReportUI_Result viewReport = new NFe_ReportUI_Result(parameter);
            viewReport.Show();

            // Cleared only after the window is shown, so a failure keeps the catch message
            // instead.
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Same filters as the daily product report, but the parameter type makes
        /// NFe_ReportUI_Result choose the receipt-type source.
        /// </summary>
        private void callImprimirPorTipoRecebimento() {
            RelNfePorTipoRecebimentoParameter parameter = new RelNfePorTipoRecebimentoParameter(
                                      selFilial,
                                      new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                      (TIPO_MOVIMENTO)(cbTipo.getStringValue().ToCharArray())[0],
                                      (MODELO)cbModelo.getIntValue(),
                                      cbStatus.getIntValue(),
                                      (TIPO_DATA_RELATORIO)cbTipo_Data.getIntValue());

            NFe_ReportUI_Result viewReport = new NFe_ReportUI_Result(parameter);
            viewReport.Show();

            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Differs from the other calls by passing cbOrdem's shown text as OrderBy.
        /// </summary>
        private void callImprimirDiscriminado() {
            RelNfeEmitidaParameter parameter = new RelNfeEmitidaParameter(
                                      selFilial,
                                      new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                      (TIPO_MOVIMENTO)(cbTipo.getStringValue().ToCharArray())[0],
                                      (MODELO)cbModelo.getIntValue(),
                                      cbStatus.getIntValue(),
                                      (TIPO_DATA_RELATORIO)cbTipo_Data.getIntValue()) {
                                          OrderBy = cbOrdem.DisplayText
                                      };


            NFe_ReportUI_Result viewReport = new NFe_ReportUI_Result(parameter);
            viewReport.Show();

            bStatus.Content = string.Empty;
        }

        private void callImprimirPorCfop() {
            // This call clears the status before building the parameter; an exception raised later
            // still overwrites it in the catch.
            bStatus.Content = string.Empty;

            RelNfePorCfopParameter parameter = new RelNfePorCfopParameter(
                                      selFilial,
                                      new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                      (TIPO_MOVIMENTO)(cbTipo.getStringValue().ToCharArray())[0],
                                      (MODELO)cbModelo.getIntValue(),
                                      cbStatus.getIntValue(),
                                      (TIPO_DATA_RELATORIO)cbTipo_Data.getIntValue());


            NFe_ReportUI_Result viewReport = new NFe_ReportUI_Result(parameter);
            viewReport.Show();
        }

        /// <summary>
        /// Builds RelNfseParameter with OrderBy from cbOrdem, which NFe_ReportUI_Result maps to the
        /// NFS-e source.
        /// </summary>
        private void callImprimirNfse() {

            RelNfseParameter parameter = new RelNfseParameter(
                                      selFilial,
                                      new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
                                      (TIPO_MOVIMENTO)(cbTipo.getStringValue().ToCharArray())[0],
                                      (MODELO)cbModelo.getIntValue(),
                                      cbStatus.getIntValue(),
                                      (TIPO_DATA_RELATORIO)cbTipo_Data.getIntValue()) {
                                          OrderBy = cbOrdem.DisplayText
                                      };


            NFe_ReportUI_Result viewReport = new NFe_ReportUI_Result(parameter);
            viewReport.Show();

            bStatus.Content = string.Empty;
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();

        private void cbVisualizacao_SelectedIndexChanged(object sender, RoutedEventArgs e)
            => fillRel();

        /// <summary>
        /// Each view locks or unlocks the type and date-kind combos, then loads the user's favorite
        /// for that view code to set the favorite buttons. For the receipt-type view cbTipo is
        /// forced to "S", and the date kind is reset to emission but stays editable. The daily
        /// product view locks both combos to those values. An unknown code changes nothing.
        /// </summary>
        private void fillRel() {
            bool enabled;

            if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalEmitidasPorCfop.Codigo)) {
                cbTipo.IsEnabled = cbTipo_Data.IsEnabled = enabled = true;
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ComercialNotaFiscalEmitidasPorCfop.Codigo));
            }
            else if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalEmitidas.Codigo)) {
                cbTipo.IsEnabled = cbTipo_Data.IsEnabled = enabled = true;
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ComercialNotaFiscalEmitidas.Codigo));
            }
            else if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalVendasPorTipoRecebimento.Codigo)) {
                cbTipo_Data.IsEnabled = true;
                cbTipo.IsEnabled = enabled = false;
                // Disabled combos still hold a value, and the call methods read that value, so
                // forcing "S" fixes the movement type sent to the report.
                cbTipo.selectIndexFromStringValue("S");
                cbTipo_Data.selectIndexFromIntValue(TIPO_DATA_RELATORIO.hEmissao.toInt());
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ComercialNotaFiscalVendasPorTipoRecebimento.Codigo));
            }
            else if (cbVisualizacao.getIntValue().Equals(MenuReportItem.ComercialNotaFiscalProdutoDiario.Codigo)) {
                cbTipo_Data.IsEnabled = cbTipo.IsEnabled = enabled = false;
                cbTipo.selectIndexFromStringValue("S");
                cbTipo_Data.selectIndexFromIntValue(TIPO_DATA_RELATORIO.hEmissao.toInt());
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.ComercialNotaFiscalProdutoDiario.Codigo));
            }
        }

        /// <summary>
        /// Opens the modal branch search seeded with the typed text. Whatever the dialog leaves in
        /// filialSelected becomes the current branch and is redisplayed. The using block disposes
        /// the dialog afterwards.
        /// </summary>
        private void callFilialSearch(String start_filtro) {
            using (var filialUI = new FilialUI_Search(start_filtro)) {
                filialUI.ShowDialog();

                this.selFilial = filialUI.filialSelected;

                this.fillFilial();
            }
        }

        /// <summary>
        /// The Down arrow opens the search instead of moving the caret.
        /// </summary>
        private void txtFilial_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callFilialSearch(txtFilial.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;

            // Empty text resets to a blank Filial (code zero); otherwise the branch is loaded by
            // the parsed integer code.
            this.selFilial = (txtFilial.DisplayText.isNotEmpty() ? FilialBLL.get(txtFilial.getIntValue()) : new Filial());

            this.fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
            => this.callFilialSearch(txtFilial.DisplayText);

        /// <summary>
        /// A zero code shows an empty box rather than "0", and the label shows the branch name.
        /// </summary>
        private void fillFilial() {
            txtFilial.EditValue = (selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty);
            lblFilial__Nome.Label = selFilial.Nome;
        }

        /// <summary>
        /// An empty Ide means no stored favorite, so only the add button shows; otherwise only the
        /// remove button shows.
        /// </summary>
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito) {
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
            => salvaFavorito();

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
            => removeFavorito();

        /// <summary>
        /// Saves a favorite for the current user and view. The buttons then follow whatever Ide the
        /// object holds after save.
        /// </summary>
        private void salvaFavorito() {
            try {
                FuncionarioRelatorioFavorito favorito = new FuncionarioRelatorioFavorito();
                favorito.Funcionario__Ide = Login.get.copyUser.Ide;
                favorito.RelatorioId = cbVisualizacao.getIntValue();
                FuncionarioRelatorioFavoritoBLL.save(favorito);
                fillFavorito(favorito);
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Fetches the stored record by user and view to get its Ide for deletion. A fresh empty
        /// object is then passed so only the add button shows again.
        /// </summary>
        private void removeFavorito() {
            try {
                this.relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbVisualizacao.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Reruns fillRel, which reapplies the view's forced filters and reloads the favorite
        /// state.
        /// </summary>
        private void cbModelo_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            fillRel();
        }
        #endregion
    }
}
