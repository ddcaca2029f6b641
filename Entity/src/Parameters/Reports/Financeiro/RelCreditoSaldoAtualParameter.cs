/*
 * Concrete form of the abstract RelCreditoParameter with no members; it passes branch and supplier
 * straight through.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelCreditoSaldoAtualParameter : RelCreditoParameter
    {
        public RelCreditoSaldoAtualParameter(Entity.Filial filial,Cli_For fornecedor) : base(filial,fornecedor)
        {
        }
    }
}
