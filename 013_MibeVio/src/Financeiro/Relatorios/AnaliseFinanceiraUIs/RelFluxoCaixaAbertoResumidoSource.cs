// The layout of the RelFluxoCaixaAbertoResumidoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaAbertoResumidoSource : XtraReport
    {
        public RelFluxoCaixaAbertoResumidoSource(RelAnaliseFinanceiraFluxoCaixaAbertoResumidoParameter parameter)
        {
        }
    }
}
