/*
 * Passes its four arguments unchanged to RelComissaoParameter and adds no filters of its own.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoClienteParameter : RelComissaoParameter
    {
        public RelComissaoClienteParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
