// The layout of the OrdemServicoRelatorioUISourceDetalhado report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs
{
    public class OrdemServicoRelatorioUISourceDetalhado : XtraReport
    {
        public OrdemServicoRelatorioUISourceDetalhado(RelOsDetalhadaParameter parameter)
        {
        }
    }
}
