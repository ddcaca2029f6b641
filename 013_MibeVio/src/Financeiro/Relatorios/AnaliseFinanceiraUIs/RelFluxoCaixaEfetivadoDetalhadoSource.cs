// The layout of the RelFluxoCaixaEfetivadoDetalhadoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaEfetivadoDetalhadoSource : XtraReport
    {
        public RelFluxoCaixaEfetivadoDetalhadoSource(RelAnaliseFinanceiraCaixaEfetivadoDetalhadoParameter parameter)
        {
        }
    }
}
