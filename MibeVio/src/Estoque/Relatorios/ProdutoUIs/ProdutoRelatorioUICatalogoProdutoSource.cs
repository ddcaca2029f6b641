// The layout of the ProdutoRelatorioUICatalogoProdutoSource report, whose designer file is missing: a blank report that loads its data from CatalogoProdutoRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;
using Entity;

namespace MibeVio.Estoque.Relatorios.ProdutoUIs
{
    public class ProdutoRelatorioUICatalogoProdutoSource : XtraReport
    {
        public ProdutoRelatorioUICatalogoProdutoSource(CatalogoProdutoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.EstoqueRelatorioBLL.ProdutoRelatorioBLL.CatalogoProdutoRelatorioBLL.list(parameter));
        }
    }
}
