// The layout of the VendaClienteRelatorioUISourcePorNf report, whose designer file is missing: a blank report that loads its data from RelNfPorClientesBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs.RelatoriosUIs
{
    public class VendaClienteRelatorioUISourcePorNf : XtraReport
    {
        public VendaClienteRelatorioUISourcePorNf(RelClientesPorNFParameter parameter)
        {
            this.fillRelatorioFromList(RelNfPorClientesBLL.list(parameter));
        }
    }
}
