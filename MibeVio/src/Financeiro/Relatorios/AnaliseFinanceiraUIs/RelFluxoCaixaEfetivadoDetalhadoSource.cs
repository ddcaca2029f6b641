// The layout of the RelFluxoCaixaEfetivadoDetalhadoSource report, whose designer file is missing: a blank report that loads its data from RelAnaliseFinanceiraBLL.listFluxoCaixaEfetivadoDetalhado.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaEfetivadoDetalhadoSource : XtraReport
    {
        public RelFluxoCaixaEfetivadoDetalhadoSource(RelAnaliseFinanceiraCaixaEfetivadoDetalhadoParameter parameter)
        {
            this.fillRelatorioFromList(RelAnaliseFinanceiraBLL.listFluxoCaixaEfetivadoDetalhado(parameter));
        }
    }
}
