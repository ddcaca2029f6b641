// The layout of the ComissaoRelatorioUISourceResumoPorVendedor report, whose designer file is missing: a blank report that loads its data from RelComissoesResumoPorVendedorBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceResumoPorVendedor : XtraReport
    {
        public ComissaoRelatorioUISourceResumoPorVendedor(RelComissaoResumoPorVendedorParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesResumoPorVendedorBLL.list(parameter));
        }
    }
}
