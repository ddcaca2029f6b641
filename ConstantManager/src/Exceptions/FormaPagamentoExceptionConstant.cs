/*
 * Payment-method messages. They cover conflicting down-payment settings, percentage and value
 * bounds, inactive or misconfigured methods, TEF receipt copies and unique integration codes.
 */
namespace ConstantManager.Exceptions
{
    public class FormaPagamentoExceptionConstant
    {
        /// <summary>
        /// A method cannot both serve as the down payment and demand one. Later messages forbid
        /// instalments, interest and discount for down-payment methods.
        /// </summary>
        public const string NAO_PODE_USAR_E_OBRIGAR_ENTRADA = "Não pode marcar forma como Usar como entrada e Obrigar entrada.";
        public const string COM_ENTRADA_NAO_PODE_PARCELAR = "Forma marcada como entrada não pode permitir parcelar.";
        public const string PERCENTUAL_MINIMO_SEM_ENTRADA_OBRIGATORIA = "Não permite % mínimo de entrada sem entrada obrigatória.";
        public const string PARCELA_OBRIGATORIA = "Parcela é obrigatório";
        public const string PERCENTUAL_MINIMO_NAO_PODE_SER_NEGATIVO = "Percentual mínimo não pode ser negativo.";
        public const string COM_ENTRADA_NAO_PODE_JURO_DESC = "Forma marcada como entrada não pode permitir Juros ou Desconto.";
        /// <summary>
        /// Written with a decimal comma, so 99,99% means 99.99 percent, and a 100% discount exceeds
        /// it.
        /// </summary>
        public const string PARCELA_COM_DESCONTO_SUPERIOR_99_PERC = "Parcela com desconto superior a 99,99%";
        public const string MOVIMENTO_POSSUI_ITENS_OUTRAS_TABELAS = "Movimento possui produtos em tabela não permitida nessa forma.";
        public const string VALOR_ENTRADA_INVALIDO = "Valor entrada inválido.";
        public const string VALOR_PARCELAS_INVALIDO = "Valor parcelas inválido.";
        /// <summary>
        /// This and the next message end with a colon and no space, while ABAIXO_VALOR_MINIMO ends
        /// with a colon and a space. Any appended value must therefore supply its own spacing.
        /// </summary>
        public const string PARCELA_COM_JUROS_INVALIDO = "Parcela com Juros inválido:";
        public const string PARCELA_COM_DESCONTO_INVALIDO = "Parcela com Desconto inválido:";
        public const string ABAIXO_VALOR_MINIMO = "Abaixo do valor mínimo: ";
        public const string CHEQUE_COM_ENTRADA_NAO_PODE_PARCELAR = "Cheque com entrada não pode parcelar.";
        public const string ESSE_TIPO_NAO_PERMITE_ENTRADA = "Esse tipo de forma não permite entrada obrigatória.";
        /// <summary>
        /// Caps the minimum down-payment percentage at 99%, while the earlier message caps an
        /// instalment discount at 99,99%.
        /// </summary>
        public const string PERCENTUAL_MINIMO_SUPERIOR_99 = "Percentual mínimo não pode ser superior a 99%.";
        public const string FORMA_NAO_CONFIGURADA = "Forma de pagamento não configurada corretamente.";
        public const string INATIVO_NAO_PERMITE_USO = "Forma de pagamento está inativa.";
        public const string VALOR_MINIMO_ACEITO_NAO_PODE_NEGATIVO = "Valor mínimo aceito não pode ser negativo.";
        public const string SEM_ENTRADA_CONFIGURADA = "Sem opção de entrada configurada.";
        public const string VIAS_TEF_INVALIDO = "Número de vías ínválido para o TEF.";
        public const string CODIGO_INTEGRACAO_JÁ_EXISTENTE = "O código da integração deve ser único para cada forma de pagamento.";
        public const string SEM_FORMA_PAGAMENTO_TEF = "Não foi selecionado uma forma de pagamento para o TEF.";
    }
}
