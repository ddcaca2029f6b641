/*
 * Shows the detail of one day of the accounts calendar, either as that day's sales totals per
 * payment method or as the day's receivable and payable entries, split into open or settled. The
 * constructor sizes and titles the window from the flags on the calendar item, then loads the
 * grids, then sets which tabs are visible. The tab step must come after loading because it reads
 * the lists the load methods keep in fields. Double-clicking a row opens the receivable or payable
 * editor as a modal dialog for the account in that row.
 */
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Calendario;
using Entity.Enumerators;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using MibeVio.Financeiro.ContaPagarUIs;
using MibeVio.Financeiro.RecebiveisUIs;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util.Collections;
using Util.Extensions;
using static BLL.CalendarioContaDetalheBLL;
using static BLL.Financeiro_ContaBLL;
using static BLL.Reports.RelVendasPorRecebimentoBLL;
using FinanceiroContaEnumerators = Entity.Enumerators.FinanceiroContaEnumerators;

namespace MibeVio.Financeiro.CalendarioContaUIs
{
    /// <summary>
    /// Interaction logic for CalendarioUIDetalhe.xaml
    /// </summary>
    public partial class CalendarioUIDetalhe
    {
        /// <summary>
        /// Replaced in the constructor by the item passed in; every method reads its date,
        /// situation and flags from here.
        /// </summary>
        private ContaPagarReceberCalendario obj = new ContaPagarReceberCalendario();

        /// <summary>
        /// Filled by the load methods and read afterwards by fillTabRecebido and fillTabPago to
        /// decide whether a tab is shown.
        /// </summary>
        List<ContaPagarReceberCalendarioDetalhe> queryRecebido = new List<ContaPagarReceberCalendarioDetalhe>();
        List<ContaPagarReceberCalendarioDetalhe> queryPago = new List<ContaPagarReceberCalendarioDetalhe>();
        List<RelVendasPorRecebimentoDiario> queryCompetencia = new List<RelVendasPorRecebimentoDiario>();

        public CalendarioUIDetalhe(ContaPagarReceberCalendario _obj)
        {
            InitializeComponent();

            Focus();

            obj = _obj;

            // isTicketMedio wins over isAberto: when it is set, the open/settled choice is not
            // used for the title, size or grids.
            if (obj.isTicketMedio)
            {
                Height = 304;
                Width = 464;
                Title = "Calendário de contas - Detalhe - Competência - " + obj.Data.ToShortDateString();
            }
            else
            {
                if (obj.isAberto)
                {
                    Width = 750;
                    Title = "Calendário de contas - Detalhe - Contas em aberto - " + obj.Data.ToShortDateString();
                }
                else
                    Title = "Calendário de contas - Detalhe - Contas quitadas - " + obj.Data.ToShortDateString();
            }

            // If loading fails, the query lists keep their empty initial values, so fillTabs then
            // hides the receivable and payable tabs.
            fillGrid();

            fillTabs();
        }

        #region fill

        private void fillGrid()
        {
            try
            {
                if (obj.isTicketMedio)
                    fillGridCompetencia();
                else
                {
                    fillGridCaixaRecebido();
                    fillGridCaixaPago();
                }
            }
            catch (System.Exception e)
            {
                // Only the message is shown in the status bar; the window still opens with
                // whatever grids were filled before the failure.
                bStatus.Content = Extensions.getExceptionMessage(e);
            }
        }

        private void fillGridCaixaRecebido()
        {
            // Situacao only picks the boolean passed to listFluxoCaixaDetahe, while isAberto
            // independently picks which grid gets the rows; both branches keep only RECEBIVEL
            // entries.
            if (obj.Situacao.Equals(Financeiro_Conta.SITUACAO.PAGO.toStringDescription()))
                queryRecebido = listFluxoCaixaDetahe(obj.Data, true)
                                .Where(i => i.PagarReceber.Equals(FinanceiroContaEnumerators.TipoItemCalendario.RECEBIVEL.toStringDescription()))
                                .ToList();
            else
                queryRecebido = listFluxoCaixaDetahe(obj.Data, false)
                                .Where(i => i.PagarReceber.Equals(FinanceiroContaEnumerators.TipoItemCalendario.RECEBIVEL.toStringDescription()))
                                .ToList();

            if (obj.isAberto)
            {
                // A new Valor sum is added to the grid each time this runs, and the same holds for
                // the other grids below.
                gridAbertoRecebivel.TotalSummary.Add(new GridSummaryItem() { FieldName = "Valor", SummaryType = DevExpress.Data.SummaryItemType.Sum, DisplayFormat = "{0}" });
                gridAbertoRecebivel.ItemsSource = queryRecebido;
                gridAbertoRecebivel.RefreshData();
            }
            else
            {
                gridQuitadoRecebido.TotalSummary.Add(new GridSummaryItem() { FieldName = "Valor", SummaryType = DevExpress.Data.SummaryItemType.Sum, DisplayFormat = "{0}" });
                gridQuitadoRecebido.ItemsSource = queryRecebido;
                gridQuitadoRecebido.RefreshData();
            }
        }

