// The layout of the RelFluxoCaixaAbertoResumidoSource report, whose designer file is missing: a blank report that loads its data from RelAnaliseFinanceiraBLL.listFluxoCaixaAbertoResumido.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaAbertoResumidoSource : XtraReport
    {
        public RelFluxoCaixaAbertoResumidoSource(RelAnaliseFinanceiraFluxoCaixaAbertoResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelAnaliseFinanceiraBLL.listFluxoCaixaAbertoResumido(parameter));
        }
    }
}
