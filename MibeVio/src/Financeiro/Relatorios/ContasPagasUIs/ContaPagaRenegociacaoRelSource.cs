// The layout of the ContaPagaRenegociacaoRelSource report, whose designer file is missing: a blank report that loads its data from RelContasPagarBLL.listContaRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContasPagasUIs
{
    public class ContaPagaRenegociacaoRelSource : XtraReport
    {
        public ContaPagaRenegociacaoRelSource(RelContaPagaRenegociacaoParameter parameter)
        {
            this.fillRelatorioFromList(RelContasPagarBLL.listContaRelatorio(parameter));
        }
    }
}
