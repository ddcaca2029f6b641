/*
 * Adds no filters of its own; all seven constructor arguments go unchanged to the RelOsParameter
 * constructor.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelOsServicoTecnicoParameter : RelOsParameter
    {
        public RelOsServicoTecnicoParameter(Filial filial, DateRange dateRange, Cli_For cliente, Funcionario tecnico, OS_Tipo tipoOs, OS_Situacao situacao, Movimento_OS.TIPO_DATA_OS tipoData) : base(filial, dateRange, cliente, tecnico, tipoOs, situacao, tipoData) { }
    }
}
