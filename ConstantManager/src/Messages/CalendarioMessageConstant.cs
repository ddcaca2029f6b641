/*
 * Holds three calendar labels: open cash flow by due date, settled cash flow, and accrual period.
 */
namespace ConstantManager.Messages
{
    public class CalendarioMessageConstant
    {
        public const string FluxoCaixaAbertoVenicmento = "Fluxo de caixa em aberto por vencimento";
        public const string FluxoCaixaQuitado = "Fluxo de caixa quitado";
        public const string Competencia = "Competência";
    }
}
