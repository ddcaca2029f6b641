// The layout of the RelEstoqueNcmInvalidoSource report, whose designer file is missing: a blank report that loads its data from ProdutoBLL.listByNcmInvalido.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelEstoqueNcmInvalidoSource : XtraReport
    {
        public RelEstoqueNcmInvalidoSource(RelEstoqueNcmInvalidoParameter parameter)
        {
            this.fillRelatorioFromList(ProdutoBLL.listByNcmInvalido(parameter));
        }
    }
}
