/*
 * Exchange-rate messages for a missing currency, a rate not above zero, a date other than today,
 * and a second rate for the same currencies on the same day.
 */
namespace ConstantManager.Exceptions
{
    public class MoedaCotacaoExceptionConstant
    {
        public const string MOEDA_OBRIGATORIO = "Selecione uma moeda válida para cotação.";
        public const string VALOR_RATE_OBRIGATORIO = "O valor da cotação deve ser maior que zero.";
        public const string DATA_ATUAL = "A data da cotação deve ser atual.";
        public const string COTACAO_EXISTENTE = "Já existe uma cotação com essas moedas para a data de hoje.";
    }
}
