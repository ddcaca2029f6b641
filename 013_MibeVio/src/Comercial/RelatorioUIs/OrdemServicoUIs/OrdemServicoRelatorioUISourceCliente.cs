// The layout of the OrdemServicoRelatorioUISourceCliente report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs
{
    public class OrdemServicoRelatorioUISourceCliente : XtraReport
    {
        public OrdemServicoRelatorioUISourceCliente(RelOsPorClienteParameter parameter)
        {
        }
    }
}
