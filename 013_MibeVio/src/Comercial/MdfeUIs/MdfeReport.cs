// The layout of the MdfeReport report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial.MdfeUIs
{
    public class MdfeReport : XtraReport
    {
        public MdfeReport(Entity.Movimento movimento)
        {
        }
    }
}
