/*
 * Filters for the service-order reports. Branch and date range go into ReportBase. Client,
 * technician, order type, status and date type are stored exactly as passed, with no defaults, so
 * null arguments remain null.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelOsParameter : ParameterReportBase
    {
        public Cli_For Cliente { get; set; }
        public Funcionario Tecnico { get; set; }
        public OS_Tipo TipoOs { get; set; }
        public OS_Situacao Situacao { get; set; }
        public Movimento_OS.TIPO_DATA_OS TipoData { get; set; }

        public RelOsParameter(Filial filial, 
                              DateRange dateRange,
                              Cli_For cliente,
                              Funcionario tecnico,
                              OS_Tipo tipoOs,
                              OS_Situacao situacao, 
                              Movimento_OS.TIPO_DATA_OS tipoData)
        {
            this.ReportBase = new Collections.ReportBaseColletion(filial, dateRange);
            this.Cliente = cliente;
            this.Tecnico = tecnico;
            this.TipoOs = tipoOs;
            this.Situacao = situacao;
            this.TipoData = tipoData;
        }
    }
}
