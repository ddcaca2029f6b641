// The layout of the NFSeReportSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.SaidaUIs
{
    public class NFSeReportSource : XtraReport
    {
        public NFSeReportSource(RelNfseParameter parameter)
        {
        }
    }
}
