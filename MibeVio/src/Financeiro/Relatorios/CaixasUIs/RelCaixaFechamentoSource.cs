// The layout of the RelCaixaFechamentoSource report, whose designer file is missing: a blank report that loads its data from Financeiro_CaixaBLL.listMovimentacao.
using BLL;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    public class RelCaixaFechamentoSource : XtraReport
    {
        public RelCaixaFechamentoSource(RelCaixaFechamentoParameter parameter)
        {
            this.fillRelatorioFromList(Financeiro_CaixaBLL.listMovimentacao(parameter));
        }
    }
}
