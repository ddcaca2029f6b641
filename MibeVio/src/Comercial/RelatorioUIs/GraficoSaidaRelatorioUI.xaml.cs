/*
 * A DevExpress window that gathers filters for sales chart reports (branch, date range and chart
 * display mode) and opens a preview window for the chosen report type. Setup checks login and
 * screen permission, logs the access, loads report types from the chart menu, fills the combos and
 * starts the branch from the logged-in user's branch. The print button dispatches on the selected
 * report code to build a parameter object for GraficoSaidaRelatorioUIResult. Changing report type
 * refreshes the favorite buttons, which save or delete a per-user favorite keyed by user Ide and
 * report code.
 */
using BLL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.CustomClasses;
using Util.Collections;
using Util.Extensions;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Entity.Reports.Enums;
using Entity.Parameters.Reports;

namespace MibeVio.Comercial.RelatorioUIs {
    /// <summary>
    /// Interação lógica para GraficoSaidaRelatorioUI.xaml
    /// </summary>
    public partial class GraficoSaidaRelatorioUI : DevExpress.Xpf.Core.ThemedWindow {

        /// <summary>
        /// Branch passed to every report parameter; set at setup, by the search dialog and by
        /// typing a code, and shown by fillFilial.
        /// </summary>
        private Entity.Filial selFilial = new Entity.Filial();
        /// <summary>
        /// Only assigned in removeFavorito, where it holds the record about to be deleted.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        #region Construtores 

        /// <summary>
        /// Report type items built in initializeWindow; the int constructor searches it by its
        /// Value text.
        /// </summary>
        List<ItemCombobox> loTipo = new List<ItemCombobox>();

        public GraficoSaidaRelatorioUI() {
            initializeWindow();
        }

        
        public GraficoSaidaRelatorioUI(int selectedTipoRelatorio) {
            
            initializeWindow();

            // Matches on the Value string, so 12 selects the item whose Value is "12"; if none
            // matches, FirstOrDefault yields null and the selection is cleared.
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));

