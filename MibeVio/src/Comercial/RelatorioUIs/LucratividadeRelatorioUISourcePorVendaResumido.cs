// The layout of the LucratividadeRelatorioUISourcePorVendaResumido report, whose designer file is missing: a blank report that loads its data from RelLucratividadePorVendaBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourcePorVendaResumido : XtraReport
    {
        public LucratividadeRelatorioUISourcePorVendaResumido(RelLucratividadePorVendaResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelLucratividadePorVendaBLL.list(parameter));
        }
    }
}
