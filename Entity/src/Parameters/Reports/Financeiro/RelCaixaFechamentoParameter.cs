/*
 * Carries a date kind and a cash register for a closing report, alongside the branch and date
 * range in ReportBase.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelCaixaFechamentoParameter : ParameterReportBase
    {

        public Util.Enumerators.TipoData TipoData { get; set; }
        public Caixa Caixa { get; set; }

        public RelCaixaFechamentoParameter(Entity.Filial filial,Util.Collections.DateRange dateRange, Util.Enumerators.TipoData tipoData, Caixa caixa)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            TipoData = tipoData;
            // Keeps the reference exactly as passed, so a null caixa stays null.
            Caixa = caixa;
        }


    }
}
