// The layout of the SaidaMovimetoRelatorioUISourcePorProdutoResumido report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class SaidaMovimetoRelatorioUISourcePorProdutoResumido : XtraReport
    {
        public SaidaMovimetoRelatorioUISourcePorProdutoResumido(RelMovimentoPorProdutoResumidoParameter parameter)
        {
        }
    }
}
