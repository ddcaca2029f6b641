/*
 * Holds budget messages for invalid payable or receivable account plans and for copy and paste,
 * where copying is refused while comparison mode is on.
 */
namespace ConstantManager.Exceptions
{
    public class BudgetExceptionConstant
    {
        public const string PLANO_CONTA_PAGAR_INVALIDO = "Plano de conta Pagar é inválido";
        public const string PLANO_CONTA_RECEBIVEL_INVALIDO = "Plano de conta Recebível é inválido";
        public const string NAO_PERMITE_COPIAR_MODO_COMPARAR = "Não permite copiar com modo comparação ativo, ative o modo de um mês";
        public const string NAO_TEM_ITEM_COPIADO = "Não tem Budget copiado";
    }
}
