// The layout of the FichaUISource report, whose designer file is missing: a blank report that loads its data from Cli_ForBLL.listWithGuidRange.
using DevExpress.XtraReports.UI;
using Entity;
using BLL;

namespace MibeVio.CRM.RelatoriosUIs.FichaUIs
{
    public class FichaUISource : XtraReport
    {
        public FichaUISource(FichaParameter parameter)
        {
            this.fillRelatorioFromList(Cli_ForBLL.listWithGuidRange(parameter));
        }
    }
}
