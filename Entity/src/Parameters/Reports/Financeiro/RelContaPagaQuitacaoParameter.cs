/*
 * Filter for paid accounts by quitação. The constructor passes the branch, date range, supplier,
 * plano de conta and centro de custo to RelContaParameter, inheriting defaults such as the
 * CONTA_PAGAR type and the QUITACAO date filter.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelContaPagaQuitacaoParameter : RelContaParameter
    {

        public RelContaPagaQuitacaoParameter(
                                Filial filial,
                                DateRange dateRange,
                                Cli_For fornecedor,
                                PlanoConta1 planoConta,
                                CentroCusto centroCusto)
            : base(filial, dateRange, fornecedor,
                                       planoConta,
                                       centroCusto)
        {

        }
    }
}
