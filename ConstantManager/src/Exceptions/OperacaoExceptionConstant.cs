/*
 * Holds the Portuguese messages for configuring operations. They cover ticket and service-order
 * layouts, entry or output type, bridge licences, partial stock write-off, reserve return, and
 * combinations of financial movement and stock write-off that an operation may not have.
 */
namespace ConstantManager.Exceptions
{
    public class OperacaoExceptionConstant
    {
        public const string OPERACAO_NAO_ENCONTRADA = "Não foi possível identificar a operação selecionada.";
        /// <summary>
        /// Same wording as MovimentoExceptionConstant.OPERACAO_JA_EFETIVADA apart from the added
        /// comma; they are independent constants.
        /// </summary>
        public const string OPERACAO_EFETIVADA = "Operação já efetivada, não é possível alterar";
        public const string LAYOUT_TICKET_OBRIGATORIO = "Selecione um layout para impressão de ticket.";
        public const string LAYOUT_TICKET_OS_OBRIGATORIO = "Selecione um layout para impressão de O.S.";
        public const string OPERACAO_TROCA_NAO_CONFIGURADA = "Operação de devolução não configurada";
        public const string OPERACAO_NAO_PERMITE_FINANCEIRO = "Operação não permite movimentação financeira";

        public const string TIPO_OPERACAO = "Tipo de operação deve ser Entrada ou Saída.";
        /// <summary>
        /// Besides the error, it tells the user to untick the option that releases movements to
        /// bridge mode when the branch has no such licence.
        /// </summary>
        public const string LICENCA_BRIDGE = "Não existem licenças de Bridge - Vendedor Externo cadastrada na filial. Desmarque a opção de liberar movimento no Bridge.";
        public const string BAIXA_PARCIAL = "Só é permitido baixa parcial para operações que movimentam estoque";
        public const string TIPO_BAIXA_ESTOQUE = "Selecione um tipo de baixa de estoque válido.";
        /// <summary>
        /// RETORNO_RESERVA, OperacaoSemFinanceiroComBaixaEstoqueReceber and
        /// NaoPermiteFinanceiroConfirmarManual each word a mix of financial and stock write-off
        /// settings that is not allowed.
        /// </summary>
        public const string RETORNO_RESERVA = "A operação de retorno de reserva não pode ter movimento financeiro.";
        public const string NECESSARIO_OPERACAO_SAIDA = "É necessário informar uma operação de saída.";
        public const string OperacaoSemFinanceiroComBaixaEstoqueReceber = "Operação sem financeiro e com baixa de estoque ao receber.";
        public const string OperacaoNaoPermitieBaixaDeEstoque = "A operação selecionada não permite baixa de estoque parcial";
        public const string NaoPermiteFinanceiroConfirmarManual = "Operação não pode ter financeiro com a baixa de estoque marcada como confirmar manual";
        public const string SelecioneOperacao = "Selecione uma operação";
    }
}
