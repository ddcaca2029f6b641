// The layout of the ComissaoRelatorioUISourceResumoPorVendaLiquida report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceResumoPorVendaLiquida : XtraReport
    {
        public ComissaoRelatorioUISourceResumoPorVendaLiquida(ComissaoPorVendaLiquidaRelatorioParameter parameter)
        {
        }
    }
}
