// The layout of the RelOrdemProducaoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.IndustriaUIs
{
    public class RelOrdemProducaoSource : XtraReport
    {
        public RelOrdemProducaoSource(Entity.Producao producao)
        {
        }
    }
}
