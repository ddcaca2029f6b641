/*
 * Forwards branch and date range to RelVendaPorRecebimentoParameter and adds nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasPorFormaPagamentoParameter : RelVendaPorRecebimentoParameter
    {
        public RelVendasPorFormaPagamentoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
