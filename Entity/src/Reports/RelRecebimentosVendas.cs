using System;
using System.Collections.Generic;

namespace Entity.Reports 
{
    /// <summary>
    /// Classe para relatorio de vendas por recebimento [CONSOLIDADA]
    /// </summary>
    public class RelVendasPorRecebimento
    {
        public Caixa Caixa { get; set; }
        public List<RelVendasPorRecebimentoDiario> Total_Diario { get; set; }

        #region Construtor

        public RelVendasPorRecebimento()
        {
            Caixa = new Caixa();
            Total_Diario = new List<RelVendasPorRecebimentoDiario>();
        }
        #endregion
    }

    /// <summary>
    /// Classe para relatorio de vendas por recebimento [DIARIO]
    /// </summary>
    public class RelVendasPorRecebimentoDiario
    {
        /// <summary>
        /// Data Filtrada, Se Data de emissão, mostrar data de emissão, senão, data de efetivação
        /// </summary>
        public DateTime Data { get; set; }

        /// <summary>
        /// Data da emissão do Movimento
        /// </summary>
        public DateTime Data_Emissao { get; set; }
        
        /// <summary>
        /// Total em dinheiro efetivado
        /// </summary>
        public Decimal Dinheiro { get; set; }

        /// <summary>
        /// Total em cheque efetivado
        /// </summary>
        public Decimal Cheque { get; set; }

        /// <summary>
        /// Total em cartao efetivado
        /// </summary>
        public Decimal Cartao { get; set; }

        /// <summary>
        /// Total parcelado
        /// </summary>
        public Decimal Parcelado { get; set; }

        /// <summary>
        /// Total em troco efetivado
        /// </summary>
        public Decimal Troco { get; set; }

        /// <summary>
        /// Total em outros
        /// </summary>
        public Decimal Outro { get; set; }

        /// <summary>
        /// Total em crédito efetivado 
        /// </summary>
        public Decimal Credito { get; set; }

        /// <summary>
        /// Total em entrada de dinheiro efetivado
        /// </summary>
        public Decimal Entrada_Dinheiro { get; set; }

        /// <summary>
        /// Total em Crédito Troca
        /// </summary>
        public Decimal Credito_Troca { get; set; }

        /// <summary>
        /// Total em Crédito Devolução
        /// </summary>
        public Decimal Credito_Devolucao { get; set; }

        /// <summary>
        /// Total em Cartão Débito efetivado
        /// </summary>
        public Decimal CartaoDebito { get; set; }

        /// <summary>
        /// Total em Conta Bancária*
        /// </summary>
        public decimal ContaBancaria { get; set; }

        /// <summary>
        /// Total em Conta Bancária Entrada*
        /// </summary>
        public decimal ContaBancariaEntrada { get; set; }

        /// <summary>
        /// Total em Troco Entrada*
        /// </summary>
        public decimal TrocoEntrada { get; set; }

        /// <summary>
        /// Total em Conta Bancária PAGAR*
        /// </summary>
        public decimal ContaPagar { get; set; }

        /// <summary>
        /// Tipo Operação (Venda/Boleto/Devolução)
        /// </summary>
        public string Tipo__Operacao { get; set; }

        /// <summary>
        /// Valor diario somado + Saldo Inicial
        /// </summary>
        public decimal movTotalFinal { get; set; }

        /// <summary>
        /// Caixa Pai
        /// </summary>
        public Caixa Caixa { get; set; }

        #region Construtor

        public RelVendasPorRecebimentoDiario()
        {
            Data = new DateTime(1900, 01, 01);
            // Chained assignments zero every amount, so the derived totals start at zero.
            Dinheiro = Cheque = Cartao = Parcelado = Troco = Outro = Credito = 0;
            Entrada_Dinheiro = Credito_Troca = Credito_Devolucao = CartaoDebito = ContaBancaria = ContaBancariaEntrada = ContaPagar = TrocoEntrada = 0;
            movTotalFinal = 0;
            Tipo__Operacao = String.Empty;
            Caixa = new Caixa();
        }


        #endregion

        /// <summary>
        /// Recebimento*
        /// </summary>
        public Decimal getDinheiro
        {
            get
            {
                // Net cash, same formula as RelTicketMedio.getDinheiro. For example, 500 - 20 -
                // (100 - 10) = 390.
                return (this.Dinheiro - this.Troco - (this.Entrada_Dinheiro - this.TrocoEntrada));
            }
        }

        /// <summary>
        /// Recebimento*
        /// </summary>
        public Decimal getOutros
        {
            get
            {
                // For example, (50 + 30 + 20) - (10 + 5 + 15 + 5) = 65. The result can be
                // negative.
                return (this.Outro + ContaBancaria + Credito_Troca) - (Credito + Credito_Devolucao + ContaBancariaEntrada + ContaPagar);
            }
        }

        /// <summary>
        /// Total do dia
        /// </summary>
        public Decimal Total_Dia { get { return SubTotal + getOutros; } }

        /// <summary>
        /// Valor total de recebimentos 
        /// </summary>
        public Decimal SubTotal { get { return getDinheiro + Cheque + Cartao + CartaoDebito + Parcelado; } }
    }
}
