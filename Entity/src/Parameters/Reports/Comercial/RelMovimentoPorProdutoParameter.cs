/*
 * Forwards grouping item, branch and date range to RelMovimentoParameter and declares nothing
 * further.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelMovimentoPorProdutoParameter : RelMovimentoParameter
    {
        public RelMovimentoPorProdutoParameter(Entity.Reports.MenuReportItem agrupamento, Filial filial, DateRange dataMovimentacao) : base( agrupamento, filial, dataMovimentacao) { }
    }
}
