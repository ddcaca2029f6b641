// The layout of the RelAnaliseFinanceiraComissoesEfetivadosSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs
{
    public class RelAnaliseFinanceiraComissoesEfetivadosSource : XtraReport
    {
        public RelAnaliseFinanceiraComissoesEfetivadosSource(RelAnaliseFinanceiraComissoesEfetivadosParameter parameter)
        {
        }
    }
}
