/*
 * Adds nothing to RelComissaoParameter. It passes branch, date range, salesperson and date type
 * straight to that constructor.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoClienteComissionadoParameter : RelComissaoParameter
    {
        public RelComissaoClienteComissionadoParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
