// The layout of the VendaProdutoRelatorioUISourceTicketMedio report, whose designer file is missing: a blank report that loads its data from RelTicketMedioBLL.listTicketMedio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceTicketMedio : XtraReport
    {
        public VendaProdutoRelatorioUISourceTicketMedio(RelVendasTicketMedioParameter parameter)
        {
            this.fillRelatorioFromList(RelTicketMedioBLL.listTicketMedio(parameter));
        }
    }
}
