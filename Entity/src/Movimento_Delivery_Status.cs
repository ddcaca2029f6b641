/*
 * Holds one delivery status entry of a movement and defines the status codes, query filters and UI
 * filters used around delivery orders. DELIVERY_STATUS has nineteen distinct numbered states,
 * followed by aliases that reuse those numbers, so status ints coming from different sources map
 * onto the same state. The entry keeps its state as a plain int in Status_Delivery. The is...
 * predicates compare that int with enum values, and acknowledgmetIfoodWaiting turns the current
 * state into an event code.
 */
namespace Entity
{
    using Util.Extensions;
    using System;

    [Serializable]
    public class Movimento_Delivery_Status
    {

        /// <summary>
        /// Base members are numbered implicitly from 0 in declaration order (PREPARACAO 1, BAIXA 4,
        /// CHEGOU_DESTINO 18). Stored Status_Delivery values depend on these numbers, so a new
        /// state must go after CHEGOU_DESTINO to leave existing values unchanged.
        /// </summary>
        public enum DELIVERY_STATUS
        {
            [System.ComponentModel.Description("Sem Delivery")]
            SEM_DELIVERY = 0,
            [System.ComponentModel.Description("Em preparação")]
            PREPARACAO,
            [System.ComponentModel.Description("Pronto para entrega")]
            PRONTO_PARA_ENTREGA,
            [System.ComponentModel.Description("Saiu para entrega")]
            SAIU_PARA_ENTREGA,
            [System.ComponentModel.Description("Baixa delivery")]
            BAIXA,
            [System.ComponentModel.Description("Cancelado")]
            CANCELADO,
            [System.ComponentModel.Description("Pendente")]
            AGUARDANDO_CONFIRMACAO,
            [System.ComponentModel.Description("Pendente cancelar")]
            AGUARDANDO_CANCELAMENTO,
            [System.ComponentModel.Description("Solicitando cancelar")]
            SOLICITANDO_CANCELAMENTO,
            [System.ComponentModel.Description("Falha cancelamento")]
            FALHA_CANCELAMENTO,
            [System.ComponentModel.Description("Solicitado cancelar")]
            SOLICITADO_CANCELAMENTO_CLIENTE,
            [System.ComponentModel.Description("Cancelamento aceito")]
            ACEITO_CANCELAMENTO_CLIENTE,
            [System.ComponentModel.Description("Cancelamento recusado")]
            RECUSADO_CANCELAMENTO_CLIENTE,
            [System.ComponentModel.Description("Aguardando retirada")]
            AGUARDANDO_RETIRADA,
            [System.ComponentModel.Description("Confirmado")]
            CONFIRMADO,
            [System.ComponentModel.Description("Encaminhado ao delivery")]
            ENCAMINHADA_DELIVERY,
            [System.ComponentModel.Description("Aguardando entregador")]
            AGUARDANDO_ENTREGADOR,
            [System.ComponentModel.Description("Entregador designado")]
            ENTREGADOR_DESIGNADO,
            [System.ComponentModel.Description("Chegou ao destino")]
            CHEGOU_DESTINO,
            // Spellings of the delivery screens and integrations.
            [System.ComponentModel.Description("Sem Delivery")] NENHUM = SEM_DELIVERY,
            /// <summary>
            /// Every alias is assigned explicitly, so aliases never advance the implicit numbering.
            /// Each alias repeats its target's Description, because Enum.ToString does not
            /// guarantee which of several equal names it returns; the label stays the same
            /// whichever name is picked.
            /// </summary>
            [System.ComponentModel.Description("Sem Delivery")] NORMAL = SEM_DELIVERY,
            [System.ComponentModel.Description("Sem Delivery")] INDEFINIDO = SEM_DELIVERY,
            [System.ComponentModel.Description("Em preparação")] EM_PREPARO = PREPARACAO,
            [System.ComponentModel.Description("Em preparação")] EM_PREPARACAO = PREPARACAO,
            [System.ComponentModel.Description("Em preparação")] Preparo = PREPARACAO,
            [System.ComponentModel.Description("Em preparação")] F_ENTREGA_EM_ABERTO = PREPARACAO,
            [System.ComponentModel.Description("Em preparação")] F_ENTREGA_IMPRESSO_CHAPA = PREPARACAO,
            [System.ComponentModel.Description("Pronto para entrega")] PRONTO = PRONTO_PARA_ENTREGA,
            [System.ComponentModel.Description("Pronto para entrega")] PRONTO_ENTREGA = PRONTO_PARA_ENTREGA,
            [System.ComponentModel.Description("Saiu para entrega")] EM_ROTA = SAIU_PARA_ENTREGA,
            [System.ComponentModel.Description("Saiu para entrega")] EM_ENTREGA = SAIU_PARA_ENTREGA,
            [System.ComponentModel.Description("Saiu para entrega")] Saiu_para_Entrega = SAIU_PARA_ENTREGA,
            [System.ComponentModel.Description("Saiu para entrega")] F_ENTREGA_SAIUENTREGA = SAIU_PARA_ENTREGA,
            [System.ComponentModel.Description("Baixa delivery")] ENTREGUE = BAIXA,
            [System.ComponentModel.Description("Baixa delivery")] BAIXADO = BAIXA,
            [System.ComponentModel.Description("Baixa delivery")] ENTREGA_REALIZADA = BAIXA,
            [System.ComponentModel.Description("Baixa delivery")] Pedido_Entregue = BAIXA,
            [System.ComponentModel.Description("Baixa delivery")] F_ENTREGA_ENTREGUE = BAIXA,
            [System.ComponentModel.Description("Pendente")] CONFIRMACAO = AGUARDANDO_CONFIRMACAO,
            [System.ComponentModel.Description("Pendente")] F_ENTREGA_INSERIDO_NOVO = AGUARDANDO_CONFIRMACAO,
            [System.ComponentModel.Description("Solicitando cancelar")] SOLICITANDO_CANCELAR = SOLICITANDO_CANCELAMENTO,
            [System.ComponentModel.Description("Solicitando cancelar")] F_ENTREGA_CANCELAMENTO_SOLIC_LOJA = SOLICITANDO_CANCELAMENTO,
            [System.ComponentModel.Description("Solicitado cancelar")] F_ENTREGA_CANCELAMENTO_SOLIC_CLIENTE = SOLICITADO_CANCELAMENTO_CLIENTE,
            [System.ComponentModel.Description("Aguardando retirada")] AGUARDANDO_CONFIRMACAO_RETIRADA = AGUARDANDO_RETIRADA,
            // Gourmet's order lists: a new order waits for confirmation, an accepted one is
            // confirmed, a finished one is settled.
            [System.ComponentModel.Description("Pendente")] NOVO = AGUARDANDO_CONFIRMACAO,
            /// <summary>
            /// ACEITO maps to CONFIRMADO (14), not to PREPARACAO, so an accepted order does not
            /// satisfy isPreparacao.
            /// </summary>
            [System.ComponentModel.Description("Confirmado")] ACEITO = CONFIRMADO,
            [System.ComponentModel.Description("Baixa delivery")] FINALIZADO = BAIXA,
            [System.ComponentModel.Description("Saiu para entrega")] em_transito = SAIU_PARA_ENTREGA
        };


