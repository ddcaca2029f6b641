// The layout of the VendaProdutoRelatorioUISourceTopProdutos report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceTopProdutos : XtraReport
    {
        public VendaProdutoRelatorioUISourceTopProdutos(VendaTopProdutosRelatorioParameter parameter)
        {
        }
    }
}
