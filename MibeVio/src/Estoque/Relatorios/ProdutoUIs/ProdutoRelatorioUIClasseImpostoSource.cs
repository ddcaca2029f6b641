// The layout of the ProdutoRelatorioUIClasseImpostoSource report, whose designer file is missing: a blank report that loads its data from RelEstoqueProdutoPorClasseImpostoBLL.getProdutoJoinWithClasseImpostoOperacaoAndUf.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.ProdutoUIs
{
    public class ProdutoRelatorioUIClasseImpostoSource : XtraReport
    {
        public ProdutoRelatorioUIClasseImpostoSource(ProdutoClasseImpostoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(RelEstoqueProdutoPorClasseImpostoBLL.getProdutoJoinWithClasseImpostoOperacaoAndUf(parameter));
        }
    }
}
