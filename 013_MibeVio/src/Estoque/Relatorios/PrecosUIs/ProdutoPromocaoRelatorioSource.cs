// The layout of the ProdutoPromocaoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public class ProdutoPromocaoRelatorioSource : XtraReport
    {
        public ProdutoPromocaoRelatorioSource(Entity.Parameters.Reports.Estoque.ProdutoPromocaoRelatorioParameter parameter)
        {
        }
    }
}
