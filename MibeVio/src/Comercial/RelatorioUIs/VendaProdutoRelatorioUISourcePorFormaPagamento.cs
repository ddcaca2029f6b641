// The layout of the VendaProdutoRelatorioUISourcePorFormaPagamento report, whose designer file is missing: a blank report that loads its data from RelVendasPorFormaPagamentoBLL.listRelVendaPorFormaPagamento.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorFormaPagamento : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorFormaPagamento(RelVendasPorFormaPagamentoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorFormaPagamentoBLL.listRelVendaPorFormaPagamento(parameter));
        }
    }
}
