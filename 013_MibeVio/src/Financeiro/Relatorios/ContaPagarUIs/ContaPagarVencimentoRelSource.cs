// The layout of the ContaPagarVencimentoRelSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public class ContaPagarVencimentoRelSource : XtraReport
    {
        public ContaPagarVencimentoRelSource(RelContaPagarPorVencimentoParameter parameter)
        {
        }
    }
}
