/*
 * A commission parameter with no extra filters; all four arguments go unchanged to
 * RelComissaoParameter.
 */
using Entity.Collections;
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoRecebivelNaoEfetivadoParameter : RelComissaoParameter
    {
        public RelComissaoRecebivelNaoEfetivadoParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData) : base(filial, dateRange, vendedor, tipoData) { }
    }
}
