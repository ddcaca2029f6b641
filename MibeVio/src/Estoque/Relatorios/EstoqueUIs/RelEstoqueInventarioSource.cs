// The layout of the RelEstoqueInventarioSource report, whose designer file is missing: a blank report that loads its data from RelRegistroInventarioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelEstoqueInventarioSource : XtraReport
    {
        public RelEstoqueInventarioSource(RelEstoqueInventarioParameter parameter)
        {
            this.fillRelatorioFromList(RelRegistroInventarioBLL.list(parameter));
        }
    }
}
