// The layout of the RelVendaPorDiaSemanaResumidoSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class RelVendaPorDiaSemanaResumidoSource : XtraReport
    {
        public RelVendaPorDiaSemanaResumidoSource(VendaPorDiaSemanaRelatorioParameter parameter)
        {
        }
    }
}
