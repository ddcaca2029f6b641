// The layout of the VendaProdutoRelatorioUISourceTicketMedio report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceTicketMedio : XtraReport
    {
        public VendaProdutoRelatorioUISourceTicketMedio(RelVendasTicketMedioParameter parameter)
        {
        }
    }
}
