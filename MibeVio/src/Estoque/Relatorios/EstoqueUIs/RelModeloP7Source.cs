// The layout of the RelModeloP7Source report, whose designer file is missing: a blank report that loads its data from RelModeloP7BLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelModeloP7Source : XtraReport
    {
        public RelModeloP7Source(RelModeloP7Parameter parameter)
        {
            this.fillRelatorioFromList(RelModeloP7BLL.list(parameter));
        }
    }
}
