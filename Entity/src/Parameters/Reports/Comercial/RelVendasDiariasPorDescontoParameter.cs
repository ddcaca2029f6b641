/*
 * Adds no members; the constructor forwards branch and date range unchanged to
 * RelVendasPorDescontoParameter and keeps its defaults.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasDiariasPorDescontoParameter : RelVendasPorDescontoParameter
    {
        public RelVendasDiariasPorDescontoParameter(Entity.Filial filial, Util.Collections.DateRange dateRange)
            : base(filial, dateRange)
        {
        }
    }
}
