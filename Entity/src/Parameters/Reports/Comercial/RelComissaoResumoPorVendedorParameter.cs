/*
 * Passes its four arguments unchanged to RelComissaoParameter and declares no filters of its own.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoResumoPorVendedorParameter : RelComissaoParameter
    {
        public RelComissaoResumoPorVendedorParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
