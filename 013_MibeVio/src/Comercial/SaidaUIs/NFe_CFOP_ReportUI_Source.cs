// The layout of the NFe_CFOP_ReportUI_Source report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.SaidaUIs
{
    public class NFe_CFOP_ReportUI_Source : XtraReport
    {
        public NFe_CFOP_ReportUI_Source(RelNfePorCfopParameter parameter)
        {
        }
    }
}
