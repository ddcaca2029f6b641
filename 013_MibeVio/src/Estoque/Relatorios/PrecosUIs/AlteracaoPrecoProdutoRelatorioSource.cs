// The layout of the AlteracaoPrecoProdutoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public class AlteracaoPrecoProdutoRelatorioSource : XtraReport
    {
        public AlteracaoPrecoProdutoRelatorioSource(Entity.Parameters.Reports.Estoque.AlteracaoPrecoProdutoRelatorioParameter parameter)
        {
        }
    }
}
