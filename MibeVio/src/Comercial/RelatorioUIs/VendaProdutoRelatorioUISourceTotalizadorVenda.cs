// The layout of the VendaProdutoRelatorioUISourceTotalizadorVenda report, whose designer file is missing: a blank report that loads its data from RelTotalizadorVendasBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceTotalizadorVenda : XtraReport
    {
        public VendaProdutoRelatorioUISourceTotalizadorVenda(RelTotalizadorVendaParameter parameter)
        {
            this.fillRelatorioFromList(RelTotalizadorVendasBLL.list(parameter));
        }
    }
}
