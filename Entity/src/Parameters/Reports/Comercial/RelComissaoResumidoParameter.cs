/*
 * Adds nothing to RelComissaoParameter and only forwards branch, date range, salesperson and date
 * type.
 */
using Entity.Collections;
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoResumidoParameter : RelComissaoParameter
    {
        public RelComissaoResumidoParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
