// The layout of the ContaPagaPlanoContasRelSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.ContasPagasUIs
{
    public class ContaPagaPlanoContasRelSource : XtraReport
    {
        public ContaPagaPlanoContasRelSource(RelContaPagaPlanoContaParameter parameter)
        {
        }
    }
}
