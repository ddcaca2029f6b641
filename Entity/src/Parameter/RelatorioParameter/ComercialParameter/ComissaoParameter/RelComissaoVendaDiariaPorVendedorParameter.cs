/*
 * Adds nothing to RelComissaoParameter; its constructor forwards branch, date range, seller and
 * date type unchanged, so only the type itself differs.
 */
using Entity.Collections;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter
{
    public class RelComissaoVendaDiariaPorVendedorParameter : RelComissaoParameter
    {
        public RelComissaoVendaDiariaPorVendedorParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData)
        {
        }
    }
}
