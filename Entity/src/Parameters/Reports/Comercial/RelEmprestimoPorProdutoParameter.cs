/*
 * Passes branch and date range to RelEmprestimoParameter and declares no filters of its own.
 */
using Entity.Collections;
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelEmprestimoPorProdutoParameter : RelEmprestimoParameter
    {       
        public RelEmprestimoPorProdutoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
