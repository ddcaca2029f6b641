/*
 * Holds the settings for bank-account movement reports: the account, a description text, a menu
 * item used as the grouping choice, and whether to show balances. These start as an empty account,
 * empty text, FinanceiroContaBancariaPorData and NAO.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;
using Entity.Reports;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelMovContaBancariaParameter : ParameterReportBase
    {
        /// <summary>
        /// NAO is 0 and SIM is 1; COM_SALDO_ANTERIOR and Sim are aliases of SIM, so every one of
        /// them equals 1.
        /// </summary>
        public enum MOSTRAR_SALDO
        {
            NAO,
            SIM,
            COM_SALDO_ANTERIOR = SIM,
            Sim = SIM,
        }

        public ContaBancaria ContaBancaria { get; set; }
        public string Descricao { get; set; }
        public MenuReportItem Agrupamento { get; set; }
        public MOSTRAR_SALDO MostrarSaldo { get; set; }

        public RelMovContaBancariaParameter(Entity.Filial filial,Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            ContaBancaria = new ContaBancaria();
            Descricao = string.Empty;
            Agrupamento = MenuReportItem.FinanceiroContaBancariaPorData;
            MostrarSaldo = MOSTRAR_SALDO.NAO;
        }
    }
}
