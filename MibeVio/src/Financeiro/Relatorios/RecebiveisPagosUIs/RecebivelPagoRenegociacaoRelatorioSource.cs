// The layout of the RecebivelPagoRenegociacaoRelatorioSource report, whose designer file is missing: a blank report that loads its data from RecebivelPagoRelatorioBLL.listRecebivelPagoRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoRenegociacaoRelatorioSource : XtraReport
    {
        public RecebivelPagoRenegociacaoRelatorioSource(RecebivelPagoRenegociacaoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(RecebivelPagoRelatorioBLL.listRecebivelPagoRelatorio(parameter));
        }
    }
}
