// The layout of the ContaPagaPorCompetenciaRelSource report, whose designer file is missing: a blank report that loads its data from RelContasPagarBLL.listContaRelatorio.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContasPagasUIs
{
    public class ContaPagaPorCompetenciaRelSource : XtraReport
    {
        public ContaPagaPorCompetenciaRelSource(RelContaPagaDataCompetenciaParameter parameter)
        {
            this.fillRelatorioFromList(RelContasPagarBLL.listContaRelatorio(parameter));
        }
    }
}
