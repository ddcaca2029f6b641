/*
 * Keeps the Portuguese messages for a movement's payment data, covering cheque and instalment
 * amounts, due dates, card and bank requirements, electronic card authorization, change and
 * pending amounts.
 */
namespace ConstantManager.Exceptions
{
    public class MovimentoFinanceiroExceptionConstant
    {
        /// <summary>
        /// The text asks for more than R$ 0,01, so by its wording a cheque of exactly 0,01 falls
        /// short. MovimentoProdutoExceptionConstant.ValorItemMaiorQueUmCentavo instead accepts
        /// exactly R$0,01 for an item.
        /// </summary>
        public const string CHEQUE_VALOR_INVALIDO = "O valor dos cheques deve ser superior a R$ 0,01.";
        public const string PARCELA_VALOR_ZERO = "Valor de uma ou mais parcelas igual a 0";
        public const string METODO_PAGAMENTO_NAO_IMPLEMENTADO = "Método de pagamento não implementado.";
        public const string MOVIMENTO_IDE = "Não possui identificador para o movimento";
        public const string TIPO_OBRIGATORIO = "Tipo financeiro é obrigatório.";
        public const string VENCIMENTO_OBRIGATORIO = "Vencimento é obrigatório.";
        /// <summary>
        /// VENCIMENTO_OBRIGATORIO covers a missing due date and this entry a due date in the past.
        /// </summary>
        public const string VENCIMENTO_ANTERIOR_DATA_ATUAL = "Vencimento anterior a data atual.";
        public const string FORMA_PAGAMENTO_INATIVA = "Forma de pagamento Inativa.";
        public const string ADMINISTRADORA_CARTAO_OBRIGATORIO = "Administradora é obrigatório para recebimento em cartão";
        public const string BANCO_OBRIGATORIO = "Banco é obrigatório para recebimento em cheque";
        public const string QTDE_CARTAO_ZERADA = "Recebimento tipo cartão e com qtde zerada";
        public const string TEF_NAO_AUTORIZADA = "Operação de TEF não autorizada.";
        public const string ESCOLHA_UMA_OPCAO_TROCO = "Escolha uma opção de troco.";
        public const string VALOR_RECEBIDO_NAO_PODE_SER_MENOR_QUE_O_VALOR_CALCULADO = "Valor não pode ser menor que o valor calculado";
        public const string EXISTEM_VALORES_PENDENTES = "Existem valores pendentes a receber";
    }
}
