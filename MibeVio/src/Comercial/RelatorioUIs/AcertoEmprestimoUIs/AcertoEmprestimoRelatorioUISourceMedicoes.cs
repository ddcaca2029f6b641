// The layout of the AcertoEmprestimoRelatorioUISourceMedicoes report, whose designer file is missing: a blank report that loads its data from EmprestimoMedicaoRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public class AcertoEmprestimoRelatorioUISourceMedicoes : XtraReport
    {
        public AcertoEmprestimoRelatorioUISourceMedicoes(EmprestimoParameterMedicao parameter)
        {
            this.fillRelatorioFromList(EmprestimoMedicaoRelatorioBLL.list(parameter));
        }
    }
}
