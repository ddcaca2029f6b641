// The layout of the VendaClienteRelatorioUISourceAbc report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaClienteRelatorioUISourceAbc : XtraReport
    {
        public VendaClienteRelatorioUISourceAbc(RelVendaPorClienteAbcParameter parameter)
        {
        }
    }
}
