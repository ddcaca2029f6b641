/*
 * Forwards all six arguments, from branch to date type, unchanged to RelNfeParameter and adds
 * nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelNfeEmitidaParameter : RelNfeParameter
    {
        public RelNfeEmitidaParameter(Filial filial, DateRange dateRange, Movimento.TIPO_MOVIMENTO tipo, Movimento_NFe.MODELO modelo, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoData) : base(filial, dateRange, tipo, modelo, status, tipoData) { }
    }
}
