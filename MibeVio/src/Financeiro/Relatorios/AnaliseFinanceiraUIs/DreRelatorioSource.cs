// The layout of the DreRelatorioSource report, whose designer file is missing: a blank report that loads its data from DreRelatoriotBLL.createDreRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class DreRelatorioSource : XtraReport
    {
        public DreRelatorioSource(DreRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.FinanceiroRelatorioBLL.AnaliseFinanceiraRelatorioBLL.DreRelatoriotBLL.createDreRelatorio(parameter));
        }
    }
}
