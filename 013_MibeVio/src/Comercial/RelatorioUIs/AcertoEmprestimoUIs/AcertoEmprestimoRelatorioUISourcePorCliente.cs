// The layout of the AcertoEmprestimoRelatorioUISourcePorCliente report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public class AcertoEmprestimoRelatorioUISourcePorCliente : XtraReport
    {
        public AcertoEmprestimoRelatorioUISourcePorCliente(RelEmprestimoPorClienteParameter parameter)
        {
        }
    }
}
