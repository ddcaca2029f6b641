// The layout of the SaidaMovimentoRelatorioUISourcePorProduto report, whose designer file is missing: a blank report that loads its data from RelMovimentosPorProdutoBLL.listMovimentos.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class SaidaMovimentoRelatorioUISourcePorProduto : XtraReport
    {
        public SaidaMovimentoRelatorioUISourcePorProduto(RelMovimentoPorProdutoParameter parameter)
        {
            this.fillRelatorioFromList(RelMovimentosPorProdutoBLL.listMovimentos(parameter));
        }
    }
}
