// The layout of the RelEntradaResumidoSource report, whose designer file is missing: a blank report that loads its data from RelEntradasBLL.listResumido.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public class RelEntradaResumidoSource : XtraReport
    {
        public RelEntradaResumidoSource(Entity.Parameters.Reports.Estoque.RelEntradaResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelEntradasBLL.listResumido(parameter));
        }
    }
}
