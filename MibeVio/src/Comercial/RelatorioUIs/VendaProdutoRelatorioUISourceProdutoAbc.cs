// The layout of the VendaProdutoRelatorioUISourceProdutoAbc report, whose designer file is missing: a blank report that loads its data from RelVendasPorProdutoABCBLL.listVendaPorProdutoABC.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceProdutoAbc : XtraReport
    {
        public VendaProdutoRelatorioUISourceProdutoAbc(RelVendaPorProdutoAbcParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorProdutoABCBLL.listVendaPorProdutoABC(parameter));
        }
    }
}
