// The layout of the LucratividadeRelatorioUISourceAgrupada report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourceAgrupada : XtraReport
    {
        public LucratividadeRelatorioUISourceAgrupada(RelLucratividadeAgrupadaParameter parameter)
        {
        }
    }
}
