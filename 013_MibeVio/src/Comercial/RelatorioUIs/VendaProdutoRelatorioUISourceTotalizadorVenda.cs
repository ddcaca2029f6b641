// The layout of the VendaProdutoRelatorioUISourceTotalizadorVenda report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceTotalizadorVenda : XtraReport
    {
        public VendaProdutoRelatorioUISourceTotalizadorVenda(RelTotalizadorVendaParameter parameter)
        {
        }
    }
}
