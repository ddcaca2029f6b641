// The layout of the CadastroClienteRelatorioUISourceDependente report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;

namespace MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs
{
    public class CadastroClienteRelatorioUISourceDependente : XtraReport
    {
        public CadastroClienteRelatorioUISourceDependente(CadastroClienteDependenteRelatorioParameter parameter)
        {
        }
    }
}
