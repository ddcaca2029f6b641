// The layout of the VendaProdutoRelatorioUISourcePorSituacaoTributaria report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorSituacaoTributaria : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorSituacaoTributaria(VendaSituacaoTributariaRelatorioParameter parameter)
        {
        }
    }
}
