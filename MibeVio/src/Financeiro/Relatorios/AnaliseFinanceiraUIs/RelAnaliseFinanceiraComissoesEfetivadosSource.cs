// The layout of the RelAnaliseFinanceiraComissoesEfetivadosSource report, whose designer file is missing: a blank report that loads its data from RelAnaliseFinanceiraBLL.listComissoesEfetivados.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelAnaliseFinanceiraComissoesEfetivadosSource : XtraReport
    {
        public RelAnaliseFinanceiraComissoesEfetivadosSource(RelAnaliseFinanceiraComissoesEfetivadosParameter parameter)
        {
            this.fillRelatorioFromList(RelAnaliseFinanceiraBLL.listComissoesEfetivados(parameter));
        }
    }
}
