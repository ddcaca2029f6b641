/*
 * Holds a cash-register filter and an operation filter beside the branch and date range in
 * ReportBase. Both filters start as fresh empty instances rather than null.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaPorRecebimentoParameter : ParameterReportBase
    {
        public Caixa Caixa { get; set; }
        
        public Operacao Operacao { get; set; }
        
        public RelVendaPorRecebimentoParameter(Entity.Filial filial,Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Caixa = new Caixa();
            Operacao = new Operacao();
        }
    }
}
