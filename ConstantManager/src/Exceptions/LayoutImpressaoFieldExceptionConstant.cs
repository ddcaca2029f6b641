/*
 * Groups Portuguese validation texts for print layout fields as const strings; each is a complete
 * sentence with no placeholders, ready to show as is.
 */
namespace ConstantManager.Exceptions
{
    public class LayoutImpressaoFieldExceptionConstant
    {
        public const string IDE_OBRIGATORIO = "Ide é obrigatório.";
        public const string CAMPO_OBRIGATORIO = "Campo é obrigatório.";
        public const string LINHA_MAIOR_ZERO = "Linha deve ser maior que zero.";
        public const string POSICAO_MAIOR_ZERO = "Posição deve ser maior do que zero.";
        public const string GRUPO_NAO_INFORMADO = "Grupo não informado.";
        /// <summary>
        /// Despite the name, the text reports that the ticket to relate to was not found.
        /// </summary>
        public const string IDE_LAYOUT_OBRIGATORIO = "Não encontramos o ticket para relacionamento.";
        public const string TEXTO_PERSONALIZADO_NAO_PERMITIDO = "Texto personlizado não é permitido para esse campo.";
        public const string FONT_SIZE_ZERO = "Tamanho da fonte deve ser maior que zero.";
    }
}
