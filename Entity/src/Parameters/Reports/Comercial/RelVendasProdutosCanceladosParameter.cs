/*
 * Forwards branch and date range to RelVendaParameter and declares no filters.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasProdutosCanceladosParameter : RelVendaParameter
    {
        public RelVendasProdutosCanceladosParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
