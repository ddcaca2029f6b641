/*
 * Only builds ReportBase from branch and date range; this report adds no filters of its own.
 */
using Entity.Collections;
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelPromocaoScanntechParameter : ParameterReportBase
    {
        public RelPromocaoScanntechParameter(Filial filial, DateRange dateRange)
        {
            this.ReportBase = new ReportBaseColletion(filial, dateRange);
        }
    }
}
