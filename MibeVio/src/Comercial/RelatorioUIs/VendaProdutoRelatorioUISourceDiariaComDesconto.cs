// The layout of the VendaProdutoRelatorioUISourceDiariaComDesconto report, whose designer file is missing: a blank report that loads its data from RelVendasDiariasComDescontoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourceDiariaComDesconto : XtraReport
    {
        public VendaProdutoRelatorioUISourceDiariaComDesconto(RelVendasDiariasPorDescontoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasDiariasComDescontoBLL.list(parameter));
        }
    }
}
