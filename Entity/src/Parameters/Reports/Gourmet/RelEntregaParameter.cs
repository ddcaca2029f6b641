/*
 * Keeps its own DateRange and a TipoData that starts at 0. It does not fill ReportBase, which
 * stays null unless a caller assigns it.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Gourmet
{
    public class RelEntregaParameter : ParameterReportBase
    {
        public DateRange DateRange { get; set; }
        public int TipoData { get; set; }

        public RelEntregaParameter(DateRange dateRange)
        {
            this.DateRange = dateRange;
            this.TipoData = 0;
        }
    }
}
