// The layout of the PrecoProdutoRelatorioSource report, whose designer file is missing: a blank report that loads its data from PrecoProdutoRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public class PrecoProdutoRelatorioSource : XtraReport
    {
        public PrecoProdutoRelatorioSource(Entity.Parameters.Reports.Estoque.PrecoProdutoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(PrecoProdutoRelatorioBLL.list(parameter));
        }
    }
}
