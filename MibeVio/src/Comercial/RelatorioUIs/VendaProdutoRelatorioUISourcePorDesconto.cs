// The layout of the VendaProdutoRelatorioUISourcePorDesconto report, whose designer file is missing: a blank report that loads its data from RelVendasPorDescontoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorDesconto : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorDesconto(RelVendasPorProdutoComDescontoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorDescontoBLL.list(parameter));
        }
    }
}
