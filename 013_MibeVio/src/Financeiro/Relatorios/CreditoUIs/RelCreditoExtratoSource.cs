// The layout of the RelCreditoExtratoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.CreditoUIs
{
    public class RelCreditoExtratoSource : XtraReport
    {
        public RelCreditoExtratoSource(RelCreditoExtratoParameter parameter)
        {
        }
    }
}
