// The layout of the ComissaoRelatorioUISourceClienteComissionado report, whose designer file is missing: a blank report that loads its data from RelComissoesBLL.listComissoesClienteComissionado.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceClienteComissionado : XtraReport
    {
        public ComissaoRelatorioUISourceClienteComissionado(RelComissaoClienteComissionadoParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesBLL.listComissoesClienteComissionado(parameter));
        }
    }
}
