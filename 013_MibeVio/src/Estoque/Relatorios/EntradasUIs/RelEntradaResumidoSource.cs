// The layout of the RelEntradaResumidoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public class RelEntradaResumidoSource : XtraReport
    {
        public RelEntradaResumidoSource(Entity.Parameters.Reports.Estoque.RelEntradaResumidoParameter parameter)
        {
        }
    }
}
