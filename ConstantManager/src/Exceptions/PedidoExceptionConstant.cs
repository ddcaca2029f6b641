/*
 * Holds the Portuguese messages for purchase orders and for adding movements to them. An order is
 * either per branch or grouped, and its movements must share its operation and supplier.
 */
namespace ConstantManager.Exceptions
{
    public class PedidoExceptionConstant
    {
        public const string OPERACAO_OBRIGATORIO = "Operação é obrigatório";
        public const string FORNECEDOR_OBRIGATORIO = "Fornecedor para o pedido é obrigatório";
        public const string NAO_PERMITE_PEDIDO_PRODUCAO = "Não é possível fazer pedidos para produto com composição.";
        /// <summary>
        /// This and the next entry are mirror cases: a per-branch movement can't join a grouped
        /// order, and a grouped movement can't join a per-branch order.
        /// </summary>
        public const string MOVIMENTO_FILIAL_EM_PEDIDO_AGRUPADO = "Movimento criado Por Filial não pode ser adicionado num pedido Agrupado.";
        public const string MOVIMENTO_AGRUPADO_EM_PEDIDO_POR_FILIAL = "Movimento criado como Agrupado não pode ser adicionado num pedido Por Filial.";
        public const string JA_ADICIONADO_MOVIMENTO_FILIAL = "Já foi adicionado um movimento para essa filial.";
        public const string OPERACAO_DIFERE_PEDIDO = "Operação do movimento difere do pedido";
        public const string FORNECEDOR_DIFERENTE_PEDIDO = "Fornecedor do movimento difere do pedido";
        public const string SEQUENCIA_JA_ADICIONADA_NA_LISTA = "Sequência já foi adicionada na lista.";
        /// <summary>
        /// Same text as MovimentoExceptionConstant.MOVIMENTO_SELECIONADO, and OPERACAO_OBRIGATORIO
        /// above matches the constant of that name there.
        /// </summary>
        public const string MOVIMENTO_NAO_E_PEDIDO = "O movimento selecionado não é um pedido de compra";
    }
}
