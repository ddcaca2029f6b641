/*
 * Passes grouping, branch and date range to RelMovimentoParameter; its empty constructor body adds
 * no filters.
 */
using Util.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelMovimentoPorProdutoResumidoParameter : RelMovimentoParameter
    {       
        public RelMovimentoPorProdutoResumidoParameter(Entity.Reports.MenuReportItem agrupamento, Filial filial, DateRange dataMovimentacao) : base(agrupamento, filial, dataMovimentacao)
        {            
        }
    }
}
