// The layout of the VendaProdutoRelatorioUISourcePorPorPeriodo report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPeriodoParameter;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorPorPeriodo : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorPorPeriodo(VendaPorPeriodoRelatorioParameter parameter)
        {
        }
    }
}
