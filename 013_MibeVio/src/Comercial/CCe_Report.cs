// The layout of the CCe_Report report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial
{
    public class CCe_Report : XtraReport
    {
        public CCe_Report(Entity.Movimento movimento, int sequenciaCartaCorrecao)
        {
        }
    }
}
