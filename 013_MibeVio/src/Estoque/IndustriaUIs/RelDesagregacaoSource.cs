// The layout of the RelDesagregacaoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.IndustriaUIs
{
    public class RelDesagregacaoSource : XtraReport
    {
        public RelDesagregacaoSource(Entity.Producao producao)
        {
        }
    }
}
