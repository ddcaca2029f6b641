/*
 * Currency-register messages for required fields, duplicate currencies and the protected BRL
 * currency.
 */
namespace ConstantManager.Exceptions
{
    public class MoedaExceptionConstant
    {
        public const string SELECIONE_REGISTRO = "Selecione um registro.";
        public const string CODIGO_OBRIGATORIO = "Código é obrigatório.";
        public const string MOEDA_OBRIGATORIO = "Moeda é obrigatório.";
        public const string NOME_OBRIGATORIO = "Nome é obrigatório.";
        public const string CURRENCY_JA_CADASTRADA = "Essa moeda já está cadastrada.";
        public const string IDE_OBRIGATORIA = "Ide é obrigatória.";
        /// <summary>
        /// BRL, the Brazilian real, is the one currency this text marks as undeletable.
        /// </summary>
        public const string MOEDA_NAO_PODE_EXCLUIR = "A moeda BRL não pode ser excluída.";
    }
}
