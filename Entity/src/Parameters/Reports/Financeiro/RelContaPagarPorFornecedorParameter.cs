/*
 * Adds no members; the constructor forwards branch, date range, supplier, account plan and cost
 * centre unchanged to RelContaParameter.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelContaPagarPorFornecedorParameter : RelContaParameter
    {
        public RelContaPagarPorFornecedorParameter(Entity.Filial filial,Util.Collections.DateRange dateRange,Cli_For fornecedor,PlanoConta1 planoConta,CentroCusto centroCusto) : base(filial,dateRange,fornecedor,planoConta,centroCusto)
        {
        }
    }
}
