// The layout of the OrdemServicoRelatorioUISourceDetalhado report, whose designer file is missing: a blank report that loads its data from RelOsDetalhadaBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs
{
    public class OrdemServicoRelatorioUISourceDetalhado : XtraReport
    {
        public OrdemServicoRelatorioUISourceDetalhado(RelOsDetalhadaParameter parameter)
        {
            this.fillRelatorioFromList(RelOsDetalhadaBLL.list(parameter));
        }
    }
}
