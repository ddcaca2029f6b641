// The layout of the VendaProdutoRelatorioUISourcePorRecebimento report, whose designer file is missing: a blank report that loads its data from RelVendasPorRecebimentoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorRecebimento : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorRecebimento(RelVendaPorRecebimentoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorRecebimentoBLL.list(parameter));
        }
    }
}
