// The layout of the LucratividadeRelatorioUISourcePorVendaDetalhado report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourcePorVendaDetalhado : XtraReport
    {
        public LucratividadeRelatorioUISourcePorVendaDetalhado(RelLucratividadePorVendaDetalhadoParameter parameter)
        {
        }
    }
}
