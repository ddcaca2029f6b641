/*
 * Passes all seven arguments, from branch to date type, unchanged to RelOsParameter and adds
 * nothing.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelOsDetalhadaParameter : RelOsParameter
    {
        public RelOsDetalhadaParameter(Filial filial, DateRange dateRange, Cli_For cliente, Funcionario tecnico, OS_Tipo tipoOs, OS_Situacao situacao, Movimento_OS.TIPO_DATA_OS tipoData) : base(filial, dateRange, cliente, tecnico, tipoOs, situacao, tipoData) { }
    }
}
