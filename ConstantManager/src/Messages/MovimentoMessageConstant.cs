/*
 * Texts for sale movements: delivery dispatch, reservations, effectuating and undoing sales and
 * tables, and recalculation notices. Questions end in '?', progress texts end in '.' or '...', and
 * none carries a log prefix.
 */
namespace ConstantManager.Messages
{
    public class MovimentoMessageConstant
    {
        public const string EFETIVANDO_ENTREGAS_DELIVERY = "Efetivando entregas...";
        /// <summary>
        /// Asked when some selected orders are already dispatched, so the user decides whether to
        /// dispatch them again.
        /// </summary>
        public const string DESPACHAR_DELIVERY_NOVAMENTE = "Um ou mais dos pedidos selecionados já constam como despachados. Deseja despacha-los novamente?";
        public const string MOVIMENTO_ATUALIZADO = "Movimento atualizado";
        /// <summary>
        /// Reports that a TEF card operation was already completed.
        /// </summary>
        public const string OPERACAO_TEF_JA_EFETIVADA = "Operação TEF já foi efetivada";
        public const string GERANDO_RETORNO_RESERVA = "Gerando retorno de reserva.";
        public const string GERANDO_BAIXA_RESERVA = "Gerando baixa de reserva.";
        public const string RESERVA_TO_VENDA = "Transforamando reserva em venda.";
        public const string DESEFETIVAR_VENDA = "Deseja desefetivar essa venda?";
        public const string DESEFETIVADO_SUCESSO = "Movimento desefetivado com sucesso.";
        /// <summary>
        /// Explains an automatic recalculation after the price validity dates have passed, unlike
        /// MovimentoRecalculado, which only reports that a recalculation happened.
        /// </summary>
        public const string MOVIMENTO_RECALCULADO = "Itens foram recalculados pois ultrapassou a data de validade dos preços.";
        public const string MOVIMENTO_REMOVIDO = "Movimento removido";
        public const string EfetivandoFinanceiro = "Efetivando financeiro....";
        public const string DesefetivarMesa = "Deseja desefetivar essa mesa?";
        public const string MovimentoRecalculado = "Movimento recalculado";
        public const string CarregandoMovimento = "Carregando movimento...";
        public const string EfetivadoSucesso = "Movimento efetivado com sucesso.";
        public const string FacaConferenciaParaVerItens = "Faça uma conferência para ver os itens.";
        public const string ImpostoRecalculado = "Imposto recalculado.";

    }
}
