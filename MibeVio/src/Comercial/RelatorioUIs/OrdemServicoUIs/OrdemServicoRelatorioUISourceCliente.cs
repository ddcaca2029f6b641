// The layout of the OrdemServicoRelatorioUISourceCliente report, whose designer file is missing: a blank report that loads its data from RelOsPorClienteBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs
{
    public class OrdemServicoRelatorioUISourceCliente : XtraReport
    {
        public OrdemServicoRelatorioUISourceCliente(RelOsPorClienteParameter parameter)
        {
            this.fillRelatorioFromList(RelOsPorClienteBLL.list(parameter));
        }
    }
}
