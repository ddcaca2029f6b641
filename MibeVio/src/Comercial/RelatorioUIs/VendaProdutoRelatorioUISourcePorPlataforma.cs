// The layout of the VendaProdutoRelatorioUISourcePorPlataforma report, whose designer file is missing: a blank report that loads its data from VendaPorPlataformaRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorPlataforma : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorPlataforma(VendaProdutoPorPlataformaRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.ComercialRelatorioBLL.VendaPorPlataformaRelatorioBLL.VendaPorPlataformaRelatorioBLL.list(parameter));
        }
    }
}
