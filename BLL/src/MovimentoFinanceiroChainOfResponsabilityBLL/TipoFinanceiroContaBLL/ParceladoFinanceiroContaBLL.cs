/*
 * For an installment payment, makes the entry a receivable with the payment's Tipo_Parcelamento
 * and saves it; otherwise it defers to the inherited handler.
 */
using BLL.MovimentoFinanceiroChainOfResponsabilityBLL;
using Entity;
using Util.Extensions;

namespace BLL.MovimentoFinanceiroChainOfResponsabilityBLL.TipoFinanceiroContaBLL {
    public class ParceladoFinanceiroContaBLL : FinanceiroContaHandler {

        public override void handler(Movimento_Financeiro movimentoFinanceiro, Movimento movimento, Financeiro_Conta financeiroConta, Financeiro_Caixa financeiroCaixa) {
            if (movimentoFinanceiro.isParcelado()) {
                financeiroConta.Tipo = Financeiro_Conta.TIPO.Conta_A_Receber.toStringDescription();
                financeiroConta.Tipo_Conta = movimentoFinanceiro.Tipo_Parcelamento;
                financeiroConta.Plano_Conta.Codigo = movimentoFinanceiro.isFinalidadeFrete() ? movimentoFinanceiro.CodContaFrete : Financeiro_Conta.Plano_Conta__Padrao.VENDA_DE_MERCADORIA.toInt();
                // The entry is saved before gerarNossoNumero, which runs only when the entry is a
                // boleto once Tipo_Conta has been copied from Tipo_Parcelamento.
                Financeiro_ContaBLL.save(financeiroConta, false);
                if (financeiroConta.isBoleto())
                    Financeiro_ContaBLL.gerarNossoNumero(financeiroConta);
            }
            else {
                base.handler(movimentoFinanceiro, movimento, financeiroConta, financeiroCaixa);
            }
        }
    }
}
