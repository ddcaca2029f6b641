/*
 * Holds the notice, in capital letters, that a previous TEF transaction is pending.
 */
namespace ConstantManager.Messages
{
    public class TefMessageConstant
    {
        public const string TransacaoAnteriorPendente = "TRANSAÇÃO ANTERIOR PENDENTE";
    }
}
