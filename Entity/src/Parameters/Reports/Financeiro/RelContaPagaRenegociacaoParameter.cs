/*
 * Filter for paid accounts through renegociação. Its five constructor arguments go unchanged to
 * RelContaParameter, so the account type, date filter kind, ordering and other filters start at
 * that class's defaults.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelContaPagaRenegociacaoParameter : RelContaParameter
    {
        public RelContaPagaRenegociacaoParameter(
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
