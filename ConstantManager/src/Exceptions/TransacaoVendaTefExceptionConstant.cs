/*
 * Holds the TEF sale messages for an undetected TEF manager and for an unconfirmed TEF operation
 * or sale.
 */
namespace ConstantManager.Exceptions
{
    public class TransacaoVendaTefExceptionConstant
    {
        public const string GerenciadorNaoDetectado = "Não foi possível detectar o gerenciador TEF.";
        public const string OperacaoNaoConfirmada = "Não foi possível confirmar a operação TEF.";
        public const string OperacaoVendaNaoConfirmada = "Não foi possível confirmar a operação de venda.";
    }
}
