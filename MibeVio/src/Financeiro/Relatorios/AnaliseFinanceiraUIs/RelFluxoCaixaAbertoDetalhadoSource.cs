// The layout of the RelFluxoCaixaAbertoDetalhadoSource report, whose designer file is missing: a blank report that loads its data from RelAnaliseFinanceiraBLL.listFluxoCaixaAbertoDetalhado.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaAbertoDetalhadoSource : XtraReport
    {
        public RelFluxoCaixaAbertoDetalhadoSource(RelAnaliseFinanceiraCaixaAbertoDetalhadoParameter parameter)
        {
            this.fillRelatorioFromList(RelAnaliseFinanceiraBLL.listFluxoCaixaAbertoDetalhado(parameter));
        }
    }
}
