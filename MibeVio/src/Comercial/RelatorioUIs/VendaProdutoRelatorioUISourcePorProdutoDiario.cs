// The layout of the VendaProdutoRelatorioUISourcePorProdutoDiario report, whose designer file is missing: a blank report that loads its data from RelVendasPorProdutoDiarioBLL.list (and, over the notes, from RelNfeProdutoDiarioBLL.list).
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorProdutoDiario : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorProdutoDiario(RelVendasPorProdutoDiarioParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorProdutoDiarioBLL.list(parameter));
        }

        // The same layout over the notes (the NF-e report and the main window).
        public VendaProdutoRelatorioUISourcePorProdutoDiario(RelNfeProdutoDiarioParameter parameter)
        {
            this.fillRelatorioFromList(RelNfeProdutoDiarioBLL.list(parameter));
        }
    }
}
