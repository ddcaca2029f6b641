// The layout of the VendaProdutoRelatorioUISourcePorDiaSemanaDetalhado report, whose designer file is missing: a blank report that loads its data from VendaPorDiaSemanaRelatorioBLL.listDetalhado.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorDiaSemanaDetalhado : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorDiaSemanaDetalhado(RelVendaDiaSemanaDetalhadoParameter parameter)
        {
            this.fillRelatorioFromList(VendaPorDiaSemanaRelatorioBLL.listDetalhado(parameter));
        }
    }
}
