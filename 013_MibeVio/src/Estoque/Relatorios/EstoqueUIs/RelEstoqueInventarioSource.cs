// The layout of the RelEstoqueInventarioSource report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelEstoqueInventarioSource : XtraReport
    {
        public RelEstoqueInventarioSource(RelEstoqueInventarioParameter parameter)
        {
        }
    }
}
