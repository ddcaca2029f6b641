/*
 * Messages for correction letters on an NFe movement: letter not found, missing movement Ide, and
 * missing correction text.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoNfeCartaCorrecaoExceptionConstant
    {
        public const string CARTA_CORRECAO_NAO_LOCALIZADA = "Não conseguimos localizar a carta de correção.";
        public const string IDE_MOVIMENTO_NFE_OBRIGATORIO = "Ide do Movimento NFe é obrigatório.";
        public const string CORRECAO_OBRIGATORIA = "É obrigatório informar a correção.";
    }
}
