// The layout of the RecebivelAbertoPorVendedorRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    public class RecebivelAbertoPorVendedorRelatorioSource : XtraReport
    {
        public RecebivelAbertoPorVendedorRelatorioSource(RecebivelAbertoPorVendedorRelatorioParameter parameter)
        {
        }
    }
}