            // Refreshes the favorite buttons for the newly selected report code.
            fillTipoRel();
        }
        #endregion


        #region Abertura de tela 

        private void initializeWindow() {

            // Must run before any control below is touched.
            InitializeComponent();

            App.valCurrentUserActive(); //Valida se a pessoa esta logada. Se nao estiver deve fechar a aplicacao.
            BLL.CommonBLL.valPermissao(Entity.Tela.SaidaRelGráficos); // Validar se o usuario tem permissao de acesso a esta tela.
            BLL.LogBLL.save(BLL.Tipo.Acessar, Entity.Tela.SaidaRelGráficos.logAcessou(), Entity.Tela.SaidaRelGráficos);

            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.Grafico);
            cbTipo.ItemsSource = loTipo;           
           
            fillTipoRel();

            cbTipo.Focus();

            cbShortcutData.fillShortcutData();
            cbVisualizarGrafico.Items.AddRange(Util.Enum<GraficoRelatorioBaseParameter.ExibirGrafico>.toItemCombobox.ToArray());

            // Must be set before fillFilial so the box and label show the user's branch.
            selFilial = Login.get.copyFilial;
            fillTipoRel();
            fillFilial();

            cbTipo.Focus();
        }
        #endregion

        #region Acoes relativa aos filtros data 

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }
        #endregion

        #region Acoes do Header

           private void btnImprimir_Click(object sender, RoutedEventArgs e) {
            try {
                // Disabling the button stops a second click while the report builds, and DoEvents
                // lets the status text render before the synchronous work.
                btnImprimir.IsEnabled = false;
                bStatus.Content = "Aguarde, gerando relatório...";
                App.DoEvents();

                // A code matching neither branch opens nothing and just clears the status.
                if (cbTipo.getIntValue().Equals(MenuReportItem.VendasPorDiaSemanaResumido.Codigo)) callVendaSemanaResumido();

                else if (cbTipo.getIntValue().Equals(MenuReportItem.GraficoVendaPorHora.Codigo)) callVendaPorHora();

                bStatus.Content = string.Empty;

            } catch (Exception ex) {
                // Any failure, including an unknown report model raised by the result window, ends
                // up as status text.
                bStatus.Content = ex.getExceptionMessage();
            } finally {
                // Runs on success and failure, so the button is never left disabled.
                btnImprimir.IsEnabled = true;
                App.DoEvents();
            }            
        }

        private void callVendaSemanaResumido() {            
            // Dates come from the two date edits, which the shortcut combo can fill; the chart
            // mode is the combo's int cast to ExibirGrafico.
            VendaPorDiaSemanaRelatorioParameter loParameter = new VendaPorDiaSemanaRelatorioParameter(this.selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()), (GraficoRelatorioBaseParameter.ExibirGrafico)cbVisualizarGrafico.getIntValue());            
            GraficoSaidaRelatorioUIResult loResult = new GraficoSaidaRelatorioUIResult(loParameter);
            loResult.Show();
        }

        private void callVendaPorHora() {
            VendaPorHoraRelatorioParameter loParameter = new VendaPorHoraRelatorioParameter(this.selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()), (GraficoRelatorioBaseParameter.ExibirGrafico)cbVisualizarGrafico.getIntValue());
            GraficoSaidaRelatorioUIResult loResult = new GraficoSaidaRelatorioUIResult(loParameter);
            loResult.Show();
        }
     

        #endregion

        #region Acoes gerais para todos os relatorios 

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            fillTipoRel();
        }


        /// <summary>
        /// Metodo possiveis para organizar os filtros.
        /// </summary>
        private void fillTipoRel() {
            // Every filter group is shown whatever the report type.
            llgFilial.Visibility = Visibility.Visible;
            lliAtalho.Visibility = Visibility.Visible;
            llgData.Visibility = Visibility.Visible;
            llyOrdem.Visibility = Visibility.Visible;
            // Looks up the favorite by current user Ide and selected report code.
            fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue()));


        }
        #endregion

        #region Acoes do filtro Filial 

        private void callFilialSearch(string start_filtro) {
            using (Configuracoes.FilialUI_Search search = new Configuracoes.FilialUI_Search(start_filtro)) {
                search.ShowDialog();
                // Takes whatever filialSelected holds once the dialog closes, then redisplays it.
                selFilial = search.filialSelected;
                fillFilial();
            }
        }
        
        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            // The Down arrow opens the search with the typed text as its starting filter.
            if (e.Key.Equals(Key.Down)) callFilialSearch(txtFilial.Text);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty;
            // Reloads the branch from the typed code on every focus loss.
            selFilial = BLL.FilialBLL.get(txtFilial.getIntValue());
            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) {
            callFilialSearch(txtFilial.Text);
        }

        private void fillFilial() {
            txtFilial.EditValue = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;
            //Aqui se for 0 limpa o campo.
            if (selFilial.Codigo.isZero()) txtFilial.EditValue = string.Empty;
        }
        #endregion

        #region Acoes dos favoritos 
        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito) {
            // An empty Ide means no favorite exists, so add is shown; otherwise remove is shown.
            btnAdcionarFavorito.Visibility = (relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed);
            btnRemoverFavorito.Visibility = (relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed);
        }

        // Botao para Favoritar
        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) {
            salvaFavorito();
        }

        // Botao para Remover o Favorito
        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) {
            removeFavorito();
        }

        private void salvaFavorito() {
            try {
               FuncionarioRelatorioFavorito objRelFavorito = new FuncionarioRelatorioFavorito();
                objRelFavorito.Funcionario__Ide = Login.get.copyUser.Ide;
                objRelFavorito.RelatorioId = cbTipo.getIntValue();
                FuncionarioRelatorioFavoritoBLL.save(objRelFavorito);
                // The remove button appears only if save left an Ide on this object.
                fillFavorito(objRelFavorito);
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void removeFavorito() {
            try {                
                // Re-reads the record so the delete uses its stored Ide.
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                // An empty record resets the buttons to the add state.
                fillFavorito(new FuncionarioRelatorioFavorito());
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
    }
}
