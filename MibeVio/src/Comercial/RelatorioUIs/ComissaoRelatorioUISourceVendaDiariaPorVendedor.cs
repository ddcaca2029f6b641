// The layout of the ComissaoRelatorioUISourceVendaDiariaPorVendedor report, whose designer file is missing: a blank report that loads its data from RelComissoesVendaDiariaPorVendedorBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;
using Entity;

namespace MibeVio.Comercial.RelatorioUIs.ComissaoUIs
{
    public class ComissaoRelatorioUISourceVendaDiariaPorVendedor : XtraReport
    {
        public ComissaoRelatorioUISourceVendaDiariaPorVendedor(RelComissaoVendaDiariaPorVendedorParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.ComercialRelatorioBLL.ComissaoRelatorioBLL.RelComissoesVendaDiariaPorVendedorBLL.list(parameter));
        }
    }
}
