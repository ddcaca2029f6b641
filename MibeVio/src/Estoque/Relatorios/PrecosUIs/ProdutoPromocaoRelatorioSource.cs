// The layout of the ProdutoPromocaoRelatorioSource report, whose designer file is missing: a blank report that loads its data from ProdutoPromocaoRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    public class ProdutoPromocaoRelatorioSource : XtraReport
    {
        public ProdutoPromocaoRelatorioSource(Entity.Parameters.Reports.Estoque.ProdutoPromocaoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(ProdutoPromocaoRelatorioBLL.list(parameter));
        }
    }
}
