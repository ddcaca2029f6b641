/*
 * Only forwards branch and date range to RelEmprestimoParameter and adds nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelEmprestimoTotalizadorProdutoParameter : RelEmprestimoParameter
    {
        public RelEmprestimoTotalizadorProdutoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
