/*
 * Forwards branch and date range to RelEmprestimoParameter and adds nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelEmprestimoPorClienteParameter : RelEmprestimoParameter
    {
        public RelEmprestimoPorClienteParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
