/*
 * Forwards branch, date range, client, technician, order type, status and date type to
 * RelOsParameter without additions.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelOsPorClienteParameter : RelOsParameter
    {
        public RelOsPorClienteParameter(Filial filial, DateRange dateRange, Cli_For cliente, Funcionario tecnico, OS_Tipo tipoOs, OS_Situacao situacao, Movimento_OS.TIPO_DATA_OS tipoData) : base(filial, dateRange, cliente, tecnico, tipoOs, situacao, tipoData) { }
    }
}
