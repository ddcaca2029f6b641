// The layout of the LucratividadeRelatorioUISourceAgrupada report, whose designer file is missing: a blank report that loads its data from RelLucratividadeBLL.listLucratividadeAgrupada.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourceAgrupada : XtraReport
    {
        public LucratividadeRelatorioUISourceAgrupada(RelLucratividadeAgrupadaParameter parameter)
        {
            this.fillRelatorioFromList(RelLucratividadeBLL.listLucratividadeAgrupada(parameter));
        }
    }
}
