// The layout of the VendaProdutoRelatorioUISourcePorProdutoDiario report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorProdutoDiario : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorProdutoDiario(RelVendasPorProdutoDiarioParameter parameter)
        {
        }

        // The same layout over the notes (the NF-e report and the main window).
        public VendaProdutoRelatorioUISourcePorProdutoDiario(RelNfeProdutoDiarioParameter parameter)
        {
        }
    }
}
