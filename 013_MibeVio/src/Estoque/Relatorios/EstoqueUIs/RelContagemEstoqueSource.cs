// The layout of the RelContagemEstoqueSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelContagemEstoqueSource : XtraReport
    {
        public RelContagemEstoqueSource(Entity.Movimento mov, Entity.TabelaPreco tabelaPreco)
        {
        }
    }
}
