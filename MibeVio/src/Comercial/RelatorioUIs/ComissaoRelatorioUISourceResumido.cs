// The layout of the ComissaoRelatorioUISourceResumido report, whose designer file is missing: a blank report that loads its data from RelComissoesResumidoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceResumido : XtraReport
    {
        public ComissaoRelatorioUISourceResumido(RelComissaoResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesResumidoBLL.list(parameter));
        }
    }
}
