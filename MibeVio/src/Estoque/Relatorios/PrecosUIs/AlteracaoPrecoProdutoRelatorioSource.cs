// The layout of the AlteracaoPrecoProdutoRelatorioSource report, whose designer file is missing: a blank report that loads its data from AlteracaoPrecoProdutoRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public class AlteracaoPrecoProdutoRelatorioSource : XtraReport
    {
        public AlteracaoPrecoProdutoRelatorioSource(Entity.Parameters.Reports.Estoque.AlteracaoPrecoProdutoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(AlteracaoPrecoProdutoRelatorioBLL.list(parameter));
        }
    }
}
