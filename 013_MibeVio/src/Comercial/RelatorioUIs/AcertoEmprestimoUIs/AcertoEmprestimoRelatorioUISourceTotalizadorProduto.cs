// The layout of the AcertoEmprestimoRelatorioUISourceTotalizadorProduto report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public class AcertoEmprestimoRelatorioUISourceTotalizadorProduto : XtraReport
    {
        public AcertoEmprestimoRelatorioUISourceTotalizadorProduto(RelEmprestimoTotalizadorProdutoParameter parameter)
        {
        }
    }
}
