// The layout of the RecebivelPagoQuitacaoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoQuitacaoRelatorioSource : XtraReport
    {
        public RecebivelPagoQuitacaoRelatorioSource(RecebivelPagoQuitacaoRelatorioParameter parameter)
        {
        }
    }
}
