/*
 * Holds one row of the average ticket report: per payment kind it carries a value and a count,
 * plus a final value, count and payment type for the consolidated view. The net-cash and net-other
 * getters combine inflows and outflows in the same way for values and for counts. MediaFinal
 * divides the final value by the final count. The second constructor runs the default one first,
 * then overwrites the four fields a summary row needs.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Util.Extensions;
using Util;

namespace Entity.Reports
{
    /// <summary>
    /// Classe para relatorio de tickets medios
    /// </summary>
    [Serializable()]
    public class RelTicketMedio
    {
        #region Propriedades

        public DateTime Data { get; set; }
        public String Tipo__Operacao { get; set; }
        public Decimal Dinheiro { get; set; }
        public Decimal Cheque { get; set; }
        public Decimal Cartao { get; set; }
        public Decimal Parcelado { get; set; }
        public Decimal Troco { get; set; }
        public Decimal Outro { get; set; }
        public Decimal Credito { get; set; }
        public Decimal Entrada_Dinheiro { get; set; }
        public Decimal Credito_Troca { get; set; }
        public Decimal Credito_Devolucao { get; set; }
        public Decimal CartaoDebito { get; set; }
        public decimal ContaBancaria { get; set; }
        public decimal ContaBancariaEntrada { get; set; }
        public decimal TrocoEntrada { get; set; }
        public decimal ContaPagar { get; set; }
        /// <summary>
        /// Each Qtd field counts the entries behind the matching value field. For example,
        /// QtdCheque pairs with Cheque.
        /// </summary>
        public int QtdDinheiro { get; set; }
        public int QtdCheque { get; set; }
        public int QtdCartao { get; set; }
        public int QtdParcelado { get; set; }
        public int QtdTroco { get; set; }
        public int QtdOutro { get; set; }
        public int QtdCredito { get; set; }
        public int QtdEntrada_Dinheiro { get; set; }
        public int QtdCredito_Troca { get; set; }
        public int QtdCredito_Devolucao { get; set; }
        public int QtdCartaoDebito { get; set; }
        public int QtdContaBancaria { get; set; }
        public int QtdContaBancariaEntrada { get; set; }
        public int QtdTrocoEntrada { get; set; }
        public int QtdContaPagar { get; set; }
        /// <summary>
        /// ValorFinal and QtdFinal are the pair MediaFinal divides. They are filled separately from
        /// the per-kind fields.
        /// </summary>
        public Decimal ValorFinal { get; set; }
        public int QtdFinal { get; set; }
        public TIPO_RECEBIMENTO TipoRecebimento { get; set; }

        #endregion

        /// <summary>
        /// Base members run from NONE = 0 through OUTROS = 6. The explicit 7, 8 and 9 continue
        /// after OUTROS without colliding with it.
        /// </summary>
        public enum TIPO_RECEBIMENTO
        {
            [Description("")]
            NONE,
            [Description("Dinheiro")]
            DINHEIRO,
            [Description("Cheque")]
            CHEQUE,
            [Description("Cartão de Crédito")]
            CARTAO_CREDITO,
            [Description("Cartão de Débito")]
            CARTAO_DEBITO,
            [Description("Parcelado")]
            PARCELADO,
            [Description("Outros")]
            OUTROS,
            /// <summary>
            /// CARTAO, Dinheiro, CartaoDebito and PeloVencimento are aliases that share a value
            /// with an earlier member. Each carries the same Description text as the member whose
            /// value it shares.
            /// </summary>
            [Description("Cartão de Crédito")]
            CARTAO = CARTAO_CREDITO,
            [Description("Dinheiro")] Dinheiro = DINHEIRO,
            [Description("Cartão de Débito")] CartaoDebito = CARTAO_DEBITO,
            [Description("Parcelado")] PeloVencimento = PARCELADO,
            // Kinds the report has no row for yet; the card view shows 0.00 for them.
            [Description("PIX manual")] PIX_Manual = 7,
            [Description("PIX automático")] PIX_Automatico = 8,
            [Description("Crédito na loja")] CreditoNaLoja = 9,
        }

        /// <summary>
        /// Sets every field explicitly. Data comes from Tool.getDefaultDateTime rather than
        /// DateTime's default, and TipoRecebimento starts at NONE.
        /// </summary>
        public RelTicketMedio()
        {
            this.Data = Util.Tool.getDefaultDateTime();
            this.Tipo__Operacao = String.Empty;
            this.Dinheiro = Decimal.Zero;
            this.Cheque = Decimal.Zero;
            this.Cartao = Decimal.Zero;
            this.Parcelado = Decimal.Zero;
            this.Troco = Decimal.Zero;
            this.Outro = Decimal.Zero;
            this.Credito = Decimal.Zero;
            this.Entrada_Dinheiro = Decimal.Zero;
            this.Credito_Troca = Decimal.Zero;
            this.Credito_Devolucao = Decimal.Zero;
            this.CartaoDebito = Decimal.Zero;
            this.ContaBancaria = Decimal.Zero;
            this.ContaBancariaEntrada = Decimal.Zero;
            this.ContaPagar = Decimal.Zero;
            this.TrocoEntrada = Decimal.Zero;
            this.QtdDinheiro = 0;
            this.QtdCheque = 0;
            this.QtdCartao = 0;
            this.QtdParcelado = 0;
            this.QtdTroco = 0;
            this.QtdOutro = 0;
            this.QtdCredito = 0;
            this.QtdEntrada_Dinheiro = 0;
            this.QtdCredito_Troca = 0;
            this.QtdCredito_Devolucao = 0;
            this.QtdCartaoDebito = 0;
            this.QtdContaBancaria = 0;
            this.QtdContaBancariaEntrada = 0;
            this.QtdTrocoEntrada = 0;
            this.QtdContaPagar = 0;
            this.ValorFinal = Decimal.Zero;
            this.QtdFinal = 0;
            this.TipoRecebimento = RelTicketMedio.TIPO_RECEBIMENTO.NONE;
        }

        /// <summary>
        /// The `: this()` chain zeroes every other field first, so a summary row built this way has
        /// all per-kind fields at 0.
        /// </summary>
        public RelTicketMedio(DateTime data, TIPO_RECEBIMENTO tipoRecebimento, Decimal valorFinal, Int32 qtdFinal) : this()
        {
            this.Data = data;
            this.TipoRecebimento = tipoRecebimento;
            this.ValorFinal = valorFinal;
            this.QtdFinal = qtdFinal;
        }

        /// <summary>
        /// Net cash is cash received minus change, less the cash entries net of their change. For
        /// example, Dinheiro 100, Troco 10, Entrada_Dinheiro 30 and TrocoEntrada 5 give 100 - 10 -
        /// 25 = 65.
        /// </summary>
        public Decimal getDinheiro
        {
            get
            {
                return this.Dinheiro - this.Troco - (this.Entrada_Dinheiro - this.TrocoEntrada);
            }
        }

        /// <summary>
        /// Count version of getDinheiro. Here QtdTroco takes no part, and only entries net of their
        /// change are subtracted. For example, 12 - (4 - 1) = 9.
        /// </summary>
        public int getQtdDinheiro
        {
            get
            {
                return this.QtdDinheiro - (this.QtdEntrada_Dinheiro - this.QtdTrocoEntrada);
            }
        }

        /// <summary>
        /// Adds other, bank account and exchange credit, then subtracts credit, return credit, bank
        /// account entries and payables. For example, 20 + 10 + 5 - (8 + 2 + 0 + 0) = 25.
        /// </summary>
        public Decimal getOutros
        {
            get
            {
                return (this.Outro + ContaBancaria + Credito_Troca) - (Credito + Credito_Devolucao + ContaBancariaEntrada + ContaPagar);
            }
        }

        /// <summary>
        /// Applies the same sign pattern as getOutros to the Qtd fields, so the result can be
        /// negative when outflow counts dominate.
        /// </summary>
        public int getQtdOutros
        {
            get
            {
                return (this.QtdOutro + QtdContaBancaria + QtdCredito_Troca) - (QtdCredito + QtdCredito_Devolucao + QtdContaBancariaEntrada + QtdContaPagar);
            }
        }

        public string getTipoRecebimento
        {
            // Label text comes from the member's Description attribute through the Util extension.
            // NONE maps to an empty description.
            get { return TipoRecebimento.toStringDescription(); }
        }

        /// <summary>
        /// Returns zero instead of dividing by zero when there is no count. For example, ValorFinal
        /// 150 and QtdFinal 3 give 50.
        /// </summary>
        public decimal MediaFinal { get { return QtdFinal != 0 ? ValorFinal / QtdFinal : Decimal.Zero; } }
    }
}
