// The layout of the MedicoesEmprestimoNotaReport report, whose designer file is missing: a blank report that loads its data from EmprestimoMedicaoNotaRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs.MedicoesEmprestimoUIs
{
    public class MedicoesEmprestimoNotaReport : XtraReport
    {
        public MedicoesEmprestimoNotaReport(EmprestimoParameterMedicaoNota parameter)
        {
            this.fillRelatorioFromList(EmprestimoMedicaoNotaRelatorioBLL.list(parameter));
        }
    }
}
