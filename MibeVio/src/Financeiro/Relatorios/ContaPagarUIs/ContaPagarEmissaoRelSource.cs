// The layout of the ContaPagarEmissaoRelSource report, whose designer file is missing: a blank report that loads its data from RelContasPagarBLL.listContaRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public class ContaPagarEmissaoRelSource : XtraReport
    {
        public ContaPagarEmissaoRelSource(RelContaPagarPorEmissaoParameter parameter)
        {
            this.fillRelatorioFromList(RelContasPagarBLL.listContaRelatorio(parameter));
        }
    }
}
