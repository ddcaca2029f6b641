/*
 * Derives from RelVendasPorDescontoParameter, passing branch and date range through and adding
 * nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendasPorProdutoComAcrescimoParameter : RelVendasPorDescontoParameter
    {
        public RelVendasPorProdutoComAcrescimoParameter(Filial filial, DateRange dateRange) : base(filial, dateRange) { }
    }
}
