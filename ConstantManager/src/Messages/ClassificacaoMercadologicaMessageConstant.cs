/*
 * Holds a log prefix, ending in a colon, for additionals saved to a classification.
 */
namespace ConstantManager.Messages
{
    public class ClassificacaoMercadologicaMessageConstant
    {
        public const string LOG_ADIOCIONAIS_GRAVADOS = "Gravados adicionais para a classificação mercadológica:";
    }
}
