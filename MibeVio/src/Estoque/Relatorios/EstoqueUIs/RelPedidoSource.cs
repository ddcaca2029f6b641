// The layout of the RelPedidoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelPedidoSource : XtraReport
    {
        public RelPedidoSource(Entity.Movimento mov)
        {
        }
    }
}
