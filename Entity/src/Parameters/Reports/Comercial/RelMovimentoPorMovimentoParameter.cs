/*
 * Passes grouping, branch and date range unchanged to RelMovimentoParameter and adds no filters of
 * its own.
 */
using Util.Collections;
using Util.Enumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelMovimentoPorMovimentoParameter  : RelMovimentoParameter
    {
        public RelMovimentoPorMovimentoParameter(Entity.Reports.MenuReportItem agrupamento, Filial filial, DateRange dataMovimentacao) : base( agrupamento, filial, dataMovimentacao) { }
    }
}
