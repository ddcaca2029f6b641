/*
 * Forwards branch and date range to RelVendaParameter and declares no filters.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasPorProdutoSemanalParameter : RelVendaParameter
    {
        public RelVendasPorProdutoSemanalParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
