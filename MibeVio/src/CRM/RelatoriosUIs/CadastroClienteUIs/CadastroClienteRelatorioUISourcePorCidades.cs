// The layout of the CadastroClienteRelatorioUISourcePorCidades report, whose designer file is missing: a blank report that loads its data from CadastroClienteRelatorioBLL.listMala_Direta.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using Entity;

namespace MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs
{
    public class CadastroClienteRelatorioUISourcePorCidades : XtraReport
    {
        public CadastroClienteRelatorioUISourcePorCidades(CadastroClientePorCidadeRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.CrmRelatorioBLL.CadastroClienteRelatorioBLL.CadastroClienteRelatorioBLL.listMala_Direta(parameter));
        }
    }
}
