// The layout of the RelDesempenhoDeComprasSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public class RelDesempenhoDeComprasSource : XtraReport
    {
        public RelDesempenhoDeComprasSource(Entity.Parameters.Reports.Estoque.RelDesempenhoDeComprasParameter parameter)
        {
        }
    }
}
