// The layout of the RecebivelPagoVendedorQuitacaoRelatorioSource report, whose designer file is missing: a blank report that loads its data from RecebivelPagoRelatorioBLL.listRecebivelPagoRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs
{
    public class RecebivelPagoVendedorQuitacaoRelatorioSource : XtraReport
    {
        public RecebivelPagoVendedorQuitacaoRelatorioSource(RecebivelPagoVendedorQuitacaoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(RecebivelPagoRelatorioBLL.listRecebivelPagoRelatorio(parameter));
        }
    }
}
