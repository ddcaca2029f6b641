/*
 * Extends RelLucratividadeParameter with one sales price-table filter, which starts as a fresh
 * empty TabelaPreco so it is not null after construction.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelRankingLucratividadeParameter : RelLucratividadeParameter
    {
        public TabelaPreco TabelaPrecoVenda { get; set; }
        public RelRankingLucratividadeParameter(Entity.Filial filial,Util.Collections.DateRange dateRange) : base(filial,dateRange)
        {
            TabelaPrecoVenda = new TabelaPreco();
        }
    }
}
