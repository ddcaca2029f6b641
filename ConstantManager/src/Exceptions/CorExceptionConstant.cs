/*
 * Colour-register messages, including the rule that colour 9999 can be neither changed nor
 * deleted.
 */
namespace ConstantManager.Exceptions
{
    public class CorExceptionConstant
    {
        public const string CODIGO_OBRIGATORIO = "Código é obrigatório.";
        /// <summary>
        /// The inclusive range 1 to 9999 also admits 9999, the colour that the two messages below
        /// protect.
        /// </summary>
        public const string VALIDACAO_CODIGO = "Código deve ser entre 1 e 9999.";
        public const string NOME_OBRIGATORIO = "Nome é obrigatório.";
        public const string COR_ALTERACAO = "A Cor 9999 não pode ser alterada.";
        public const string COR_APAGADA = "A Cor 9999 não pode ser apagada.";
        public const string COR_RELACIOANDA = "Não é possível apagar a Cor, pois existe grade de produto relacionado";
        public const string SELECIONE_REGISTRO = "Selecione um registro.";
    }
}
