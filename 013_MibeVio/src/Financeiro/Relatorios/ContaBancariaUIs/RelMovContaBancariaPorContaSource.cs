// The layout of the RelMovContaBancariaPorContaSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.ContaBancariaUIs
{
    public class RelMovContaBancariaPorContaSource : XtraReport
    {
        public RelMovContaBancariaPorContaSource(RelMovContaBancariaParameter parameter)
        {
        }
    }
}
