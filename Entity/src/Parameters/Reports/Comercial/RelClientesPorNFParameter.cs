/*
 * Bundles the settings for a per-customer invoice report. The constructor wraps branch and date
 * range into the inherited ReportBase and gives every other property a non-null starting value.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelClientesPorNFParameter : ParameterReportBase
    {
        public enum ORDEM
        {
            CODIGO,
            NOME,
            TOTAL,
            SEQUENCIA,
            /// <summary>
            /// ALFABETICA and NUMERICA are aliases, so ALFABETICA equals NOME (1) and NUMERICA
            /// equals CODIGO (0), the default ordering.
            /// </summary>
            ALFABETICA = NOME,
            NUMERICA = CODIGO,
        }

        public ClassificacaoCollection Classificacao { get; set; }
        public Cli_For Cliente { get; set; }
        public Operacao Operacao { get; set; }
        public ORDEM Ordem { get; set; }

        public RelClientesPorNFParameter(Entity.Filial filial, Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Classificacao = new ClassificacaoCollection();
            Cliente = new Cli_For();
            Operacao = new Operacao();
            Ordem = ORDEM.CODIGO;
        }
    }
}
