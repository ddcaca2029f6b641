// The layout of the RelFluxoCaixaEfetivadoResumidoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaEfetivadoResumidoSource : XtraReport
    {
        public RelFluxoCaixaEfetivadoResumidoSource(RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter parameter)
        {
        }
    }
}
