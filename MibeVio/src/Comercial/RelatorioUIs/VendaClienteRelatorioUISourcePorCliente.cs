// The layout of the VendaClienteRelatorioUISourcePorCliente report, whose designer file is missing: a blank report that loads its data from VendaPorClienteRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaClienteRelatorioUISourcePorCliente : XtraReport
    {
        public VendaClienteRelatorioUISourcePorCliente(VendaPorClienteRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.ComercialRelatorioBLL.VendaPorClienteRelatorioBLL.VendaPorClienteRelatorioBLL.list(parameter));
        }
    }
}
