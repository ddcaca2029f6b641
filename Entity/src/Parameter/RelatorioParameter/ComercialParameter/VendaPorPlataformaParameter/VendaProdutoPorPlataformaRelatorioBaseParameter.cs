/*
 * Parameters for sales of products per platform, holding nothing but the report base built from
 * branch and date range.
 */
using Entity.Collections;
namespace Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPlataformaParameter
{
    public class VendaProdutoPorPlataformaRelatorioBaseParameter : Entity.Parameters.Reports.ParameterReportBase
    {
        public VendaProdutoPorPlataformaRelatorioBaseParameter(Filial filial, Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
        }
    }
}
