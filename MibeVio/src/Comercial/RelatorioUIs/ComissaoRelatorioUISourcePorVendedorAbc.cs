// The layout of the ComissaoRelatorioUISourcePorVendedorAbc report, whose designer file is missing: a blank report that loads its data from RelVendasPorVendedorAbcBLL.listVendaPorVendedorABC.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourcePorVendedorAbc : XtraReport
    {
        public ComissaoRelatorioUISourcePorVendedorAbc(RelVendaPorVendedorAbcParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorVendedorAbcBLL.listVendaPorVendedorABC(parameter));
        }
    }
}
