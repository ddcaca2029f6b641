// The Vendas por cliente report filter window, opened by RelatorioController and Saidas_View; it passes the parameters that VendaClienteRelatorioUIResult accepts.
using System.Windows;
using Entity;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Entity.Reports.Enums;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs
{
    public partial class VendaClienteRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        public VendaClienteRelatorioUI(int codigoRelatorio = 0)
        {
            InitializeComponent();
            RelatorioFiltro.abrir(cbTipo, Tela.Saida_Rel_Vendas_Cliente, MenuModuloSub.RelatorioRemessa, codigoRelatorio);
            cbShortcutData.fillShortcutData();
            fcFilial.Filial = Login.get.copyFilial;
            // This runs after RelatorioFiltro.abrir has filled the report list, so the ABC class
            // fields match the report selected when the window opens.
            fillTipoRel();
            cbTipo.Focus();
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>The class limits are read by the ABC report only.</summary>
        private void fillTipoRel()
        {
            llgClasses.Visibility = cbTipo.getIntValue().Equals(MenuReportItem.ClientesAbc.Codigo) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The shortcut writes its dates into txtDataIN and txtDataFN, which makeParameter
            // reads as the period.
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        /// <summary>The chosen report's parameter; each report code has its own parameter type.</summary>
        private ParameterReportBase makeParameter()
        {
            // The period is read from the two date edits as they stand at click time.
            var periodo = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
            int tipo = cbTipo.getIntValue();

            // Each code returns its own parameter type at once, so the first match wins. The
            // common return type ParameterReportBase lets all five share one callback. ClasseA and
            // ClasseB are read from txtClasseA and txtClasseB as decimals, and only for
            // ClientesAbc.
            if (tipo.Equals(MenuReportItem.VendasPorCliente.Codigo)) return new VendaPorClienteRelatorioParameter(fcFilial.Filial, periodo);
            if (tipo.Equals(MenuReportItem.VendasPorProduto.Codigo)) return new RelVendaPorClienteProdutoParameter(fcFilial.Filial, periodo);
            if (tipo.Equals(MenuReportItem.VendasPorMovimento.Codigo)) return new RelVendaPorClienteMovimentoParameter(fcFilial.Filial, periodo);
            if (tipo.Equals(MenuReportItem.NfPorClientes.Codigo)) return new RelClientesPorNFParameter(fcFilial.Filial, periodo);
            if (tipo.Equals(MenuReportItem.ClientesAbc.Codigo))
                return new RelVendaPorClienteAbcParameter(fcFilial.Filial, periodo) { ClasseA = txtClasseA.getDecimalValue(), ClasseB = txtClasseB.getDecimalValue() };
            // This is reached only when no report code matched, so no parameter is built.
            throw new ExceptionFP("Selecione o tipo do relatório.");
        }

        /// <summary>The status bar text; FilialComponent reports its lookup errors here through callWithParameter("setStatus").</summary>
        public void setStatus(string status = "") => bStatus.Content = status;

        /// <summary>
        /// imprimir receives makeParameter as a delegate, so the parameter is built at click time.
        /// The lambda builds the sales-by-customer result window from it.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e) => RelatorioFiltro.imprimir(bStatus, makeParameter, p => new VendaClienteRelatorioUIResult(p));

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
