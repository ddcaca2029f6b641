// The layout of the VendaProdutoRelatorioUISourcePorPorPeriodo report, whose designer file is missing: a blank report that loads its data from VendaPorPeriodoRelatorioBLL.fillList.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPeriodoParameter;
using Entity;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorPorPeriodo : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorPorPeriodo(VendaPorPeriodoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.ComercialRelatorioBLL.VendaPorPeriodoRelatorioBLL.VendaPorPeriodoRelatorioBLL.fillList(parameter));
        }
    }
}
