// The layout of the ContaPagaFornecedorRelSource report, whose designer file is missing: a blank report that loads its data from RelContasPagarBLL.listContaRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContasPagasUIs
{
    public class ContaPagaFornecedorRelSource : XtraReport
    {
        public ContaPagaFornecedorRelSource(RelContaPagaFornecedorParameter parameter)
        {
            this.fillRelatorioFromList(RelContasPagarBLL.listContaRelatorio(parameter));
        }
    }
}
