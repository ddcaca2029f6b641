/*
 * Passes branch and date range to RelVendaPorRecebimentoParameter and adds nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasPorRecebimentoDiarioParameter : RelVendaPorRecebimentoParameter
    {
        public RelVendasPorRecebimentoDiarioParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
