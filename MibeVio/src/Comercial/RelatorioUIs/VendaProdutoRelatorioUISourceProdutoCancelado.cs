// The layout of the VendaProdutoRelatorioUISourceProdutoCancelado report, whose designer file is missing: a blank report that loads its data from RelVendasProdutosCanceladosBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceProdutoCancelado : XtraReport
    {
        public VendaProdutoRelatorioUISourceProdutoCancelado(RelVendasProdutosCanceladosParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasProdutosCanceladosBLL.list(parameter));
        }
    }
}
