// The layout of the VendaProdutoRelatorioUISourcePorProdutoSemanal report, whose designer file is missing: a blank report that loads its data from RelVendasPorProdutoSemanalBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorProdutoSemanal : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorProdutoSemanal(RelVendasPorProdutoSemanalParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorProdutoSemanalBLL.list(parameter));
        }
    }
}
