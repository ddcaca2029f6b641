/*
 * Adds no members; the constructor passes kind, branch and date range straight to
 * AnaliseFinanceiraRelatorioParameter.
 */
using DevExpress.XtraReports.UI;
namespace Entity.Parameters.Reports.Financeiro
{
    public class DreRelatorioParameter : AnaliseFinanceiraRelatorioParameter
    {
        public DreRelatorioParameter(int tipo,Entity.Filial filial,Util.Collections.DateRange dateRange) : base(tipo,filial,dateRange)
        {
        }
    }
}
