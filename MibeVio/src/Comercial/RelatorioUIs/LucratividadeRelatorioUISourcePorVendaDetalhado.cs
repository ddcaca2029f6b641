// The layout of the LucratividadeRelatorioUISourcePorVendaDetalhado report, whose designer file is missing: a blank report that loads its data from RelLucratividadePorVendaBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourcePorVendaDetalhado : XtraReport
    {
        public LucratividadeRelatorioUISourcePorVendaDetalhado(RelLucratividadePorVendaDetalhadoParameter parameter)
        {
            this.fillRelatorioFromList(RelLucratividadePorVendaBLL.list(parameter));
        }
    }
}
