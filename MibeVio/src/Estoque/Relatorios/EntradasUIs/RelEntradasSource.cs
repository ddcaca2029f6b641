// The layout of the RelEntradasSource report, whose designer file is missing: a blank report that loads its data from RelEntradasBLL.list.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public class RelEntradasSource : XtraReport
    {
        public RelEntradasSource(Entity.Parameters.Reports.Estoque.RelEntradaParameter parameter)
        {
            this.fillRelatorioFromList(RelEntradasBLL.list(parameter));
        }
    }
}
