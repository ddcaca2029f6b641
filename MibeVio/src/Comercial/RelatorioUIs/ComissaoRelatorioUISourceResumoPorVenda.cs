// The layout of the ComissaoRelatorioUISourceResumoPorVenda report, whose designer file is missing: a blank report that loads its data from RelComissoesPorVendaBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceResumoPorVenda : XtraReport
    {
        public ComissaoRelatorioUISourceResumoPorVenda(RelComissaoPorVendaParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesPorVendaBLL.list(parameter));
        }
    }
}
