// The layout of the RecebivelPagoPorClienteResumidoRelatorioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoPorClienteResumidoRelatorioSource : XtraReport
    {
        public RecebivelPagoPorClienteResumidoRelatorioSource(RecebivelPagoClienteRelatorioResumido parameter)
        {
        }
    }
}
