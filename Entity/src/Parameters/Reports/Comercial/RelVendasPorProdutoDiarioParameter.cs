/*
 * Passes branch and date range to RelVendaParameter and adds nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasPorProdutoDiarioParameter : RelVendaParameter
    {
        public RelVendasPorProdutoDiarioParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
