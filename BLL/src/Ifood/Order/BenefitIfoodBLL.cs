/*
 * Books an order's benefits against a Movimento. For each benefit aimed at the restaurant, iFood's
 * share becomes a payment in the configured coupon form and the merchant's share is spread over
 * the products as a discount; delivery-fee benefits book only iFood's share, also as a coupon
 * payment. Afterwards, every product left at zero or below goes through
 * resetValorUnitarioParaUmCentavo, and one cent per such product is booked as a payment in the
 * configured cash form.
 */
using ApiIfood.Responses.Order;
using Entity;
using Util.Extensions;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Ifood.Order {
    public class BenefitIfoodBLL {

        public static void parseBenefits(Movimento movimento, List<OrderBenefit> benefits) {
            // Benefits with a zero value are skipped, so they produce neither a payment nor a
            // discount.
            foreach (OrderBenefit benefit in benefits.Where(i => i.value.isNotZero())) {
                // Restaurant discounts: the marketplace's share is booked as a payment in the
                // coupon form; the merchant's share is spread over the products.
                if (benefit.target.Equals(OrderBenefit.TARGET.RESTAURANT.toStringDescription())) {
                    //PAGAMENTO PELO IFOOD
                    if (benefit.sponsorshipValues.IFOOD.isNotZero()) {
                        MovimentoBLL.efetuaPagamento(movimento, Movimento_Financeiro.TIPO.VENDA,
                            false, false, false, Login.get.Bridge.FormaPagamentoIfoodCupom, benefit.sponsorshipValues.IFOOD, true);
                        //PAGAMENTO PELA EMPRESA
                    }
                    if (benefit.sponsorshipValues.MERCHANT.isNotZero()) {
                        decimal benefitValue = benefit.sponsorshipValues.MERCHANT;
                        // The rate is the merchant's share over the products total; for example,
                        // 5.00 off a 50.00 product total gives 0.10.
                        decimal percentualBenefit = benefitValue / movimento.Total_Produtos;
                        MovimentoBLL.diluirDesconto(movimento, percentualBenefit, benefitValue);
                    }
                } else if (benefit.target.Equals(OrderBenefit.TARGET.DELIVERY_FEE.toStringDescription())) {
                    // Any merchant share of a delivery-fee benefit is not booked here.
                    if (benefit.sponsorshipValues.IFOOD.isNotZero()) {
                        MovimentoBLL.efetuaPagamento(movimento, Movimento_Financeiro.TIPO.VENDA, false, false, false,
                            Login.get.Bridge.FormaPagamentoIfoodCupom, benefit.sponsorshipValues.IFOOD, true);
                    }
                }
            }
            // With three products at zero or below, each is reset and a single 0.03 cash payment
            // is booked.
            if (movimento.ProdutosOnlyEntradaSaida.Any(i => i.Valor_Final.isLessThanEqualToZero())) {
                Int32 totalProdutosZerados = movimento.ProdutosOnlyEntradaSaida.Where(i => i.Valor_Final.isLessThanEqualToZero()).Count();
                foreach (Movimento_Produto prod in movimento.ProdutosOnlyEntradaSaida.Where(i => i.Valor_Final.isLessThanEqualToZero())) {
                    prod.resetValorUnitarioParaUmCentavo();
                }
                // This check runs after the products have been reset but before the payment is
                // booked.
                if (Login.get.Bridge.FormaPagamentoIfoodDinheiro.Ide.isEmpty()) throw new ExceptionFP("Com valor zerado mas sem forma de dinheiro configurada no Bridge.");
                MovimentoBLL.efetuaPagamento(movimento, Movimento_Financeiro.TIPO.VENDA, false, false, false,
                    Login.get.Bridge.FormaPagamentoIfoodDinheiro, totalProdutosZerados * 0.01M, true);
            }
        }
    }
}