        private void fillGridCaixaPago()
        {
            // Same flow as fillGridCaixaRecebido, but keeping APAGAR entries and filling the
            // payable grids.
            if (obj.Situacao.Equals(Financeiro_Conta.SITUACAO.PAGO.toStringDescription()))
                queryPago = listFluxoCaixaDetahe(obj.Data, true)
                    .Where(i => i.PagarReceber.Equals(FinanceiroContaEnumerators.TipoItemCalendario.APAGAR.toStringDescription())).ToList();
            else
                queryPago = listFluxoCaixaDetahe(obj.Data, false)
                    .Where(i => i.PagarReceber.Equals(FinanceiroContaEnumerators.TipoItemCalendario.APAGAR.toStringDescription())).ToList();

            if (obj.isAberto)
            {
                gridAbertoPagar.TotalSummary.Add(new GridSummaryItem() { FieldName = "Valor", SummaryType = DevExpress.Data.SummaryItemType.Sum, DisplayFormat = "{0}" });
                gridAbertoPagar.ItemsSource = queryPago;
                gridAbertoPagar.RefreshData();
            }
            else
            {
                gridQuitadoPago.TotalSummary.Add(new GridSummaryItem() { FieldName = "Valor", SummaryType = DevExpress.Data.SummaryItemType.Sum, DisplayFormat = "{0}" });
                gridQuitadoPago.ItemsSource = queryPago;
                gridQuitadoPago.RefreshData();
            }
        }

        private void fillGridCompetencia()
        {
            // The range runs from obj.Data to the end of that same day, so only one day's sales
            // are fetched for the logged-in branch.
            queryCompetencia = list(new RelVendaPorRecebimentoParameter(
                Login.get.Filial, new DateRange(obj.Data, obj.Data.endOfDay())));

            // Always six rows, one per payment method, each summing that column over all fetched
            // records; for example, records with Cheque 10 and 5 give a Cheque row of 15, and no
            // records give six rows of zero.
            List<ContaPagarReceberCalendarioDetalhe> source = new List<ContaPagarReceberCalendarioDetalhe>()
            {
                new ContaPagarReceberCalendarioDetalhe(){NomeCliente = "Dinheiro", Valor = queryCompetencia.Sum(i => i.getDinheiro)},
                new ContaPagarReceberCalendarioDetalhe(){NomeCliente = "Cheque", Valor = queryCompetencia.Sum(i => i.Cheque)},
                new ContaPagarReceberCalendarioDetalhe(){NomeCliente = "Cartão de Crédito", Valor = queryCompetencia.Sum(i => i.Cartao)},
                new ContaPagarReceberCalendarioDetalhe(){NomeCliente = "Cartão de Débito", Valor = queryCompetencia.Sum(i => i.CartaoDebito)},
                new ContaPagarReceberCalendarioDetalhe(){NomeCliente = "Parcelado", Valor = queryCompetencia.Sum(i => i.Parcelado)},
                new ContaPagarReceberCalendarioDetalhe(){NomeCliente = "Outros", Valor = queryCompetencia.Sum(i => i.getOutros)},
            };

            gridCompetencia.TotalSummary.Add(new GridSummaryItem() { FieldName = "Valor", SummaryType = DevExpress.Data.SummaryItemType.Sum, DisplayFormat = "{0}" });
            gridCompetencia.ItemsSource = source;
            gridCompetencia.RefreshData();
        }

        private void fillTabs()
        {
            // All tabs start collapsed so only the ones chosen below end up visible.
            tabQuitadoRecebido.Visibility = Visibility.Collapsed;
            tabQuitadoPago.Visibility = Visibility.Collapsed;
            tabAbertoRecebivel.Visibility = Visibility.Collapsed;
            tabAbertoPagar.Visibility = Visibility.Collapsed;
            tabCompetencia.Visibility = Visibility.Collapsed;

            if (obj.isTicketMedio)
            {
                tabCompetencia.Visibility = Visibility.Visible;
                tabCompetencia.IsSelected = obj.isTicketMedio;
            }
            else
            {
                fillTabRecebido();
                fillTabPago();
                // For settled accounts the settled-receipts tab is selected; for open accounts it
                // is just deselected and no tab is picked here.
                tabQuitadoRecebido.IsSelected = !obj.isAberto;
            }
        }

        private void fillTabRecebido()
        {
            // An empty list leaves this tab collapsed, so a day with no entries of this kind shows
            // no tab for it.
            if (queryRecebido.isNotEmpty())
            {
                if (obj.isAberto)
                    tabAbertoRecebivel.Visibility = Visibility.Visible;
                else
                    tabQuitadoRecebido.Visibility = Visibility.Visible;
            }
        }

        private void fillTabPago()
        {
            if (queryPago.isNotEmpty())
            {
                if (obj.isAberto)
                    tabAbertoPagar.Visibility = Visibility.Visible;
                else
                    tabQuitadoPago.Visibility = Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Opens the receivable editor modally for the account whose FinanceiroConta__Ide is in the
        /// selected row; the account is loaded with get before the dialog is built.
        /// </summary>
        private void Recebivel_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            var view = (TableView)sender;
            var ide = view.Grid.getIdeFromSelectedItemAndValidateRow("FinanceiroConta__Ide");
            new Recebiveis_LancUI(get(ide), false).ShowDialog();
        }

        private void Pagar_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Same steps as Recebivel_RowDoubleClick, but opening the payable editor.
            var view = (TableView)sender;
            var ide = view.Grid.getIdeFromSelectedItemAndValidateRow("FinanceiroConta__Ide");
            new ContaPagar_LancUI(get(ide), false).ShowDialog();
        }
    }
}
