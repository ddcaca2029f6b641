// The layout of the Ticket_ReportUI_Source report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial.SaidaUIs
{
    public class Ticket_ReportUI_Source : XtraReport
    {
        public Ticket_ReportUI_Source(Entity.Movimento movimento)
        {
        }
    }
}
