// The layout of the GraficoSaidaRelatorioUISourceVendaPorHora report, whose designer file is missing: a blank report that loads its data from VendaPorHoraRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class GraficoSaidaRelatorioUISourceVendaPorHora : XtraReport
    {
        public GraficoSaidaRelatorioUISourceVendaPorHora(VendaPorHoraRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(VendaPorHoraRelatorioBLL.list(parameter));
        }
    }
}
