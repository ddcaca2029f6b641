/*
 * Drives a window that lets the user pick one of two credit reports (extract or current balance),
 * a branch and a client, and then opens a result window built from a report parameter object. The
 * window calls valCurrentUserActive, checks print permission and logs the access, then fills the
 * report-type combo from the menu's report items. The chosen type controls which panels are shown,
 * which checks validForm runs, which parameter class is built and which favorite button appears.
 * selFilial and selCliente hold the current selections, which are set from typed codes on lost
 * focus or from search dialogs and then copied back into the text boxes.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Configs;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using MibeVio.CRM;
using MibeVio.Configuracoes;
using Util.Collections;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Login;
using static Entity.Parameters.Reports.Financeiro.RelCreditoParameter;
using Entity.Reports.Enums;
using static Entity.Reports.MenuReportItem;
using static Entity.Tela;
using static MibeVio.App;

#endregion

namespace MibeVio.Financeiro.Relatorios.CreditoUIs
{
    /// <summary>
    ///     Interaction logic for CreditoRelUI.xaml
    /// </summary>
    public partial class CreditoRelUI
    {
        #region atributos

        /// <summary>
        /// Replaced in initializeWindow by get.copyFilial.
        /// </summary>
        private Filial selFilial = new Filial();
        /// <summary>
        /// Only assigned in removeFavorito, where it holds the record that is about to be deleted.
        /// </summary>
        private FuncionarioRelatorioFavorito relFavorito = new FuncionarioRelatorioFavorito();

        /// <summary>
        /// Holds the items behind cbTipo; the typed constructor matches against their string Value.
        /// </summary>
        private List<ItemCombobox> loTipo = new List<ItemCombobox>();

        /// <summary>
        /// A zero Codigo means no client is chosen, and validForm rejects that for the extract
        /// report.
        /// </summary>
        private Cli_For selCliente = new Cli_For();

        #endregion

        #region construtores

        public CreditoRelUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// The int is compared as text with each item's Value, so 5 matches Value "5". If nothing
        /// matches, FirstOrDefault returns null and no item is selected.
        /// </summary>
        public CreditoRelUI(int selectedTipoRelatorio)
        {
            initializeWindow();
            cbTipo.SelectedItem = loTipo.FirstOrDefault(i => i.Value.Equals(selectedTipoRelatorio.ToString()));
            // Reapplies the panel layout and favorite buttons for the preselected type, because
            // initializeWindow ran them before the selection was made.
            fillTipoRel();
        }

        #endregion

        #region metodos

        public void initializeWindow()
        {
            // Runs before InitializeComponent, so this check happens before any control exists.
            valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Rel_Credito_Cliente, Tipo.Imprimir);
            LogBLL.save(Tipo.Imprimir, Rel_Credito_Cliente.logAcessou(), Rel_Credito_Cliente);

            loTipo = CommonBLL.convertMenuReportItensToItemCombobox(MenuModuloSub.FinanceiroCrediotoCliente);
            cbTipo.ItemsSource = loTipo;

            selFilial = new Filial();
            selCliente = new Cli_For();

            // Uses whatever cbTipo holds at this point. A value that matches neither report code
            // leaves every panel as the XAML declares it.
            fillTipoRel();

            cbShortcutData.fillShortcutData();
            // The branch defaults to get.copyFilial, and fillFilial shows its code and name.
            selFilial = get.copyFilial;
            fillFilial();
            cbTipo.Focus();
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillTipoRel();
        }

        /// <summary>
        /// For the extract, the date range and shortcut are shown and the order panel is hidden;
        /// the current balance does the opposite. The favorite lookup uses the current user's Ide
        /// and the report code.
        /// </summary>
        private void fillTipoRel()
        {
            if (cbTipo.getIntValue().Equals(FinanceiroCreditoExtrato.Codigo))
            {
                llyData.Visibility = lliAtalho.Visibility = Visibility.Visible;
                llyOrdem.Visibility = Visibility.Collapsed;
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(get.copyUser.Ide, FinanceiroCreditoExtrato.Codigo));
            }
            else if (cbTipo.getIntValue().Equals(FinanceiroCreditoSaldoAtual.Codigo))
            {
                llyData.Visibility = lliAtalho.Visibility = Visibility.Collapsed;
                llyOrdem.Visibility = Visibility.Visible;
                fillFavorito(FuncionarioRelatorioFavoritoBLL.get(get.copyUser.Ide, FinanceiroCreditoSaldoAtual.Codigo));
            }
        }

        /// <summary>
        /// Only the extract has required fields. The current balance passes with no checks here.
        /// The ExceptionFP messages end up in bStatus through btnImprimir_Click.
        /// </summary>
        private void validForm()
        {
            if (cbTipo.getIntValue().Equals(FinanceiroCreditoExtrato.Codigo))
            {
                if (selCliente.Codigo.isZero()) throw new ExceptionFP("Selecione um cliente");
                if (txtDataIN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data inicial é obrigatória.");
                if (txtDataFN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data final é obrigatória.");
            }
        }
        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears the previous error so that a successful run leaves no stale message.
                bStatus.Content = string.Empty;
                validForm();

                if (cbTipo.getIntValue().Equals(FinanceiroCreditoExtrato.Codigo))
                    callExtrato();
                else if (cbTipo.getIntValue().Equals(FinanceiroCreditoSaldoAtual.Codigo))
                    callSaldo();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callExtrato()
        {
            var parameter = new RelCreditoExtratoParameter(selFilial, selCliente)
            {
                Data = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue()),
            };
            // Runs after the parameter is built and before the window opens; anything it throws is
            // shown in bStatus by the caller.
            parameter.isValidOnlyFilial();
            var relUIResult = new CreditoRelUIResult(parameter);
            relUIResult.Show();
        }

        private void callSaldo()
        {
            var parameter = new RelCreditoSaldoAtualParameter(selFilial, selCliente)
            {
                Ordem = (ORDEM)cbOrdem.getIntValue()
            };
            parameter.isValidOnlyFilial();
            var relUIResult = new CreditoRelUIResult(parameter);
            relUIResult.Show();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// After the dialog closes, selFilial takes whatever the form returns in filialSelected,
        /// and the text and name label are refreshed.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (var form = new FilialUI_Search(start_filtro))
            {
                form.ShowDialog();
                selFilial = form.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Down key opens the search and passes the typed text as the starting filter.
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callFilialSearch(txtFilial.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            // Non-empty text is read as an int branch code and looked up; empty text resets the
            // selection to a blank Filial.
            if (txtFilial.DisplayText.isNotEmpty())
                selFilial = FilialBLL.get(txtFilial.getIntValue());
            else
                selFilial = new Filial();

            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.DisplayText);
        }

        private void fillFilial()
        {
            // A zero code shows as empty text rather than "0".
            txtFilial.EditValue = selFilial.Codigo.isNotZero() ? selFilial.Codigo.ToString() : string.Empty;
            lblFilial__Nome.Label = selFilial.Nome;
        }
        private void fillCliente()
        {
            txtCliente.EditValue = selCliente.Codigo.isNotZero() ? selCliente.Codigo.ToString() : string.Empty;
            lblCliente__Nome.Label = selCliente.Nome;
        }
        private void callSearchCliente(string start_filtro)
        {
            using (var form = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.Cliente, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Relatorios_Useful))
            {
                form.ShowDialog();
                selCliente = form.selectedObject;
                fillCliente();
            }
        }
        private void txtCliente_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchCliente(txtCliente.DisplayText);
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            // Client codes are read as long, unlike branch codes, and this handler does not clear
            // bStatus.
            if (txtCliente.DisplayText.isNotEmpty())
                selCliente = Cli_ForBLL.get(txtCliente.getLongValue());
            else
                selCliente = new Cli_For();

            fillCliente();
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.DisplayText);
        }


        private void fillFavorito(FuncionarioRelatorioFavorito relatorioFavorito)
        {
            // An empty Ide means no favorite is saved. Exactly one of the add and remove buttons
            // is visible at a time.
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
                // Builds a new record from the current user and the selected report type, then
                // saves it.
                FuncionarioRelatorioFavorito relatorioFavorito = new FuncionarioRelatorioFavorito();
                relatorioFavorito.Funcionario__Ide = get.copyUser.Ide;
                relatorioFavorito.RelatorioId = cbTipo.getIntValue();

                FuncionarioRelatorioFavoritoBLL.save(relatorioFavorito);
                // The button switch reads the Ide of this same object after the save.
                fillFavorito(relatorioFavorito);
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
                // The record is reloaded by user and report type to get its Ide, because the
                // delete works by Ide.
                relFavorito = FuncionarioRelatorioFavoritoBLL.get(get.copyUser.Ide, cbTipo.getIntValue());
                FuncionarioRelatorioFavoritoBLL.del(relFavorito.Ide);

                // A blank favorite has an empty Ide, so the add button comes back.
                fillFavorito(new FuncionarioRelatorioFavorito());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion
    }
}
