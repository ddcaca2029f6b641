// The layout of the VendaProdutoRelatorioUISourceTopProdutos report, whose designer file is missing: a blank report that loads its data from VendaTopProdutosRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceTopProdutos : XtraReport
    {
        public VendaProdutoRelatorioUISourceTopProdutos(VendaTopProdutosRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(VendaTopProdutosRelatorioBLL.list(parameter));
        }
    }
}
