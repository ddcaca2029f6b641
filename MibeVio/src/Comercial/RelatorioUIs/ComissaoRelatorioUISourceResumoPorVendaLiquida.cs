// The layout of the ComissaoRelatorioUISourceResumoPorVendaLiquida report, whose designer file is missing: a blank report that loads its data from RelComissoesPorVendaBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceResumoPorVendaLiquida : XtraReport
    {
        public ComissaoRelatorioUISourceResumoPorVendaLiquida(ComissaoPorVendaLiquidaRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesPorVendaBLL.list(parameter));
        }
    }
}
