// The layout of the ContaPagarPlanoContaRelSource report, whose designer file is missing: a blank report that loads its data from RelContasPagarBLL.listContaRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public class ContaPagarPlanoContaRelSource : XtraReport
    {
        public ContaPagarPlanoContaRelSource(RelContaPagarPorPlanoContaParameter parameter)
        {
            this.fillRelatorioFromList(RelContasPagarBLL.listContaRelatorio(parameter));
        }
    }
}
