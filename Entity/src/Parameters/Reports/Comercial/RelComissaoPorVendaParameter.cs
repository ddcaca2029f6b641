/*
 * Passes its four constructor arguments straight to RelComissaoParameter and adds no filters.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoPorVendaParameter : RelComissaoParameter
    {
        public RelComissaoPorVendaParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
