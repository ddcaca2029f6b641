// The layout of the CadastroClienteRelatorioUISourceDependente report, whose designer file is missing: a blank report that loads its data from CadastroClienteRelatorioBLL.listMalaDiretaDependentes.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using Entity;

namespace MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs
{
    public class CadastroClienteRelatorioUISourceDependente : XtraReport
    {
        public CadastroClienteRelatorioUISourceDependente(CadastroClienteDependenteRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.CrmRelatorioBLL.CadastroClienteRelatorioBLL.CadastroClienteRelatorioBLL.listMalaDiretaDependentes(parameter));
        }
    }
}
