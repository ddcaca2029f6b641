// The layout of the ComissaoRelatorioUISourceVendaDiariaPorVendedor report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;

namespace MibeVio.Comercial.RelatorioUIs.ComissaoUIs
{
    public class ComissaoRelatorioUISourceVendaDiariaPorVendedor : XtraReport
    {
        public ComissaoRelatorioUISourceVendaDiariaPorVendedor(RelComissaoVendaDiariaPorVendedorParameter parameter)
        {
        }
    }
}
