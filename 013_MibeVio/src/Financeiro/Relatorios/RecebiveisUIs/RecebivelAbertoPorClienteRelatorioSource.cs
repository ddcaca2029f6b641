// The layout of the RecebivelAbertoPorClienteRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    public class RecebivelAbertoPorClienteRelatorioSource : XtraReport
    {
        public RecebivelAbertoPorClienteRelatorioSource(RecebivelAbertoPorClienteRelatorioParameter parameter)
        {
        }
    }
}
