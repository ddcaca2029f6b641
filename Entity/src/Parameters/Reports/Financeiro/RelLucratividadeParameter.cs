/*
 * Holds the filters for a profitability report: branch and period in ReportBase, plus ordering,
 * grouping, a cost price table and a classification set, all settable after construction.
 */
using DevExpress.XtraReports.UI;
using Entity.Collections;
using Entity.Reports;

namespace Entity.Parameters.Reports.Financeiro
{
    /// <summary>
    /// Defaults are ordering by quantity and grouping by RelLucratividade.AGRUPAMENTO.CLASSE. The
    /// cost table and classification start empty rather than null.
    /// </summary>
    public class RelLucratividadeParameter : ParameterReportBase
    {
        /// <summary>
        /// LUCRO is 0, so an unassigned orderBy would be LUCRO; the constructor sets QTDE (2).
        /// VENDAS and VENDIDOS both equal QTDE.
        /// </summary>
        public enum ORDER_BY
        {
            LUCRO,
            NOME,
            QTDE,
            VALOR,
            ALFABETICO = NOME,
            NOME_PRODUTO = NOME,
            FATURAMENTO = VALOR,
            VALOR_LIQUIDO = VALOR,
            VENDAS = QTDE,
            VENDIDOS = QTDE,
        }

        public ORDER_BY orderBy { get; set; }
        public RelLucratividade.AGRUPAMENTO agrupamento { get; set; }
        public TabelaPreco TabelaPrecoCusto { get; set; }
        public ClassificacaoCollection Classificacao { get; set; }

        public RelLucratividadeParameter(Entity.Filial filial,Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            orderBy = ORDER_BY.QTDE;
            agrupamento = RelLucratividade.AGRUPAMENTO.CLASSE;
            TabelaPrecoCusto = new TabelaPreco();
            Classificacao = new ClassificacaoCollection();
        }
    }
}
