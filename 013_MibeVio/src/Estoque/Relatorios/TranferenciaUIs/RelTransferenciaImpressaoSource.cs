// The layout of the RelTransferenciaImpressaoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelTransferenciaImpressaoSource : XtraReport
    {
        public RelTransferenciaImpressaoSource(bool exibirPreco)
        {
        }
    }
}
