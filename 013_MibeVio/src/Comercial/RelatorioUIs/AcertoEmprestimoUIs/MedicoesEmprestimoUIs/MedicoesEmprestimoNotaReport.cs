// The layout of the MedicoesEmprestimoNotaReport report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs.MedicoesEmprestimoUIs
{
    public class MedicoesEmprestimoNotaReport : XtraReport
    {
        public MedicoesEmprestimoNotaReport(EmprestimoParameterMedicaoNota parameter)
        {
        }
    }
}
