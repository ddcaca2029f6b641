/*
 * Forwards branch, date range, salesperson and date type to RelComissaoParameter and adds nothing.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoPorProdutoParameter : RelComissaoParameter
    {
        public RelComissaoPorProdutoParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
