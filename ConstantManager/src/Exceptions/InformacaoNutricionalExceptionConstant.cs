/*
 * Holds the message for nutrition information whose Ide value is missing.
 */
namespace ConstantManager.Exceptions
{
    public class InformacaoNutricionalExceptionConstant
    {
        public const string IDE_OBRIGATORIO = "Ide é obrigatório.";
    }
}
