// The layout of the ContaPagarFornecedorRelSource report, whose designer file is missing: a blank report that loads its data from RelContasPagarBLL.listContaRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public class ContaPagarFornecedorRelSource : XtraReport
    {
        public ContaPagarFornecedorRelSource(RelContaPagarPorFornecedorParameter parameter)
        {
            this.fillRelatorioFromList(RelContasPagarBLL.listContaRelatorio(parameter));
        }
    }
}
