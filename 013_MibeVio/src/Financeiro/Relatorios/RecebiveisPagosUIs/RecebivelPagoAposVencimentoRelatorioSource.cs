// The layout of the RecebivelPagoAposVencimentoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoAposVencimentoRelatorioSource : XtraReport
    {
        public RecebivelPagoAposVencimentoRelatorioSource(RecebivelPagoAposVencimentoRelatorioParameter parameter)
        {
        }
    }
}
