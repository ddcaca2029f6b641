// The layout of the RecebivelAbertoPorVencimentoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    public class RecebivelAbertoPorVencimentoRelatorioSource : XtraReport
    {
        public RecebivelAbertoPorVencimentoRelatorioSource(RecebivelAbertoPorVencimentoRelatorioParameter parameter)
        {
        }
    }
}
