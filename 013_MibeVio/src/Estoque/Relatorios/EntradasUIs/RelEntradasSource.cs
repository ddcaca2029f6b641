// The layout of the RelEntradasSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public class RelEntradasSource : XtraReport
    {
        public RelEntradasSource(Entity.Parameters.Reports.Estoque.RelEntradaParameter parameter)
        {
        }
    }
}
