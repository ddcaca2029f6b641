// The layout of the ComissaoRelatorioUISourceComissao report, whose designer file is missing: a blank report that loads its data from RelComissoesPorProdutoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceComissao : XtraReport
    {
        public ComissaoRelatorioUISourceComissao(RelComissaoPorProdutoParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesPorProdutoBLL.list(parameter));
        }
    }
}
