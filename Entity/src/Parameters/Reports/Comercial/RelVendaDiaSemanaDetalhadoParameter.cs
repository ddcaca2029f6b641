/*
 * Passes branch and date range to RelVendaParameter and adds nothing else.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaDiaSemanaDetalhadoParameter : RelVendaParameter
    {
        public RelVendaDiaSemanaDetalhadoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
