/*
 * Holds the message recorded when the default cost table is saved.
 */
namespace ConstantManager.Messages
{
    public class TabelaPrecoMessageConstant
    {
        public const string GRAVOU_TABELA_CUSTO = "Gravou tabela de custo padrão";
    }
}
