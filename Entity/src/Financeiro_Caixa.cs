/*
 * Models one cash-register movement row: the amounts taken per payment form, the Filial, Caixa and
 * Funcionario it belongs to, a movement-type code and audit fields. The constructor gives every
 * reference, list and string a non-null default, and the lazy __Codigo accessors, the isX type
 * tests and the computed totals all lean on that. Before saving, setSaveProperties stamps audit
 * data unless bridge synchronisation is running. CopyTo copies a row shallowly by reflection.
 * TIPO_MOVIMENTACAO supplies the short Description codes that Tipo_Movimentacao is compared
 * against.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Financeiro_Caixa
    {
        /// <summary>
        /// Copies every property value of this row onto destino (references are shared, not cloned).
        /// </summary>
        public void CopyTo(Financeiro_Caixa destino)
        {
            // The accessor properties such as Caixa__Codigo pass these tests along with the
            // objects they wrap. After the copy, destino and this therefore hold the same Filial,
            // Caixa and Funcionario, so setting destino.Caixa__Codigo later also changes this row.
            // Read-only totals such as Parcelado_Total fail CanWrite and are skipped.
            foreach (var p in GetType().GetProperties())
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    p.SetValue(destino, p.GetValue(this));
        }

        public Guid Ide { get; set; }
        public Guid Movimento__Ide { get; set; }      
        public Filial Filial { get; set; }
        /// <summary>
        /// Reading or writing creates a Filial when the reference is null, so even the getter can
        /// change state. Caixa__Codigo and both Usuario_Caixa accessors follow the same pattern.
        /// </summary>
        public int Filial__Codigo
        {
            get
            {
                if (this.Filial == null) this.Filial = new Filial();
                return this.Filial.Codigo;
            }
            set
            {
                if (this.Filial == null) this.Filial = new Filial();
                this.Filial.Codigo = value;
            }
        }
        public Caixa Caixa { get; set; }
        public int Caixa__Codigo
        {
            get
            {
                if (this.Caixa == null) this.Caixa = new Caixa();
                return this.Caixa.Codigo;
            }
            set
            {
                if (this.Caixa == null) this.Caixa = new Caixa();
                this.Caixa.Codigo = value;
            }
        }
        public Funcionario Usuario_Caixa { get; set; }
        public int Usuario_Caixa__Codigo
        {
            get
            {
                if (this.Usuario_Caixa == null) this.Usuario_Caixa = new Funcionario();
                return this.Usuario_Caixa.Codigo;
            }
            set
            {
                if (this.Usuario_Caixa == null) this.Usuario_Caixa = new Funcionario();
                this.Usuario_Caixa.Codigo = value;
            }
        }
        public Guid Usuario_Caixa__Ide
        {
            get
            {
                if (this.Usuario_Caixa == null) this.Usuario_Caixa = new Funcionario();
                return this.Usuario_Caixa.Ide;
            }
            set
            {
                if (this.Usuario_Caixa == null) this.Usuario_Caixa = new Funcionario();
                this.Usuario_Caixa.Ide = value;
            }
        }
        public Int32 Movimento_Filial { get; set; }
        public int Movimento_Sequencia { get; set; }
        public String Tipo_Movimentacao { get; set; }
        /// <summary>
        /// Each test compares the stored code with one member's Description using String.Equals,
        /// which is ordinal and case-sensitive. An alias such as Venda yields the same code as
        /// VENDA. Tipo_Movimentacao must not be null; the constructor's String.Empty covers this
        /// unless a caller assigns null.
        /// </summary>
        public Boolean isDevolucao() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.DEVOLUCAO.toStringDescription()); }
        public Boolean isVenda() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.VENDA.toStringDescription()); }
        public Boolean isFechamentoCaixa() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.FECHAMENTO_CAIXA.toStringDescription()); }
        /// <summary>
        /// An empty or unknown code counts as not being a closing, so this returns true for it.
        /// </summary>
        public Boolean isNotFechamentoCaixa() { return !this.isFechamentoCaixa(); }
        public Boolean isMovimentacaoManual() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.MOVIMENTACAO_MANUAL.toStringDescription()); }
        public Boolean isNotMovimentacaoManual() { return !this.isMovimentacaoManual(); }
        public Boolean isAberturaCaixa() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.ABERTURA_CAIXA.toStringDescription()); }
        public Boolean isRecebimento() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.RECEBIMENTO.toStringDescription()); }
        public Boolean isTransferenciaEntrada() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.TRANSFERENCIA_ENTRADA.toStringDescription()); }
        public Boolean isTransferenciaSaida() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.TRANSFERENCIA_SAIDA.toStringDescription()); }
        public Boolean isCompra() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.COMPRA.toStringDescription()); }
        public Boolean isPagamento() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.PAGAMENTO.toStringDescription()); }
        public Boolean isRecebimentoFechamento() { return this.Tipo_Movimentacao.Equals(TIPO_MOVIMENTACAO.RECEBIMENTO_FECHAMENTO.toStringDescription()); }
        public DateTime Data { get; set; }
        public String Descricao { get; set; }
        public Decimal Dinheiro { get; set; }
        public Decimal Cheque { get; set; }
        public Decimal Cartao { get; set; }
        public Decimal Parcelamento_Boleto { get; set; }
        public Decimal Parcelamento_Carne { get; set; }
        public Decimal Parcelamento_Carteira { get; set; }
        public Decimal Outros { get; set; }
        public Decimal Troco { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public List<Guid> Financeiro_Conta__Pais { get; set; }
        public List<Guid> Financeiro_Conta__Filhos { get; set; }
        public Guid Caixa_MovIde { get; set; }
        public Financeiro_Caixa_Mov Caixa_Mov { get; set; }
        public String Machine_Name { get; set; }
        public String Versao { get; set; }
        public int Id { get; set; }
        public String Save_Machine_Mac { get; set; }
        public String Machine_Mac_Alteracao { get; set; }
        public String Machine_Name_Alteracao { get; set; }
        public Decimal Cartao_Credito { get; set; }
        public Decimal Cartao_Debito { get; set; }
        public Guid TokenBridge { get; set; }
        /// <summary>
        /// Stamps audit fields just before a save.
        /// </summary>
        public void setSaveProperties()
        {
            // While IsSyncBridge is true nothing is touched, so rows saved then keep the audit
            // values they already carry.
            if (!Login.get.IsSyncBridge)
            {
                this.Data_Alteracao = DateTime.Now;
                this.Versao = Login.get.AppVersion;
                // These three are filled only when isEmpty reports them empty, so the machine, MAC
                // and token of the first save are kept. The _Alteracao fields below are
                // overwritten on every save.
                if (this.Machine_Name.isEmpty()) this.Machine_Name = Login.get.Machine_Name;
                if (this.Save_Machine_Mac.isEmpty()) this.Save_Machine_Mac = Login.get.Machine_Mac;
                if (this.TokenBridge.isEmpty()) this.TokenBridge = Login.get.TokenBridge;
                this.Machine_Mac_Alteracao = Login.get.Machine_Mac;
                this.Machine_Name_Alteracao = Login.get.Machine_Name;
            }
        }


        /// <summary>
        /// Each alias after RECEBIMENTO_FECHAMENTO repeats both the number and the Description code
        /// of a primary member, so every name for one value maps to the same stored code. Keep the
        /// two equal when adding an alias.
        /// </summary>
        public enum TIPO_MOVIMENTACAO
        {
            [Description("MM")] MOVIMENTACAO_MANUAL = 0,
            [Description("VND")] VENDA = 1,
            [Description("ABR")] ABERTURA_CAIXA = 2,
            [Description("FEC")] FECHAMENTO_CAIXA = 3,
            [Description("REC")] RECEBIMENTO = 4,
            [Description("TRE")] TRANSFERENCIA_ENTRADA = 5,
            [Description("TRS")] TRANSFERENCIA_SAIDA = 6,
            [Description("DEV")] DEVOLUCAO = 7,
            [Description("COM")] COMPRA = 8,
            [Description("PAG")] PAGAMENTO = 9,
            [Description("RFC")] RECEBIMENTO_FECHAMENTO = 10,
            [Description("FEC")]
            Fechamento = FECHAMENTO_CAIXA,
            // Change handed back: the cash report leaves these lines out of its totals.
            [Description("TRO")] TROCO = 11,
            [Description("TRO")] Troco = TROCO,
            [Description("VND")] Venda = VENDA,
            [Description("REC")] Recebimento = RECEBIMENTO,
            [Description("ABR")] Fundo = ABERTURA_CAIXA,
            // Withdrawal (negative) or top-up (positive) entered by hand.
            [Description("MM")] RetiradaReforco = MOVIMENTACAO_MANUAL,
            [Description("ABR")] Abertura = ABERTURA_CAIXA,
            [Description("ABR")] AberturaCaixa = ABERTURA_CAIXA,
            [Description("MM")] SaidaTeclado = MOVIMENTACAO_MANUAL,
            [Description("MM")] EntradaTeclado = MOVIMENTACAO_MANUAL,
            [Description("TRS")] TransporteDeafaka = TRANSFERENCIA_SAIDA,
            [Description("TRE")] EntradaTransporteDeafaka = TRANSFERENCIA_ENTRADA,
            [Description("TRE")] TransferenciaCaixa = TRANSFERENCIA_ENTRADA,
            // The day's opening row of a continuous register, which carries its balance.
            [Description("ABR")] Continuo = ABERTURA_CAIXA,
            [Description("MM")] Gerado = MOVIMENTACAO_MANUAL,
            [Description("MM")] Movimentar = MOVIMENTACAO_MANUAL,
            [Description("REC")] Entrada = RECEBIMENTO,
            /// <summary>
            /// Banco has its own value and code, and this class has no is-test for it.
            /// </summary>
            [Description("BCO")] Banco = 12,
        }
        #region COMPUTADOS
        /// <summary>
        /// Saldo_Final and Linha are stored values that the row keeps but never derives; the
        /// constructor starts both at zero.
        /// </summary>
        public Decimal Saldo_Final { get; set; }      
        public int Linha { get; set; }
        /// <summary>
        /// With Boleto 10, Carne 20 and Carteira 5, this gives 35.
        /// </summary>
        public decimal Parcelado_Total { get { return this.Parcelamento_Boleto + this.Parcelamento_Carne + this.Parcelamento_Carteira; } }
        /// <summary>
        /// True only while no Caixa_MovIde has been linked.
        /// </summary>
        public Boolean isValidForAbrirCaixa { get { return Caixa_MovIde.isEmpty(); } }
        /// <summary>
        /// Cartao and Troco are left out. With Dinheiro 100, Cartao_Credito 30, Cartao_Debito 20,
        /// Parcelado_Total 35 and Outros 5, the total is 190.
        /// </summary>
        public decimal getTotalLinha { get { return this.Dinheiro + this.Cheque + this.Cartao_Credito + this.Cartao_Debito + this.Parcelado_Total + this.Outros; } }
        /// <summary>
        /// Leaves out the parceled amounts and Outros, so the row in the example above gives 150.
        /// </summary>
        public decimal getTotalDinChCartao { get { return this.Dinheiro + this.Cheque + this.Cartao_Credito + this.Cartao_Debito; } }
        /// <summary>
        /// Absolute value of getTotalLinha: a total of -50.00 is returned as 50.00. The sum is
        /// computed up to twice.
        /// </summary>
        public decimal getTotalLinhaAwaysPositivo { get { return getTotalLinha < 0 ? getTotalLinha * -1 : getTotalLinha; } }
        /// <summary>
        /// Adds only the fields whose Confere flag is set on this row's Caixa. It uses Cartao
        /// rather than the credit and debit fields. With only Confere_Dinheiro set, Dinheiro 100
        /// and Cheque 20, it returns 100. Caixa must not be null here.
        /// </summary>
        public decimal getTotalLinhaConferencia {
            get
            {
                Decimal vRetorno = 0;
                vRetorno += this.Caixa.Confere_Dinheiro ? this.Dinheiro : 0;
                vRetorno += this.Caixa.Confere_Cheque ? this.Cheque : 0;
                vRetorno += this.Caixa.Confere_Outros ? this.Outros : 0;
                vRetorno += this.Caixa.Confere_Cartao ? this.Cartao : 0;
                vRetorno += this.Caixa.Confere_Parcelamento_Boleto ? this.Parcelamento_Boleto : 0;
                vRetorno += this.Caixa.Confere_Parcelamento_Carne ? this.Parcelamento_Carne : 0;
                vRetorno += this.Caixa.Confere_Parcelamento_Carteira ? this.Parcelamento_Carteira : 0;
                return vRetorno;
            }
        }
        #endregion
        public Financeiro_Caixa()
        {
            this.Ide = Guid.Empty;
            this.Movimento__Ide = Guid.Empty;
            // The navigation objects are created up front so that the accessors and
            // getTotalLinhaConferencia always find an instance.
            this.Filial = new Filial();
            this.Caixa = new Caixa();
            this.Usuario_Caixa = new Funcionario();
            this.Caixa_Mov = new Financeiro_Caixa_Mov();
            this.Movimento_Filial = 0;
            this.Movimento_Sequencia = 0;
            // An empty string rather than null lets the isX tests run on a fresh row, where they
            // all return false.
            this.Tipo_Movimentacao = String.Empty;
            // Data and Data_Alteracao both start at 1900-01-01, not DateTime.MinValue.
            this.Data = new DateTime(1900, 1, 1);
            this.Descricao = String.Empty;
            this.Dinheiro = 0.00M;
            this.Cheque = 0.00M;
            this.Cartao = 0.00M;
            this.Parcelamento_Boleto = 0.00M;
            this.Parcelamento_Carne = 0.00M;
            this.Parcelamento_Carteira = 0.00M;
            this.Outros = 0.00M;
            this.Troco = 0.00M;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            // Both lists start empty, so callers can add to them without a null check.
            this.Financeiro_Conta__Pais = new List<Guid>();
            this.Financeiro_Conta__Filhos = new List<Guid>();
            this.Caixa_MovIde = Guid.Empty;
            this.Saldo_Final = 0;
            this.Linha = 0;
            // The audit strings start empty, which lets setSaveProperties fill Machine_Name and
            // Save_Machine_Mac on the first save.
            this.Machine_Name = String.Empty;
            this.Versao = String.Empty;
            this.Save_Machine_Mac = String.Empty;
            this.Machine_Mac_Alteracao = String.Empty;
            this.Machine_Name_Alteracao = String.Empty;
            this.Cartao_Credito = 0.00M;
            this.Cartao_Debito = 0.00M;
            this.TokenBridge = Guid.Empty;
        }

        
    }
}
