// The layout of the ContaPagarPlanoContaRelSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public class ContaPagarPlanoContaRelSource : XtraReport
    {
        public ContaPagarPlanoContaRelSource(RelContaPagarPorPlanoContaParameter parameter)
        {
        }
    }
}
