// The layout of the VendaClienteRelatorioUISourcePorNf report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs.RelatoriosUIs
{
    public class VendaClienteRelatorioUISourcePorNf : XtraReport
    {
        public VendaClienteRelatorioUISourcePorNf(RelClientesPorNFParameter parameter)
        {
        }
    }
}
