// The layout of the RelCreditoSaldoAtualSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.CreditoUIs
{
    public class RelCreditoSaldoAtualSource : XtraReport
    {
        public RelCreditoSaldoAtualSource(RelCreditoSaldoAtualParameter parameter)
        {
        }
    }
}
