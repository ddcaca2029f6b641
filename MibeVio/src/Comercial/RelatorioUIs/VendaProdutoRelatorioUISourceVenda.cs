// The layout of the VendaProdutoRelatorioUISourceVenda report, whose designer file is missing: a blank report that loads its data from RelVendasBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceVenda : XtraReport
    {
        public VendaProdutoRelatorioUISourceVenda(RelVendaProdutoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasBLL.list(parameter));
        }
    }
}
