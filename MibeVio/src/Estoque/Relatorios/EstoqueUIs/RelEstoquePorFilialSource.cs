// The layout of the RelEstoquePorFilialSource report, whose designer file is missing: a blank report that loads its data from RelRegistroInventarioBLL.listInventarioByFilial.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelEstoquePorFilialSource : XtraReport
    {
        public RelEstoquePorFilialSource(RelEstoqueInventarioPorFilialParameter parameter)
        {
            this.fillRelatorioFromList(RelRegistroInventarioBLL.listInventarioByFilial(parameter));
        }
    }
}
