// The layout of the NFSeReportSource report, whose designer file is missing: a blank report that loads its data from RelNfseBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.SaidaUIs
{
    public class NFSeReportSource : XtraReport
    {
        public NFSeReportSource(RelNfseParameter parameter)
        {
            this.fillRelatorioFromList(RelNfseBLL.list(parameter));
        }
    }
}
