/*
 * Filter for the cash-closing report by payment method. The branch and date range go into a new
 * ReportBaseColletion, while the date type and the cash register are stored as passed.
 */
using Util.Collections;
using Util.Enumerators;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro.CaixaRelatorioParameter
{
    public class CaixaFechamentoFormaPagamentoRelatorioParameter : ParameterReportBase
    {
        public TipoData TipoData { get; set; }

        public Caixa Caixa { get; set; }

        public CaixaFechamentoFormaPagamentoRelatorioParameter(Filial filial, DateRange dateRange, TipoData tipoData, Caixa caixa)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);

            TipoData = tipoData;

            Caixa = caixa;
        }    
    }
}
