/*
 * Abstract base for the credit reports. The constructor builds ReportBase from the branch alone
 * and keeps a separate, default-constructed date range in Data.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public abstract class RelCreditoParameter : ParameterReportBase
    {
        public enum ORDEM
        {
            NOME,
            CODIGO,
            SALDO,
            /// <summary>
            /// VALOR is an alias of SALDO, so both equal 2; NOME (0) is the default ordering.
            /// </summary>
            VALOR = SALDO,
        }

        public Util.Collections.DateRange Data { get; set; }
        public Cli_For Cliente { get; set; }
        public ORDEM Ordem { get; set; }
        public RelCreditoParameter(Entity.Filial filial, Cli_For fornecedor)
        {
            ReportBase = new ReportBaseColletion(filial);
            Data = new Util.Collections.DateRange();
            // Cliente receives the argument named fornecedor, as passed and without a null check.
            Cliente = fornecedor;
            Ordem = ORDEM.NOME;
        }
    }
}
