// The layout of the ContaPagarPorCompetenciaRelSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public class ContaPagarPorCompetenciaRelSource : XtraReport
    {
        public ContaPagarPorCompetenciaRelSource(RelContaPagaDataCompetenciaParameter parameter)
        {
        }
    }
}
