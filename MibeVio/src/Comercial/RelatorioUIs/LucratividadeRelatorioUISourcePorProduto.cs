// The layout of the LucratividadeRelatorioUISourcePorProduto report, whose designer file is missing: a blank report that loads its data from RelLucratividadePorProdutoBLL.listLucratividadePorProduto.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class LucratividadeRelatorioUISourcePorProduto : XtraReport
    {
        public LucratividadeRelatorioUISourcePorProduto(RelLucratividadePorProdutoParameter parameter)
        {
            this.fillRelatorioFromList(RelLucratividadePorProdutoBLL.listLucratividadePorProduto(parameter));
        }
    }
}
