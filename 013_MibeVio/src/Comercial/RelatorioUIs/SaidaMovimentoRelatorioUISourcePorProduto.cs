// The layout of the SaidaMovimentoRelatorioUISourcePorProduto report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class SaidaMovimentoRelatorioUISourcePorProduto : XtraReport
    {
        public SaidaMovimentoRelatorioUISourcePorProduto(RelMovimentoPorProdutoParameter parameter)
        {
        }
    }
}
