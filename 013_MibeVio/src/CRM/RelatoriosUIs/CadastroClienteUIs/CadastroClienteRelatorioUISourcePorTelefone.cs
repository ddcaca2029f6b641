// The layout of the CadastroClienteRelatorioUISourcePorTelefone report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;

namespace MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs
{
    public class CadastroClienteRelatorioUISourcePorTelefone : XtraReport
    {
        public CadastroClienteRelatorioUISourcePorTelefone(CadastroClientePorTelefoneRelatorioParameter parameter)
        {
        }
    }
}
