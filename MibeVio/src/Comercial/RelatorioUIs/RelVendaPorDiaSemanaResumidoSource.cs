// The layout of the RelVendaPorDiaSemanaResumidoSource report, whose designer file is missing: a blank report that loads its data from VendaPorDiaSemanaRelatorioBLL.listResumido.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class RelVendaPorDiaSemanaResumidoSource : XtraReport
    {
        public RelVendaPorDiaSemanaResumidoSource(VendaPorDiaSemanaRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(VendaPorDiaSemanaRelatorioBLL.listResumido(parameter));
        }
    }
}
