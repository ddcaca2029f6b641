/*
 * Holds the validation messages for Simples Nacional brackets: a required annex, an upper limit,
 * rate and reduction above zero, a non-zero value, and no conflicting limit ranges.
 */
namespace ConstantManager.Exceptions
{
    public class TabelaSimplesNacionalExceptionConstant
    {
        public const string ANEXO_OBRIGATÓRIO = "Anexo é obrigatório.";
        public const string LIMITE_SUPERIOR_INVÁLIDO = "Limite superior deve ser maior que zero.";
        public const string ALIQUOTA_INVÁLIDO = "Aliquota deve ser maior que zero.";
        public const string VALOR_REDUZIR_INVÁLIDO = "Valor reduzir deve ser maior que zero.";
        public const string VALOR_INVÁLIDO = "Valor não pode ser zero.";
        public const string FAIXA_DE_LIMITES_CONFLITANTE = "Faixa de limites conflitaram.";
    }
}
