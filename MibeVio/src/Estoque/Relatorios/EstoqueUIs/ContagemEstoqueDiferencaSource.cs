// The layout of the ContagemEstoqueDiferencaSource report, whose designer file is missing: a blank report that loads its data from RelEntradasBLL.getContagemComDiferenca.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class ContagemEstoqueDiferencaSource : XtraReport
    {
        public ContagemEstoqueDiferencaSource(EstoqueContagemRelatorioParameters parameter)
        {
            this.fillRelatorioFromList(RelEntradasBLL.getContagemComDiferenca(parameter.mov, parameter.tabelaPreco, parameter.tipoDiferencaContagem));
        }
    }
}
