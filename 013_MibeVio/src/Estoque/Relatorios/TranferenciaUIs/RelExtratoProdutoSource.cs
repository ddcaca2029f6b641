// The layout of the RelExtratoProdutoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Estoque;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelExtratoProdutoSource : XtraReport
    {
        public RelExtratoProdutoSource(RelTransferenciaExtratoProdutoParameter parameter)
        {
        }
    }
}
