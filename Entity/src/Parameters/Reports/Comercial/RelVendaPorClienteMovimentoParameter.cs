/*
 * Passes branch and date range to RelVendaParameter and declares no filters.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaPorClienteMovimentoParameter : RelVendaParameter
    {
        public RelVendaPorClienteMovimentoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
