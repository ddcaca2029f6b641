/*
 * Holds the messages for a bank movement that cannot be found and for generating an account before
 * the movement is saved.
 */
namespace ConstantManager.Exceptions
{
    public class ContaBancariaMovExceptionConstant
    {
        public const string MOV_BANCAIO_NAO_LOCALIZADO = "Não foi possível localizar o movimento bancário.";
        public const string CONTA_BANCARIA_APOS_MOVIMENTACAO = "Só é possível Gerar Conta depois de inserido o registro de movimentação bancária.";
    }
}
