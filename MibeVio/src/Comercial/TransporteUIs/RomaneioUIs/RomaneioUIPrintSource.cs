// The layout of the RomaneioUIPrintSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial.TransporteUIs.RomaneioUIs
{
    public class RomaneioUIPrintSource : XtraReport
    {
        public RomaneioUIPrintSource()
        {
        }
    }
}
