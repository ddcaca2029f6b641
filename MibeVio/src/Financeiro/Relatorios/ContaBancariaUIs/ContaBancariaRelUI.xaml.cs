/*
 * Launches the bank-account movement reports. On opening it checks the current user and the
 * transfer-report screen permission, logs the access, loads the financial report types into
 * cbTipo, fills the date shortcuts and preselects the logged-in branch. A branch and a bank
 * account are chosen by typing a code, which is resolved on focus loss, or through a search dialog
 * opened with the Down key or a button. Each choice is kept in selFilial or selContaBancaria and
 * echoed into its box and label. Printing builds a parameter object for the selected report type,
 * validates it and opens a result window, and errors go to bStatus.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Entity.Reports.Enums;
using MibeVio.Configuracoes;
using MibeVio.Financeiro.ContaBancariaUIs;
using Util.Collections;
using Util.CustomClasses;
using Util.Extensions;

#endregion

namespace MibeVio.Financeiro.Relatorios.ContaBancariaUIs
{
    public partial class ContaBancariaRelUI : ThemedWindow
    {
        /// <summary>
        /// Starts empty; initializeWindow replaces it with the logged-in branch copy, and the
        /// search dialog or a typed code replaces it later.
        /// </summary>
        private Filial selFilial = new Filial();

        /// <summary>
        /// Written only by removeFavorito, which reloads it from the BLL before deleting.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();
        /// <summary>
        /// Empty until the user picks an account; an empty account has Codigo zero, and it is
        /// passed to the report parameters as it is.
        /// </summary>
        private ContaBancaria selContaBancaria = new ContaBancaria();

        /// <summary>
        /// Kept as a field so the constructor that takes a report type can look up the matching
        /// item after initializeWindow has filled it.
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();

        public ContaBancariaRelUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// Matches items by comparing their Value text with the number's text, so 12 selects the
        /// item whose Value is "12"; if nothing matches, SelectedItem becomes null. fillTipoRel
        /// runs again because the call inside initializeWindow happened before this selection
        /// existed.
        /// </summary>
        public ContaBancariaRelUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            fillTipoRel();
        }

        public void initializeWindow()
        {
            App.valCurrentUserActive();
            InitializeComponent();

            CommonBLL.valPermissao(Tela.Relatorio_Transferencia, Tipo.ACESSOU_MODULO);
            LogBLL.save(Tipo.ACESSOU_MODULO, Tela.Relatorio_Transferencia.logAcessou(), Tela.Relatorio_Transferencia);

            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.FINANCEIRO_RELATORIO);
            cbTipo.ItemsSource = loTipo;

            fillTipoRel();

            Extensions.fillShortcutData(cbShortcutData);

            selFilial = Login.get.copyFilial;
            fillFilial();

            cbTipo.Focus();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            Extensions.setDataEdits(cbShortcutData, txtDataIN, txtDataFN);
        }

        private void callImprimirRelatorio()
        {
            try
            {
                // Only the two bank-account report codes are handled; any other value throws, and
                // the catch below turns that message into status text.
                if (cbTipo.getIntValue().Equals(MenuReportItem.FinanceiroContaBancariaPorData.Codigo))
                    callPorData();
                else if (cbTipo.getIntValue().Equals(MenuReportItem.FinanceiroContaBancaria.Codigo))
                    callPorConta();
                else
                    throw new Exception("Modelo do relatório não encontrado.");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callPorData()
        {
            // The period comes from the two date edits; cbShortcutData fills them through
            // CbShortcutData_SelectedIndexChanged.
            var selecParameter = new RelMovContaBancariaPorDataParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                ContaBancaria = selContaBancaria,
                Descricao = txtDescricao.DisplayText,
            };

            // If validation throws, the exception reaches callImprimirRelatorio's catch and no
            // result window is opened.
            selecParameter.isValid();

            var selecList = new RelMovContaBancariaResult(selecParameter);
            selecList.Show();
        }

        private void callPorConta()
        {
            var selecParameter = new RelMovContaBancariaPorContaParameter(selFilial, new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()))
            {
                ContaBancaria = selContaBancaria,
                Descricao = txtDescricao.DisplayText,
                MostrarSaldo = RelMovContaBancariaParameter.MOSTRAR_SALDO.SIM,
            };

            selecParameter.isValid();

            var selecList = new RelMovContaBancariaResult(selecParameter);
            selecList.Show();
        }

        /// <summary>
        /// If the selected code is neither report, the favorite buttons keep their current
        /// visibility.
        /// </summary>
        private void fillTipoRel()
        {
            if (cbTipo.getIntValue().Equals(MenuReportItem.FinanceiroContaBancariaPorData.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.FinanceiroContaBancariaPorData.Codigo));
            else if (cbTipo.getIntValue().Equals(MenuReportItem.FinanceiroContaBancaria.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.FinanceiroContaBancaria.Codigo));
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            callImprimirRelatorio();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnSearchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.DisplayText);
        }

        private void callFilialSearch(String query_filter)
        {
            using (var frm = new FilialUI_Search(query_filter))
            {
                frm.ShowDialog();

                // Whatever the dialog's filialSelected holds replaces the current branch once the
                // dialog closes, without checking whether a choice was made.
                selFilial = frm.filialSelected;
                fillFilial();
            }
        }

        private void fillFilial()
        {
            // A zero code shows an empty box instead of "0".
            txtFilial.EditValue = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }

        private void txtFilial_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFilialSearch(txtFilial.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // An empty box resets to a new Filial, which makes fillFilial clear both the code and
            // the name label.
            if (txtFilial.DisplayText.isNotEmpty())
                selFilial = FilialBLL.get(txtFilial.getIntValue());
            else
                selFilial = new Filial();

            fillFilial();
        }

        private void callSearchContaCorrente(String start_filtro)
        {
            using (var frm = new ContaBancariaUISearch(start_filtro))
            {
                frm.ShowDialog();
                selContaBancaria = frm.selectedObject;
                fillContaCorrente();
            }
        }

        private void txtContaCorrente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // The status text is cleared on every key release, not just on Down.
            bStatus.Content = string.Empty;
            if (e.Key.Equals(Key.Down))
                callSearchContaCorrente(txtContaCorrente.DisplayText);
        }

        private void fillContaCorrente()
        {
            txtContaCorrente.EditValue = selContaBancaria.Codigo.isNotZero() ? selContaBancaria.Codigo.ToString() : string.Empty;
            lblContaCorrente__Nome.Label = selContaBancaria.Nome;
        }

        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Same resolution as the branch box: a typed code is looked up, and an empty box
            // resets the account to a blank one.
            if (txtContaCorrente.DisplayText.isNotEmpty())
                selContaBancaria = ContaBancariaBLL.get(txtContaCorrente.getIntValue());
            else
                selContaBancaria = new ContaBancaria();

            fillContaCorrente();
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            callSearchContaCorrente(txtContaCorrente.DisplayText);
        }

        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // An empty Ide means no favorite is saved, so only the add button shows; a non-empty
            // Ide shows only the remove button.
            btnAdcionarFavorito.Visibility = relatorioFavorito.Ide.isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            btnRemoverFavorito.Visibility = relatorioFavorito.Ide.isNotEmpty() ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnAdcionarFavorito_Click(object sender, RoutedEventArgs e)
        {
            salvaFavorito();
        }

        private void btnRemoverFavorito_Click(object sender, RoutedEventArgs e)
        {
            removeFavorito();
        }

        private void salvaFavorito()
        {
            try
            {
                // The favorite is keyed by the current user and the selected report code. The same
                // local object is passed to fillFavorito after saving, so the buttons switch only
                // if its Ide is non-empty at that point.
                var favorito = new FuncionarioRelatorioFavorito();
                favorito.Funcionario__Ide = Login.get.copyUser.Ide;
                favorito.RelatorioId = cbTipo.getIntValue();
                FuncionarioRelatorioFavoritoBLL.save(favorito);
                fillFavorito(favorito);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void removeFavorito()
        {
            try
            {
                // The saved favorite is fetched again by user and report code rather than reusing
                // any earlier state, then deleted by its Ide, and an empty favorite is shown so
                // the add button returns.
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, cbTipo.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same favorite lookup as fillTipoRel with the two checks in reverse order; a code outside
        /// both reports leaves the buttons unchanged.
        /// </summary>
        private void CbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (cbTipo.getIntValue().Equals(MenuReportItem.FinanceiroContaBancaria.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.FinanceiroContaBancaria.Codigo));
            else if (cbTipo.getIntValue().Equals(MenuReportItem.FinanceiroContaBancariaPorData.Codigo))
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(Login.get.copyUser.Ide, MenuReportItem.FinanceiroContaBancariaPorData.Codigo));
        }
    }
}