        public enum FILTRO_QUERY
        {
            NONE,
            TODOS,
            TODOS_E_BAIXADOS,
            TODOS_E_CANCELADOS,
            // Views of the order queue (listPedidosEmEspera); an added order shows in the plain queue.
            PRODUCAO,
            PRONTO,
            ENTREGA,
            PEDIDO_ADICIONADO = TODOS,
            // Gourmet's delivery lists: the settled or the cancelled orders with the rest.
            BAIXADOS = TODOS_E_BAIXADOS, FINALIZADOS = TODOS_E_BAIXADOS, CANCELADOS = TODOS_E_CANCELADOS
        };

        /// <summary>
        /// Numbered 0 to 7, with other names folded onto them; e.g. NOVOS equals CONFIRMACAO (6)
        /// and ACEITOS equals PREPARACAO (1).
        /// </summary>
        public enum FILTRO_UI
        {
            TODOS,
            PREPARACAO,
            PRONTOS,
            ENTREGA,
            BAIXADOS,
            CANCELADOS,
            CONFIRMACAO,
            CANCELAMENTO,
            // Gourmet's filter buttons.
            BAIXADO = BAIXADOS, FINALIZADOS = BAIXADOS, CANCELADO = CANCELADOS,
            PRONTODELIVERY = PRONTOS, SAIUDELIVERY = ENTREGA, SAIU_PARA_ENTREGA = ENTREGA,
            NOVOS = CONFIRMACAO, ACEITOS = PREPARACAO
        };

