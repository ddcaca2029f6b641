// The layout of the RelDistribuicaoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelDistribuicaoSource : XtraReport
    {
        public RelDistribuicaoSource(Entity.Movimento mov)
        {
        }
    }
}
