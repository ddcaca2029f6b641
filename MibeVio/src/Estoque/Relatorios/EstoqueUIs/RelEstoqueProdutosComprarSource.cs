// The layout of the RelEstoqueProdutosComprarSource report, whose designer file is missing: a blank report that loads its data from RelProdutosComprarBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelEstoqueProdutosComprarSource : XtraReport
    {
        public RelEstoqueProdutosComprarSource(RelEstoqueProdutoComprarParameter parameter)
        {
            this.fillRelatorioFromList(RelProdutosComprarBLL.list(parameter));
        }
    }
}