        /// <summary>
        /// Two tile states, each with an upper-case Portuguese label in its Description.
        /// </summary>
        public enum DELIVERY_STATUS_FOR_TILE
        {
            [System.ComponentModel.Description("DISPONÍVEL")]
            DISPONIVEL,
            [System.ComponentModel.Description("EM TRÂNSITO")]
            TRANSITO
        };

        public Guid Ide { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Links the entry to its movement by Guid, separately from the Movimento object property.
        /// </summary>
        public Guid Movimento__Ide { get; set; }
        /// <summary>
        /// Holds a DELIVERY_STATUS value as an int; Status below is a separate int that none of the
        /// predicates here read.
        /// </summary>
        public int Status_Delivery { get; set; }
        public DateTime Data { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        public bool PendenteIfood { get; set; }

        /// <summary>
        /// Starts the Guids empty, both statuses at 0 (SEM_DELIVERY for Status_Delivery) and both
        /// dates at a fixed early date, and creates a Movimento so that property is non-null.
        /// </summary>
        public Movimento_Delivery_Status()
        {
            Ide = Guid.Empty;
            Movimento__Ide = Guid.Empty;
            Status_Delivery = 0;
            Data = new DateTime(1900, 1, 1);
            Data_Alteracao = new DateTime(1900, 1, 1);
            Status = 0;
            PendenteIfood = false;
            Movimento = new Movimento();
        }

        public Movimento Movimento { get; set; }

        /// <summary>
        /// Each predicate compares the stored int with one base value, so a status written through
        /// any alias of that value matches as well; e.g. a value saved as EM_PREPARO is 1 and makes
        /// isPreparacao true.
        /// </summary>
        public bool isPreparacao() => Status_Delivery.Equals(DELIVERY_STATUS.PREPARACAO.toInt());

        public bool isProntoPraEntrega() => Status_Delivery.Equals(DELIVERY_STATUS.PRONTO_PARA_ENTREGA.toInt());

        public bool isAguardandoRetirada() => Status_Delivery.Equals(DELIVERY_STATUS.AGUARDANDO_RETIRADA.toInt());

        public bool isSaiuPraEntrega() => Status_Delivery.Equals(DELIVERY_STATUS.SAIU_PARA_ENTREGA.toInt());

        public bool isBaixado() => Status_Delivery.Equals(DELIVERY_STATUS.BAIXA.toInt());

        public bool isCancelado() => Status_Delivery.Equals(DELIVERY_STATUS.CANCELADO.toInt());

        public bool isAguardandoConfirmacao() => Status_Delivery.Equals(DELIVERY_STATUS.AGUARDANDO_CONFIRMACAO.toInt());

        public bool isAguardandoCancelamento() => Status_Delivery.Equals(DELIVERY_STATUS.AGUARDANDO_CANCELAMENTO.toInt());

        public bool isSolicitandoCancelamento() => Status_Delivery.Equals(DELIVERY_STATUS.SOLICITANDO_CANCELAMENTO.toInt());

        /// <summary>
        /// Maps the current state to a TIPO_EVENTO code: preparation gives CONFIRMED, out for
        /// delivery gives DISPATCHED, awaiting pickup gives READY_TO_DELIVER, and a cancellation
        /// being requested gives CANCELLATION_REQUESTED.
        /// </summary>
        public int acknowledgmetIfoodWaiting()
        {
            if (isPreparacao())
                return TIPO_EVENTO.CONFIRMED.toInt();
            else
            if (isSaiuPraEntrega())
                return TIPO_EVENTO.DISPATCHED.toInt();
            else
            if (isAguardandoRetirada())
                return TIPO_EVENTO.READY_TO_DELIVER.toInt();
            else
            if (isSolicitandoCancelamento())
                return TIPO_EVENTO.CANCELLATION_REQUESTED.toInt();

            // Any other state, such as BAIXA, CANCELADO or CONFIRMADO, falls through to the NONE
            // code.
            return TIPO_EVENTO.NONE.toInt();
        }

    }
}
