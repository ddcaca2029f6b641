/*
 * Holds the settings for financial-analysis reports: an integer kind from the constructor plus
 * account-plan, seller, cost-centre, situation and cost-table filters. Each filter starts as an
 * empty string or a fresh instance, so none is null after construction.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class AnaliseFinanceiraRelatorioParameter : ParameterReportBase
    {
        /// <summary>
        /// Stored exactly as given; no range is checked here.
        /// </summary>
        public int Tipo { get; set; }
        public PlanoConta1 PlanoConta { get; set; }
        public Funcionario Vendedor { get; set; }
        public CentroCusto CentroCusto { get; set; }
        public string Situacao { get; set; }
        public TabelaPreco tabelaCusto { get; set; }

        public AnaliseFinanceiraRelatorioParameter(int tipo, Entity.Filial filial, Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Tipo = tipo;
            PlanoConta = new PlanoConta1();
            Vendedor = new Funcionario();
            CentroCusto = new CentroCusto();
            Situacao = string.Empty;
            tabelaCusto = new TabelaPreco();
        }
    }


}
