// The layout of the RelMovContaBancariaPorDataSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.ContaBancariaUIs
{
    public class RelMovContaBancariaPorDataSource : XtraReport
    {
        public RelMovContaBancariaPorDataSource(RelMovContaBancariaParameter parameter)
        {
        }
    }
}
