// The layout of the RelTransferenciaFilialResumidoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Estoque;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelTransferenciaFilialResumidoSource : XtraReport
    {
        public RelTransferenciaFilialResumidoSource(RelTransferenciaFilialResumidoParameter parameter)
        {
        }
    }
}
