// The layout of the RelVendasPorRecebimentoAgrupadoPorCaixaSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class RelVendasPorRecebimentoAgrupadoPorCaixaSource : XtraReport
    {
        public RelVendasPorRecebimentoAgrupadoPorCaixaSource(RelVendaPorRecebimentoAgrupadoParameter parameter)
        {
        }

        // The same layout over the notes (the NF-e report and the main window).
        public RelVendasPorRecebimentoAgrupadoPorCaixaSource(RelNfePorTipoRecebimentoParameter parameter)
        {
        }
    }
}
