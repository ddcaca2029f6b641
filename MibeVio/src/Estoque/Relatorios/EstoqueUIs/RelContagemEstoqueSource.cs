// The layout of the RelContagemEstoqueSource report, whose designer file is missing: a blank report that loads its data from RelEntradasBLL.getContagem.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelContagemEstoqueSource : XtraReport
    {
        public RelContagemEstoqueSource(Entity.Movimento mov, Entity.TabelaPreco tabelaPreco)
        {
            this.fillRelatorioFromList(RelEntradasBLL.getContagem(mov, tabelaPreco));
        }
    }
}
