// The layout of the RecebivelAbertoPorEmissaoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    public class RecebivelAbertoPorEmissaoRelatorioSource : XtraReport
    {
        public RecebivelAbertoPorEmissaoRelatorioSource(RecebivelAbertoPorEmissaoRelatorioParameter parameter)
        {
        }
    }
}
