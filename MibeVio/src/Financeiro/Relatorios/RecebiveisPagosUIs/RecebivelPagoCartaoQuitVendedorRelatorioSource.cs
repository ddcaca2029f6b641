// The layout of the RecebivelPagoCartaoQuitVendedorRelatorioSource report, whose designer file is missing: a blank report that loads its data from RecebivelPagoRelatorioBLL.listRecebivelPagoRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoCartaoQuitVendedorRelatorioSource : XtraReport
    {
        public RecebivelPagoCartaoQuitVendedorRelatorioSource(RecebivelPagoCartaoQuitVendedorRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(RecebivelPagoRelatorioBLL.listRecebivelPagoRelatorio(parameter));
        }
    }
}
