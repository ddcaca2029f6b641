// The layout of the SaidaMovimetoRelatorioUISourcePorProdutoResumido report, whose designer file is missing: a blank report that loads its data from RelMovimentosPorProdutoResumidoBLL.listMovimentoPorProdutoResumido.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class SaidaMovimetoRelatorioUISourcePorProdutoResumido : XtraReport
    {
        public SaidaMovimetoRelatorioUISourcePorProdutoResumido(RelMovimentoPorProdutoResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelMovimentosPorProdutoResumidoBLL.listMovimentoPorProdutoResumido(parameter));
        }
    }
}
