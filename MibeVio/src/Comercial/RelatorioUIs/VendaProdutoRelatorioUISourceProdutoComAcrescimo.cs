// The layout of the VendaProdutoRelatorioUISourceProdutoComAcrescimo report, whose designer file is missing: a blank report that loads its data from RelVendasComAcrescimoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceProdutoComAcrescimo : XtraReport
    {
        public VendaProdutoRelatorioUISourceProdutoComAcrescimo(RelVendasPorProdutoComAcrescimoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasComAcrescimoBLL.list(parameter));
        }
    }
}
