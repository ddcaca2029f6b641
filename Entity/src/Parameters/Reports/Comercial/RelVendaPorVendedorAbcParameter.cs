/*
 * Derives from the commission parameter rather than a sales one, so it carries every commission
 * filter; it adds none of its own.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaPorVendedorAbcParameter : RelComissaoParameter
    {
        public RelVendaPorVendedorAbcParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
