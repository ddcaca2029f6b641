// The layout of the PrecoProdutoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public class PrecoProdutoRelatorioSource : XtraReport
    {
        public PrecoProdutoRelatorioSource(Entity.Parameters.Reports.Estoque.PrecoProdutoRelatorioParameter parameter)
        {
        }
    }
}
