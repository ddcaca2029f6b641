// The layout of the ProdutoRelatorioUICatalogoProdutoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;

namespace MibeVio.Estoque.Relatorios.ProdutoUIs
{
    public class ProdutoRelatorioUICatalogoProdutoSource : XtraReport
    {
        public ProdutoRelatorioUICatalogoProdutoSource(CatalogoProdutoRelatorioParameter parameter)
        {
        }
    }
}
