// The layout of the SaidaMovimentoRelatorioUISourcePorMovimento report, whose designer file is missing: a blank report that loads its data from RelMovimentosBLL.listMovimentosProdutosFinanceiro.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class SaidaMovimentoRelatorioUISourcePorMovimento : XtraReport
    {
        public SaidaMovimentoRelatorioUISourcePorMovimento(RelMovimentoPorMovimentoParameter parameter)
        {
            this.fillRelatorioFromList(RelMovimentosBLL.listMovimentosProdutosFinanceiro(parameter));
        }
    }
}
