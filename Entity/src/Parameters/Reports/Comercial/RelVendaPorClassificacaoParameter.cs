/*
 * Sales-by-classification filters: ReportBase built from branch and date range, the caller's
 * grouping, and a sort order that defaults to QTDE.
 */
using Entity.Reports;
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaPorClassificacaoParameter : ParameterReportBase
    {
        /// <summary>
        /// The members count up from the first, so NOME is 1, QTDE is 2 and VALOR is 3.
        /// </summary>
        public enum ORDERBY { NOME = 1, QTDE, VALOR }
        public ORDERBY orderBy { get; set; }
        public RelVendaPorClassificacao.AGRUPAMENTO Agrupamento { get; set; }

        public RelVendaPorClassificacaoParameter(Filial filial,  DateRange dateRange,  RelVendaPorClassificacao.AGRUPAMENTO agrupamento)
        {
            this.ReportBase = new Collections.ReportBaseColletion( filial,  dateRange);
            this.orderBy = RelVendaPorClassificacaoParameter.ORDERBY.QTDE;
            this.Agrupamento = agrupamento;
        }
    }
}
