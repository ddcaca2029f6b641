// The layout of the RecebivelPagoCartaoQuitacaoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoCartaoQuitacaoRelatorioSource : XtraReport
    {
        public RecebivelPagoCartaoQuitacaoRelatorioSource(RecebivelPagoCartaoQuitacaoRelatorioParameter parameter)
        {
        }
    }
}
