// The layout of the RelFluxoCaixaEfetivadoResumidoSource report, whose designer file is missing: a blank report that loads its data from RelAnaliseFinanceiraBLL.listFluxoCaixaEfetivadoResumido.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelFluxoCaixaEfetivadoResumidoSource : XtraReport
    {
        public RelFluxoCaixaEfetivadoResumidoSource(RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelAnaliseFinanceiraBLL.listFluxoCaixaEfetivadoResumido(parameter));
        }
    }
}
