/*
 * The single message shown when the selected market classification cannot be identified.
 */
namespace ConstantManager.Exceptions
{
    public class ClassificacaoMercadologicaExceptionConstant
    {
        public const string CLASS_MERCAD_NAO_ENCONTRADA = "Não foi possível identificar a classificação mercadológica selecionada";
    }
}
