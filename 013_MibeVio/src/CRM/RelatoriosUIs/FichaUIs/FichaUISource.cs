// The layout of the FichaUISource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity;

namespace MibeVio.CRM.RelatoriosUIs.FichaUIs
{
    public class FichaUISource : XtraReport
    {
        public FichaUISource(FichaParameter parameter)
        {
        }
    }
}
