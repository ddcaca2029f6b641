/*
 * Forwards branch and date range to RelVendaParameter and adds nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaPorClienteAbcParameter : RelVendaParameter
    {
        public RelVendaPorClienteAbcParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
