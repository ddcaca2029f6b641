// The layout of the LucratividadeRelatorioUISourcePorProduto report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourcePorProduto : XtraReport
    {
        public LucratividadeRelatorioUISourcePorProduto(RelLucratividadePorProdutoParameter parameter)
        {
        }
    }
}
