/*
 * Records each iFood order payment as a financial entry of the Movimento, using a payment form
 * chosen from those configured in Login.get.Bridge.
 */
using System.Collections.Generic;
using Entity;
using Entity.Configs;
using Util.Extensions;
using Util.Exceptions;
using ApiIfood.Responses.Order;

namespace BLL.Ifood.Order {
    public class PaymentIfoodBLL {
        #region Métodos Estáticos

        public static void parsePaymentsToMovimentoFinanceiro(Movimento movimento, List<OrderPayment> payments) {
            foreach (var payment in payments) {
                var formaPagamento = selectFormaPagamento(payment);
                // When changeFor is positive, it is the amount handed over and troco is the
                // change: value 40 with changeFor 50 records 50 with troco 10. Otherwise value
                // itself is recorded.
                var troco = payment.changeFor - payment.value;

                MovimentoBLL.efetuaPagamento(movimento, Movimento_Financeiro.TIPO.FOOD_DELIVERY, false, false, false, formaPagamento, payment.changeFor.isGreaterThanZero() ? payment.changeFor : payment.value, true, troco);
            }
        }

        /// <summary>
        /// Checks payment kinds in a fixed order and returns the first matching form whose Ide is
        /// set. A match whose form is unset falls through to the generic form, and if that is also
        /// unset an ExceptionFP stops the import.
        /// </summary>
        private static FormaPagamento selectFormaPagamento(OrderPayment payment) {
			if (payment.isIfoodOnline() && Login.get.Bridge.FormaPagamentoIfoodOnline.Ide.isNotEmpty())
				return Login.get.Bridge.FormaPagamentoIfoodOnline;
			
			if (payment.isCashOffline() && Login.get.Bridge.FormaPagamentoIfoodDinheiro.Ide.isNotEmpty())
				return Login.get.Bridge.FormaPagamentoIfoodDinheiro;
			
			if (payment.isCreditOffline() && Login.get.Bridge.FormaPagamentoIfoodCredito.Ide.isNotEmpty())
				return Login.get.Bridge.FormaPagamentoIfoodCredito;
			
			if (payment.isDebitOffline() && Login.get.Bridge.FormaPagamentoIfoodDebito.Ide.isNotEmpty())
				return Login.get.Bridge.FormaPagamentoIfoodDebito;
			
			if (Login.get.Bridge.FormaPagamentoIfoodOutros.Ide.isNotEmpty())
				return Login.get.Bridge.FormaPagamentoIfoodOutros;
			
			throw new ExceptionFP("Preencha as formas de pagamento para o módulo do IFood.");
		}

        #endregion Métodos Estáticos
    }
}
