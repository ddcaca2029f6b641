/*
 * Collects the filters for a closing report (Filial, date range, date type, an optional Caixa and
 * the report type) and opens RelCaixaFechamentoUIResult with a parameter object built from them.
 * Construction checks the active user and the screen permission, logs the access, fills the combos
 * and defaults the Filial to the logged-in one. Printing validates the form, then picks one of two
 * parameter types by the selected report code. The Filial and Caixa fields share one pattern: the
 * Down key or a button opens a search dialog, losing focus looks up the typed code, and a fill
 * method shows the selection. The favorite buttons toggle by user and report code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using MibeVio.Configuracoes;
using MibeVio.Financeiro.CaixaUIs;
using Util;
using Util.Collections;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using static Entity.Extensions;
using static Entity.Reports.MenuReportItem;
using Entity.Parameters.Reports.Financeiro.CaixaRelatorioParameter;
using static Util.Extensions.StringExtension;
using static Util.Extensions.IntExtension;
using static Util.Extensions.DateTimeExtension;
using static Util.Extensions.GuidExtension;
using Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;
using Entity.Parameters.Reports;
using Entity.Reports.Enums;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    public partial class RelCaixaFechamentoUI : ThemedWindow
    {
        /// <summary>
        /// Read from cbTipo_Data when printing, before validation, so both report calls pass the
        /// date type chosen at that moment.
        /// </summary>
        TipoData tipoData;

        #region "Declarações"
        Filial selFilial = new Filial();
        Caixa selCaixa = new Caixa();
        FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        #endregion

        #region "Outros"
        List<ItemCombobox> loTipo = new List<ItemCombobox>();
        #endregion

        #region "Construtores"
        public RelCaixaFechamentoUI() => initializeWindow();
        public RelCaixaFechamentoUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            // Combo values are strings, so the int is compared through ToString; with no match
            // FirstOrDefault yields null and nothing is selected.
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            // Re-reads the favorite for the report type just selected, replacing the default
            // lookup made in initializeWindow.
            fillTipoRel();
        }

        void fillTipoRel()
        {
            // Each branch looks up the current user's favorite for that report code; any other
            // code leaves the buttons unchanged.
            if (cbTipo.getIntValue().Equals(FinanceiroCaixaFechamentoComContadoDivergencia.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, FinanceiroCaixaFechamentoComContadoDivergencia.Codigo));
            else if (cbTipo.getIntValue().Equals(FinanceiroCaixaFechamento.Codigo)) fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, FinanceiroCaixaFechamento.Codigo));
        }
        #endregion

        #region "Metodos"
        public void initializeWindow()
        {
            InitializeComponent();
            App.valCurrentUserActive();
            // Runs before anything is filled or logged, so a failing check stops the window before
            // the access log is written.
            CommonBLL.valPermissao(Tela.Caixa_RelFechamento);
            LogBLL.save(Tipo.imprimir, Tela.Caixa_RelFechamento.logAcessou(), Tela.Caixa_RelFechamento);

            // Uses the plain closing report code, because no report type is selected yet at this
            // point.
            fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, FinanceiroCaixaFechamento.Codigo));

            //fill de componentes
            cbTipo_Data.fillFrom_TIPO_DATA();
            cbShortcutData.fillShortcutData();
            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.FinanceiroRelatorioCaixa);
            cbTipo.ItemsSource = loTipo;
            // Starts with the logged-in Filial so the required-Filial check passes unless the user
            // clears the field.
            selFilial = Login.get.copyFilial;
            fillFilial();
        }
        void validForm()
        {
            // Checks run in order and the first failure throws; btnImprimir_Click shows its
            // message in the status bar. The Filial access permission is checked only after the
            // fields are valid.
            if (selFilial.Codigo.isZero()) throw new ExceptionFP("Filial é obrigatório.");
            if (txtDataIN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data inicial é obrigatória.");
            if (txtDataFN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data final é obrigatória.");
            if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue()) throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
            Login.get.User.checkFilial(PermissaoAcessoFilial.Consultar, selFilial);
        }
        #endregion

        #region "Eventos"
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disabling the button and calling DoEvents lets the status text render before
                // report generation blocks the UI thread; finally re-enables it on success or
                // failure.
                btnImprimir.IsEnabled = false;
                tipoData = (TipoData)cbTipo_Data.getIntValue();
                bStatus.Content = "Aguarde, gerando relatório...";
                App.DoEvents();
                validForm();
                callImprimir();
            }
            catch (Exception exc)
            {
                bStatus.Content = exc.getExceptionMessage();
            }
            finally
            {
                btnImprimir.IsEnabled = true;
                App.DoEvents();
            }
        }

        #region "Methods"
        void callImprimir()
        {
            // If the selected code matches neither report, nothing is opened and no message is
            // shown.
            if (cbTipo.getIntValue().Equals(FinanceiroCaixaFechamentoComContadoDivergencia.Codigo)) callRelatoioFechamentoPagamento();
            else if (cbTipo.getIntValue().Equals(FinanceiroCaixaFechamento.Codigo)) callRelFechamento();
        }
        void callRelFechamento()
        {
            // selCaixa is not validated, so an empty Caixa with code zero is passed when none was
            // chosen.
            RelCaixaFechamentoParameter parameter = new RelCaixaFechamentoParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()), tipoData, selCaixa);
            RelCaixaFechamentoUIResult uIResult = new RelCaixaFechamentoUIResult(parameter);
            uIResult.Show();
        }

        void callRelatoioFechamentoPagamento()
        {
            CaixaFechamentoFormaPagamentoRelatorioParameter parameter = new CaixaFechamentoFormaPagamentoRelatorioParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()), tipoData, selCaixa);
            // Uses the same result window as callRelFechamento; that window picks the report class
            // by the parameter's runtime type.
            RelCaixaFechamentoUIResult uIResult = new RelCaixaFechamentoUIResult(parameter);
            uIResult.Show();
        }
        #endregion

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        private void callFilialSearch(string start_filtro)
        {
            using (var uiSearch = new FilialUI_Search(start_filtro))
            {
                uiSearch.ShowDialog();
                // The dialog's selection replaces selFilial directly, and fillFilial then shows
                // it.
                selFilial = uiSearch.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callFilialSearch(txtFilial.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // A typed code is looked up; clearing the text resets to an empty Filial, which
            // validForm then rejects.
            if (txtFilial.DisplayText.isNotEmpty()) selFilial = FilialBLL.get(txtFilial.getIntValue());
            else selFilial = new Filial();
            fillFilial();
        }
        private void searchFilial_Click(object sender, RoutedEventArgs e) => callFilialSearch(txtFilial.DisplayText);

        void fillFilial()
        {
            // A zero code shows an empty text box, so an empty Filial never shows as 0.
            txtFilial.Text = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }
        /// <summary>
        /// The events in this file call it without arguments, so only the branch driven by
        /// cbTipo_Data runs.
        /// </summary>
        void changeMaskData(bool setDefault = false)
        {
            if (setDefault)
            {
                txtDataIN.Mask = "dd/MM/yyyy";
                txtDataFN.Mask = "dd/MM/yyyy";
            }
            else
            {
                TipoData tipoData = (TipoData)cbTipo_Data.getIntValue();
                switch (tipoData)
                {
                    case TipoData.tdData:
                        txtDataIN.Mask = "dd/MM/yyyy";
                        txtDataFN.Mask = "dd/MM/yyyy";
                        break;
                    case TipoData.tdDataHora:
                        txtDataIN.Mask = "dd/MM/yyyy HH:mm:ss";
                        txtDataFN.Mask = "dd/MM/yyyy HH:mm:ss";
                        // Existing dates are pushed to the start and end of their day; the
                        // default-date checks keep empty edits empty. Switching back to tdData
                        // only changes the mask, not the values.
                        DateTime dtIn = txtDataIN.getStartOfDay();
                        DateTime dtFn = txtDataFN.getEndOfDay();
                        if (!dtIn.Date.isDefaultDate()) txtDataIN.EditValue = dtIn;
                        if (!dtFn.Date.isDefaultDate()) txtDataFN.EditValue = dtFn;
                        break;
                }
            }
        }
        private void cbTipo_Data_SelectedIndexChanged(object sender, RoutedEventArgs e) => changeMaskData();
        /// <summary>
        /// The selected shortcut writes both date edits in one step.
        /// </summary>
        private void cbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e) => cbShortcutData.setDataEdits(txtDataIN, txtDataFN);

        void callSearchCaixa(string start_filtro)
        {
            using (var uiSearch = new CaixaUI_Search(start_filtro))
            {
                uiSearch.ShowDialog();
                // Same pattern as the Filial search: the dialog result replaces selCaixa, and
                // fillCaixa shows it.
                selCaixa = uiSearch.selectedObject;
                fillCaixa();
            }
        }
        private void txtCaixa_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchCaixa(txtCaixa.DisplayText);
        }
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Clearing the text resets to an empty Caixa, which the reports receive as-is.
            if (txtCaixa.DisplayText.isNotEmpty()) selCaixa = CaixaBLL.get(txtCaixa.getIntValue());
            else selCaixa = new Caixa();
            fillCaixa();
        }
        private void searchCaixa_Click(object sender, RoutedEventArgs e) => callSearchCaixa(txtCaixa.DisplayText);
        void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.isNotZero() ? selCaixa.Codigo.ToString() : string.Empty;
            lblCaixa__Nome.Label = selCaixa.Nome;
        }

        void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // An empty Ide means no favorite is stored, so exactly one of the two buttons is
            // visible.
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }
        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e) => salvaFavorito();
        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e) => removeFavorito();

        #region "Methods"
        void salvaFavorito()
        {
            try
            {
                // A new record for the current user and the closing report code; fillFavorito then
                // updates the buttons from it.
                FuncionarioRelatorioFavorito favorito = new FuncionarioRelatorioFavorito();
                favorito.Funcionario__Ide = Login.get.copyUser.Ide;
                favorito.RelatorioId = FinanceiroCaixaFechamento.Codigo;
                FuncionarioRelatorioFavoritoBLL.save(favorito);
                fillFavorito(favorito);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        void removeFavorito()
        {
            try
            {
                // The favorite is read again from storage instead of using the field's value, so
                // the deletion uses the stored Ide.
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, FinanceiroCaixaFechamento.Codigo);
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                // A fresh object has an empty Ide, so the add button shows again.
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
        #endregion
    }
}
