// The layout of the VendaProdutoRelatorioUISourcePorDesconto report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorDesconto : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorDesconto(RelVendasPorProdutoComDescontoParameter parameter)
        {
        }
    }
}
