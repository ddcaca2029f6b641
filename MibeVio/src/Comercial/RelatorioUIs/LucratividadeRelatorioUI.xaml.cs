// The Lucratividade report filter window, opened by RelatorioController and Saidas_View; it passes the parameters that LucratividadeRelatorioUIResult accepts.
using System;
using System.Windows;
using BLL;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using Entity.Reports;
using Entity.Reports.Enums;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs
{
    public partial class LucratividadeRelatorioUI : DevExpress.Xpf.Core.ThemedWindow
    {
        public LucratividadeRelatorioUI(int codigoRelatorio = 0)
        {
            InitializeComponent();
            RelatorioFiltro.abrir(cbTipo, Tela.Saida_Rel_Lucratividade, MenuModuloSub.Lucratividade, codigoRelatorio);
            // The grouping combo lists every AGRUPAMENTO member and starts on CLASSE.
            // makeParameter casts SelectedItem back to that enum for the grouped report.
            cbAgrupamento.ItemsSource = Enum.GetValues(typeof(RelLucratividade.AGRUPAMENTO));
            cbAgrupamento.SelectedItem = RelLucratividade.AGRUPAMENTO.CLASSE;
            // No cost table leaves each sale's own cost in the reports.
            cbTabelaCusto.ItemsSource = TabelaPrecoBLL.listCustos();
            cbTabelaVenda.ItemsSource = TabelaPrecoBLL.listAll(false);
            cbShortcutData.fillShortcutData();
            fcFilial.Filial = Login.get.copyFilial;
            // This runs after RelatorioFiltro.abrir has filled the report list, so the grouping
            // and sale-table fields match the report selected when the window opens.
            fillTipoRel();
            cbTipo.Focus();
        }

        private void cbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoRel();

        /// <summary>The grouping is read by the grouped report only, the sale table by the ranking only.</summary>
        private void fillTipoRel()
        {
            lliAgrupamento.Visibility = cbTipo.getIntValue().Equals(MenuReportItem.LucratividadeAgrupada.Codigo) ? Visibility.Visible : Visibility.Collapsed;
            lliTabelaVenda.Visibility = cbTipo.getIntValue().Equals(MenuReportItem.RankingDeLucratividade.Codigo) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CbShortcutData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The shortcut writes its dates into txtDataIN and txtDataFN, which makeParameter
            // reads as the period.
            cbShortcutData.setDataEdits(txtDataIN, txtDataFN);
        }

        /// <summary>The chosen report's parameter; each report code has its own parameter type.</summary>
        private RelLucratividadeParameter makeParameter()
        {
            // The period is read from the two date edits as they stand at click time.
            var periodo = new DateRange(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
            int tipo = cbTipo.getIntValue();
            RelLucratividadeParameter parameter;

            // Each branch builds from the branch and period only, and object initializers add the
            // grouping or the sale table for the two reports that read them. An unmatched code
            // throws ExceptionFP, so the cost-table line below always has a parameter.
            if (tipo.Equals(MenuReportItem.LucratividadeAgrupada.Codigo))
                parameter = new RelLucratividadeAgrupadaParameter(fcFilial.Filial, periodo) { agrupamento = (RelLucratividade.AGRUPAMENTO)cbAgrupamento.SelectedItem };
            else if (tipo.Equals(MenuReportItem.LucratividadePorProdutoDetalhado.Codigo)) parameter = new RelLucratividadePorProdutoParameter(fcFilial.Filial, periodo);
            else if (tipo.Equals(MenuReportItem.LucratividadePorProdutoAgrupado.Codigo)) parameter = new RelLucratividadePorProdutoAgrupadoParameter(fcFilial.Filial, periodo);
            else if (tipo.Equals(MenuReportItem.RankingDeLucratividade.Codigo))
                parameter = new RelRankingLucratividadeParameter(fcFilial.Filial, periodo) { TabelaPrecoVenda = cbTabelaVenda.SelectedItem as TabelaPreco ?? new TabelaPreco() };
            else if (tipo.Equals(MenuReportItem.LucratividadePorVendaDetalhado.Codigo)) parameter = new RelLucratividadePorVendaDetalhadoParameter(fcFilial.Filial, periodo);
            else if (tipo.Equals(MenuReportItem.LucratividadePorVendaResumido.Codigo)) parameter = new RelLucratividadePorVendaResumidoParameter(fcFilial.Filial, periodo);
            else throw new ExceptionFP("Selecione o tipo do relatório.");

            // The cost table is set after the branch chain, so it applies to every report type. A
            // missing selection, or one that is not a TabelaPreco, gives an empty TabelaPreco
            // rather than null.
            parameter.TabelaPrecoCusto = cbTabelaCusto.SelectedItem as TabelaPreco ?? new TabelaPreco();
            return parameter;
        }

        /// <summary>The status bar text; FilialComponent reports its lookup errors here through callWithParameter("setStatus").</summary>
        public void setStatus(string status = "") => bStatus.Content = status;

        /// <summary>
        /// imprimir receives makeParameter as a delegate, so the parameter is built at click time.
        /// The lambda builds the profitability result window from it.
        /// </summary>
        private void btnImprimir_Click(object sender, RoutedEventArgs e) => RelatorioFiltro.imprimir(bStatus, makeParameter, p => new LucratividadeRelatorioUIResult(p));

        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();
    }
}
