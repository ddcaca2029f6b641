/*
 * Holds the messages for delivery orders: delivery turned off, an order not marked for delivery,
 * already cancelled or settled, changes while the order is being edited, and the status rules for
 * orders from the integration named in the constants.
 */
namespace ConstantManager.Exceptions
{
    public class DeliveryExceptionConstant
    {
        public const string DELIVERY_DESATIVADO = "Delivery não está ativo.";

        public const string NAO_MARCADO_COMO_DELIVERY = "O pedido não está marcado para delivery.";

        public const string JA_CANCELADO = "Delivery já cancelado.";

        public const string JA_BAIXADO = "Delivery já baixado.";

        public const string MOVIMENTO_NAO_EFETIVADO_CARREGADO = "Não é possível alterar o delivery status de um pedido em modo de edição.";

        public const string DELIVERY_MOVIMENTO_CANCELADO_OU_BAIXADO = "Não é possível atribuir delivery para pedidos com o delivery cancelado ou baixado.";

        /// <summary>
        /// With the constants that follow, the texts spell out the allowed status moves: waiting
        /// orders go to preparing or cancel request, preparing pickup orders go to ready for
        /// pickup, and pickup-waiting or out-for-delivery orders can only be settled or cancelled;
        /// this class supplies only the wording.
        /// </summary>
        public const string PEDIDO_IFOOD_ESPERA_PREPARACAO = "Pedidos Ifood em espera devem ser colocados no status de \"Em preparação\" ou \"Solicitando cancelar\".";
        
        public const string PEDIDO_IFOOD_SOLICITAR_CANCELAMENTO = "Somente pedidos Ifood devem ser colocados no status de \"Solicitando cancelar\".";

        public const string PEDIDO_AGUARDANDO_CANCELAMENTO = "Pedidos do Ifood aguardando cancelamento só podem ser cancelados.";

        public const string PEDIDO_SOLICITANDO_CANCELAMENTO = "Pedidos do Ifood solicitando cancelamento não podem ter seu status alterado.";

        public const string ALTERAR_STATUS_AGUARDANDO_RETIRADA = "Pedidos do Ifood aguardando retirada só podem ser baixados ou cancelados.";

        public const string EM_PREPARACAO_PARA_RETIRADA = "Pedidos do Ifood para retirada que estão em preparação só podem ser colocados em \"Pronto para retirada\".";

        public const string ALTERAR_STATUS_SAIU_ENTREGA = "Pedidos do Ifood que sairam para entrega ou estão aguardando retirada só podem ser baixados ou cancelados.";

        public const string DAR_BAIXA_EM_IFOOD = "Só é possivel dar baixa em pedidos do Ifood que estejam como \"Aguardando retirada\" ou \"Saiu para entrega\".";

        public const string SEM_IDENTIFICADOR_DE_ENTREGA = "Não foi informado o identificador da entrega para os movimentos.";

        /// <summary>
        /// Same wording as NAO_MARCADO_COMO_DELIVERY without the final period; they are separate
        /// constants, so editing one leaves the other unchanged.
        /// </summary>
        public const string PEDIDO_MARCADO_DELIVERY = "O pedido não está marcado para delivery";

        public const string TAXA_DELIVERY_ZERADA = "Taxa de delivery já está zerada";

        public const string SEM_ITEM_PARA_DELIVERY = "Antes de marcar o movimento como delivery é necessário lançar ao menos um produto";

        public const string NAO_PERMITE_DELIVERY_GOURMET_TIPO_LANCAMENTO = "Terminal tipo lançamento não permite Delivery";
        /// <summary>
        /// Refers to splitting a table (desmembramento de mesa), during which delivery cannot be
        /// set.
        /// </summary>
        public const string NaoPermiteDefinirDeliveryNoDesmembramento = "Não permite definir Delivery durante o desmebramento de mesa.";
    }
}
