// The layout of the LucratividadeRelatorioUISourceRankingFaturamento report, whose designer file is missing: a blank report that loads its data from RelRankingLucratividadeBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourceRankingFaturamento : XtraReport
    {
        public LucratividadeRelatorioUISourceRankingFaturamento(RelRankingLucratividadeParameter parameter)
        {
            this.fillRelatorioFromList(RelRankingLucratividadeBLL.list(parameter));
        }
    }
}
