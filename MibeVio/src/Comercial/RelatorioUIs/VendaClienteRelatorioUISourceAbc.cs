// The layout of the VendaClienteRelatorioUISourceAbc report, whose designer file is missing: a blank report that loads its data from RelVendaPorClienteAbcBLL.listVendaPorClienteABC.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaClienteRelatorioUISourceAbc : XtraReport
    {
        public VendaClienteRelatorioUISourceAbc(RelVendaPorClienteAbcParameter parameter)
        {
            this.fillRelatorioFromList(RelVendaPorClienteAbcBLL.listVendaPorClienteABC(parameter));
        }
    }
}
