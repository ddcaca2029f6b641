// The layout of the RelDesempenhoDeComprasSource report, whose designer file is missing: a blank report that loads its data from RelDesempenhoDeComprasBLL.list.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EntradasUIs
{
    public class RelDesempenhoDeComprasSource : XtraReport
    {
        public RelDesempenhoDeComprasSource(Entity.Parameters.Reports.Estoque.RelDesempenhoDeComprasParameter parameter)
        {
            this.fillRelatorioFromList(RelDesempenhoDeComprasBLL.list(parameter));
        }
    }
}
