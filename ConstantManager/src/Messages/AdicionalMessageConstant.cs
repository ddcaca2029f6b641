/*
 * Holds the Portuguese user texts for additionals: two removal confirmations, and a log prefix
 * that ends in a colon so a product can follow it.
 */
namespace ConstantManager.Messages
{
    public class AdicionalMessageConstant
    {
        public const string CONFIRMACAO_EXCLUSAO = "Tem certeza que deseja remover todos os adicionais do item?";

        public const string CONFIRMACAO_EXCLUSAO_KIT = "Tem certeza que deseja remover o kit selecionado?";

        public const string LOG_ADICIONAIS_DELETADOS = "Deletados adicionais para o produto:";
    }
}
