/*
 * Adds no members; the constructor forwards branch and date range to RelMovContaBancariaParameter
 * and keeps its defaults.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelMovContaBancariaPorContaParameter : RelMovContaBancariaParameter
    {
        public RelMovContaBancariaPorContaParameter(Entity.Filial filial,Util.Collections.DateRange dateRange) : base(filial,dateRange)
        {
        }
    }
}
