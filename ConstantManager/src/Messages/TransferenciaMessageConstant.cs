/*
 * Status texts for transfers, plus three format strings that describe an action taken on a
 * transfer.
 */
namespace ConstantManager.Messages
{
    public class TransferenciaMessageConstant
    {
        public const string TransferenciaEfetivada = "Transferência efetivada.";
        public const string TransferenciaConfirmada = "Transferência confirmada.";
        public const string TransferenciaNaoEfetivada = "Transferência não efetivada.";
        public const string TransferenciaNaoConfirmada = "Transferência não confirmada.";

        /// <summary>
        /// Slot {0} is the transfer, {1} the origin branch and {2} the destination, so formatting
        /// with 15, "A" and "B" gives 'Efetivou a transferência 15 da filial A para B'.
        /// </summary>
        public const string TransferenciaDescricaoEfetivou = "Efetivou a transferência {0} da filial {1} para {2}";
        public const string TransferenciaDescricaoConfirmou = "Confirmou a transferência {0} da filial {1} para {2}";
        public const string TransferenciaDescricaoAutorizou = "Autorizou a transferência {0} da filial {1} para {2}";

        public const string Desefetivada = "Transferência desefetivada!";
    }
}
