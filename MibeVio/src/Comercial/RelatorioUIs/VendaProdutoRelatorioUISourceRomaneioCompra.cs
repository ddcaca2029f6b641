// The layout of the VendaProdutoRelatorioUISourceRomaneioCompra report, whose designer file is missing: a blank report that loads its data from RelVendasRomaneioCompraBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceRomaneioCompra : XtraReport
    {
        public VendaProdutoRelatorioUISourceRomaneioCompra(RelVendasRomaneioParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasRomaneioCompraBLL.list(parameter));
        }
    }
}
