/*
 * Holds one financial line of a movement: the one-letter payment kind in Tipo, the amount, due
 * date, and the cheque, card, bank account and payment-method details, plus audit fields. Most of
 * the is... predicates compare Tipo with the letters of Financeiro_Conta.TIPO, and the display
 * getters (getTipo, getDetalheRecebimento, getTipoPagamento, getFormaPgto) choose their labels
 * through those predicates. The ...__Codigo and ...__Ide properties read and write keys directly
 * on the related objects, creating an empty one first when it is null.
 * createMovimentoFinanceiroByFormaPagamento builds a line from a payment method and one of its
 * instalments, and setSaveProperties stamps machine, version and change-time fields from
 * Login.get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Util.Extensions;
using Util.CustomClasses;

namespace Entity
{
    /// <summary>
    /// Serializable and ICloneable, but Clone is shallow: a copy shares Banco,
    /// AdministradoraCartao, Forma_Pagamento, Conta_Corrente, ContaBancariaCarteira and
    /// Movimento_TEF with the original, so changing one of those objects through either copy shows
    /// in both.
    /// </summary>
    [Serializable()]
    public class Movimento_Financeiro : ICloneable
    {
        public System.Guid Ide { get; set; }

        public System.Guid Movimento__Ide { get; set; }

        public int Filial { get; set; }

        public int Sequencia { get; set; }

        public string Tipo { get; set; }

        public Banco Banco { get; set; }

        /// <summary>
        /// Flat key over Banco. Both the getter and the setter first put an empty Banco in place
        /// when it is null, so reading this property can change the object graph, and writing it
        /// never needs a Banco to exist beforehand.
        /// </summary>
        public int Banco__Codigo
        {
            get
            {
                if (Banco == null)
                    Banco = new Banco();

                return Banco.Codigo;
            }
            set
            {
                if (Banco == null)
                    Banco = new Banco();

                Banco.Codigo = value;
            }
        }

        public AdministradoraCartao AdministradoraCartao { get; set; }

        /// <summary>
        /// Same pattern as Banco__Codigo. Because the getter fills in a missing
        /// AdministradoraCartao, getTipoPagamento can read this value without a null check.
        /// </summary>
        public int AdministradoraCartao__Codigo
        {
            get
            {
                if (AdministradoraCartao == null)
                    AdministradoraCartao = new AdministradoraCartao();

                return this.AdministradoraCartao.Codigo;
            }
            set
            {
                if (AdministradoraCartao == null)
                    AdministradoraCartao = new AdministradoraCartao();

                AdministradoraCartao.Codigo = value;
            }
        }

        public int Linha { get; set; }

        public System.DateTime Vencimento { get; set; }

        public decimal Valor { get; set; }

        public string Cheque_Numero { get; set; }

        public string Cheque_Terceiro { get; set; }

        public string Cheque_Agencia { get; set; }

        public string Cheque_Conta { get; set; }

        public string Cartao_Numero { get; set; }

        public int Cartao_Qtde { get; set; }

        public string Tipo_Parcelamento { get; set; }

        public FormaPagamento Forma_Pagamento { get; set; }

        /// <summary>
        /// Key of the payment method, read and written on Forma_Pagamento itself. Replacing
        /// Forma_Pagamento therefore replaces this value too. There is no separate copy that could
        /// get out of step.
        /// </summary>
        public System.Guid Forma_Pagamento__Ide
        {
            get
            {
                if (Forma_Pagamento == null)
                    Forma_Pagamento = new FormaPagamento();

                return Forma_Pagamento.Ide;
            }
            set
            {
                if (Forma_Pagamento == null)
                    Forma_Pagamento = new FormaPagamento();

                Forma_Pagamento.Ide = value;
            }
        }

        public string Parcelamento_Numero { get; set; }

        public ContaBancaria Conta_Corrente { get; set; }

        /// <summary>
        /// Key of the bank account, kept on Conta_Corrente. It follows the same create-if-null rule
        /// as the other key properties.
        /// </summary>
        public System.Guid Conta_Corrente__Ide
        {
            get
            {
                if (Conta_Corrente == null)
                    Conta_Corrente = new ContaBancaria();

                return Conta_Corrente.Ide;
            }
            set
            {
                if (Conta_Corrente == null)
                    Conta_Corrente = new ContaBancaria();

                Conta_Corrente.Ide = value;
            }
        }

        public ContaBancariaCarteira ContaBancariaCarteira { get; set; }

        /// <summary>
        /// Key of the wallet account. It maps to the ContaBancariaCarteira object, not to
        /// Conta_Corrente, despite the shared prefix in the name.
        /// </summary>
        public System.Guid Conta_Corrente_Carteira__Ide
        {
            get
            {
                if (ContaBancariaCarteira == null)
                    ContaBancariaCarteira = new ContaBancariaCarteira();

                return ContaBancariaCarteira.Ide;
            }
            set
            {
                if (ContaBancariaCarteira == null)
                    ContaBancariaCarteira = new ContaBancariaCarteira();

                ContaBancariaCarteira.Ide = value;
            }
        }

        public string Tipo_Recebimento { get; set; }

        public string Situacao { get; set; }

        public string Save_Machine_Name { get; set; }

        public string Save_Versao { get; set; }

        public int Id { get; set; }

        public System.DateTime Data_Alteracao { get; set; }

        public string Save_Machine_Mac { get; set; }

        public string Machine_Name_Alteracao { get; set; }

        public string Machine_Mac_Alteracao { get; set; }

        public int Liberar_Movimento { get; set; }

        public int Status { get; set; }

        public int Total_Linhas { get; set; }

        public Movimento_TEF Movimento_TEF { get; set; }

        /// <summary>
        /// Unlike the other key properties, this one reads and writes Movimento_TEF without
        /// creating it, so Movimento_TEF has to be set before this property is used. The
        /// constructor keeps that order.
        /// </summary>
        public System.Guid Movimento_TEF__Ide
        {
            get { return Movimento_TEF.Ide; }
            set { Movimento_TEF.Ide = value; }
        }

        public int Finalidade { get; set; }

        public string Descricao { get; set; }

        public DateTime DataCompetencia { get; set; }

        public int CodContaFrete { get; set; }

        public Guid TokenBridge { get; set; }

        public Guid FormaPagamentoParcela__Ide { get; set; }

        public decimal FormaPagamentoJuros { get; set; }

        public decimal FormaPagamentoDesconto { get; set; }

        /// <summary>
        /// The values are character codes: each entry's Description is that same letter, and
        /// toStringDescription turns an entry into the string stored in Tipo. NONE is a space, but
        /// its Description is empty, so a line whose Tipo was never set (an empty string) matches
        /// NONE's description.
        /// </summary>
        public enum TIPO
        {
            [Description("")]
            NONE = ' ',
            [Description("D")]
            DINHEIRO = 'D',
            [Description("C")]
            CHEQUE = 'C',
            [Description("T")]
            CARTAO = 'T',
            [Description("P")]
            PARCELAMENTO = 'P',
            [Description("R")]
            TROCO = 'R',
            [Description("O")]
            OUTRO = 'O',
            [Description("G")]
            CONTA_PAGAR = 'G',
            [Description("L")]
            CREDITO_CLIENTE = 'L',
            [Description("I")]
            CONTA_BANCARIA = 'I',
            [Description("A")]
            GERAR_CREDITO = 'A',
            [Description("V")]
            CREDITO_DE_TROCA = 'V',
            [Description("U")]
            CREDITO_DE_DEVOLUCAO = 'U',
            [Description("W")]
            DINHEIRO_ENTRADA = 'W',
            [Description("N")]
            CONTA_BANCARIA_ENTRADA = 'N',
            [Description("H")]
            TROCO_ENTRADA = 'H',
            [Description("E")]
            CREDITO_GERADO_TROCA_MAIOR = 'E',
            [Description("B")]
            DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR = 'B',
            // Kinds that the code creates or reads apart from the ones above. No SQL, script or
            // report fixes their letters, so each takes a letter unused in this enum and in
            // Financeiro_Conta.TIPO.
            [Description("J")]
            DESCONTO = 'J',
            [Description("K")]
            ACRESCIMO = 'K',
            [Description("M")]
            CALCAO = 'M',
            [Description("Q")]
            EMPRESTIMO = 'Q',
            [Description("S")]
            CASH_BACK = 'S',
            [Description("X")]
            SUPRIMENTO_MESA = 'X',
            [Description("Y")]
            CREDITO_DEVOLUCAO_ENTRADA = 'Y',
            [Description("Z")]
            RECEBIMENTO_CLIENTE = 'Z',
            // Other spellings of the kinds above. They carry the same Description because
            // toStringDescription looks the attribute up by the name ToString returns.
            // The change mode that callers pass (efetivarSaida, efetuaPagamento) uses the same
            // enum: cash change is DINHEIRO, change turned into customer credit is GERAR_CREDITO,
            // and a plain payment with no change rule is NONE.
            [Description("")]
            ERROR = NONE,
            [Description("")]
            NORMAL = NONE,
            [Description("")]
            VENDA = NONE,
            [Description("")]
            PAGAMENTO = NONE,
            [Description("")]
            FOOD_DELIVERY = NONE,
            [Description("")]
            DELIVERY = NONE,
            [Description("")]
            CONTAS_RECEBER = NONE,
            [Description("")]
            MOVIMENTO_CONTAGEM = NONE,
            [Description("D")]
            D = DINHEIRO,
            [Description("D")]
            Dinheiro = DINHEIRO,
            [Description("D")]
            PAGTO_DINHEIRO = DINHEIRO,
            [Description("D")]
            SAIDA_TROCO_VENDA = DINHEIRO,
            [Description("D")]
            RECEBIMENTO = DINHEIRO,
            [Description("D")]
            RA = DINHEIRO,
            [Description("C")]
            C = CHEQUE,
            // The receivables reports filter card entries under CR and A_RECEBER.
            [Description("T")]
            T = CARTAO,
            [Description("T")]
            CR = CARTAO,
            [Description("T")]
            A_RECEBER = CARTAO,
            // The receivables reports filter instalment entries under PR and A_PAGAR.
            [Description("P")]
            P = PARCELAMENTO,
            [Description("P")]
            PR = PARCELAMENTO,
            [Description("P")]
            A_PAGAR = PARCELAMENTO,
            [Description("P")]
            PARCELADO = PARCELAMENTO,
            [Description("P")]
            Crediario = PARCELAMENTO,
            [Description("R")]
            R = TROCO,
            [Description("R")]
            TROCO_TROCA = TROCO,
            [Description("O")]
            OUTROS = OUTRO,
            [Description("O")]
            OutroPagamento = OUTRO,
            [Description("G")]
            G = CONTA_PAGAR,
            [Description("L")]
            L = CREDITO_CLIENTE,
            [Description("L")]
            Credito = CREDITO_CLIENTE,
            [Description("L")]
            USOU_CREDITO = CREDITO_CLIENTE,
            [Description("I")]
            I = CONTA_BANCARIA,
            [Description("I")]
            BANCOS = CONTA_BANCARIA,
            [Description("I")]
            A__RECEBER = CONTA_BANCARIA,
            [Description("A")]
            CREDITO = GERAR_CREDITO,
            [Description("A")]
            GERAR_CREDITO_CLIENTE = GERAR_CREDITO,
            [Description("A")]
            VIRA_CREDITO_CLIENTE = GERAR_CREDITO,
            [Description("A")]
            RECEBER_CREDITO = GERAR_CREDITO,
            [Description("A")]
            CREDITO_POR_DEVOLUCAO = GERAR_CREDITO,
            [Description("A")]
            CreditoCredioSelvavio = GERAR_CREDITO,
            [Description("V")]
            TROCA = CREDITO_DE_TROCA,
            [Description("V")]
            CREDITO_TROCA = CREDITO_DE_TROCA,
            [Description("V")]
            VALE_TROCA = CREDITO_DE_TROCA,
            [Description("U")]
            DEVOLUCAO = CREDITO_DE_DEVOLUCAO,
            [Description("U")]
            CREDITO_DEVOLUCAO = CREDITO_DE_DEVOLUCAO,
            [Description("U")]
            VALERECEBER = CREDITO_DE_DEVOLUCAO,
            [Description("W")]
            ENTRADA_DINHEIRO = DINHEIRO_ENTRADA,
            [Description("O")]
            OUTRO_ENTRADA = OUTRO,
        }

        /// <summary>
        /// The instalment kinds by their stored letter (Tipo_Parcelamento; ToString is the letter): B is the bank slip, as Financeiro_Conta.TIPO_CONTA.BOLETA.
        /// </summary>
        public enum TIPO_PARCELAMENTO { B = 'B' }

        /// <summary>
        /// Stored in the int Finalidade. The constructor defaults new lines to PAGAMENTO (1), and
        /// isFinalidadeFrete checks for FRETE (2).
        /// </summary>
        public enum FINALIDADE
        {
            [Description("Pagamento")]
            PAGAMENTO = 1,
            [Description("Frete")]
            FRETE = 2,
            // A line that receives open accounts: the change rules keep it apart from the payment lines.
            [Description("Conta a receber")]
            CONTA_RECEBER = 3,
            // A movement's own payment.
            [Description("Pagamento")] Normal = PAGAMENTO, [Description("Pagamento")] VENDA = PAGAMENTO,
            [Description("Frete")] PAGAR_FRETE = FRETE
        }

        /// <summary>
        /// Every string starts empty and every related object starts as a new, empty instance. The
        /// predicates and display getters call Equals and read members on these without null
        /// checks, so they rely on this.
        /// </summary>
        public Movimento_Financeiro()
        {
            this.Ide = System.Guid.Empty;
            this.Movimento__Ide = System.Guid.Empty;
            this.Filial = 0;
            this.Sequencia = 0;
            this.Tipo = string.Empty;
            this.Banco = new Banco();
            this.AdministradoraCartao = new AdministradoraCartao();
            this.Linha = 0;
            // Vencimento and Data_Alteracao get the same fixed default date. DataCompetencia
            // instead takes its default from Util.Tool.getDefaultDateTime.
            this.Vencimento = new System.DateTime(1900, 1, 1);
            this.Valor = decimal.Zero;
            this.Cheque_Numero = string.Empty;
            this.Cheque_Terceiro = string.Empty;
            this.Cheque_Agencia = string.Empty;
            this.Cheque_Conta = string.Empty;
            this.Cartao_Numero = string.Empty;
            this.Cartao_Qtde = 0;
            this.Tipo_Parcelamento = string.Empty;
            this.Forma_Pagamento = new FormaPagamento();
            // Runs after Forma_Pagamento is created, so the setter writes Guid.Empty into that new
            // object rather than creating another one.
            this.Forma_Pagamento__Ide = System.Guid.Empty;
            this.Parcelamento_Numero = string.Empty;
            this.Tipo_Recebimento = string.Empty;
            this.Situacao = string.Empty;
            this.Save_Machine_Name = string.Empty;
            this.Save_Versao = string.Empty;
            this.ContaBancariaCarteira = new ContaBancariaCarteira();
            // Writes Guid.Empty into the ContaBancariaCarteira created on the line above.
            this.Conta_Corrente_Carteira__Ide = System.Guid.Empty;
            this.Movimento_TEF = new Movimento_TEF();
            // Must come after Movimento_TEF is created, because this setter does not create it.
            this.Movimento_TEF__Ide = System.Guid.Empty;
            this.Save_Machine_Mac = string.Empty;
            this.Machine_Mac_Alteracao = string.Empty;
            this.Machine_Name_Alteracao = string.Empty;
            this.Liberar_Movimento = 0;
            this.Data_Alteracao = new System.DateTime(1900, 1, 1);
            this.Status = 0;
            this.Finalidade = (int)FINALIDADE.PAGAMENTO;
            this.Descricao = string.Empty;
            this.DataCompetencia = Util.Tool.getDefaultDateTime();
            // A chained assignment: FormaPagamentoParcela__Ide is set to Guid.Empty first, and
            // that value is then assigned to TokenBridge.
            this.TokenBridge = FormaPagamentoParcela__Ide = Guid.Empty;
            // Juros and desconto both start at zero. createMovimentoFinanceiroByFormaPagamento
            // leaves them at zero when calcularJuros is false.
            decimal valorPadrao = default(decimal);
            this.FormaPagamentoDesconto = valorPadrao;
            this.FormaPagamentoJuros = valorPadrao;
        }

        #region File methods

        /// <summary>
        /// String.Equals is case-sensitive. Tipo must hold exactly the letter from
        /// Financeiro_Conta.TIPO, so a lower-case or padded value matches none of these predicates.
        /// </summary>
        public bool isChequeOrParcelado()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CHEQUE.toStringDescription()) ||
                this.Tipo.Equals(Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription());

        public bool isNotChequeOrParcelado()
            => !isChequeOrParcelado();

        public bool isDinheiro()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.DINHEIRO.toStringDescription());

        public bool isCheque()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CHEQUE.toStringDescription());

        public bool isParcelado()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription());

        /// <summary>
        /// Boleto, carnet and carteira are all parcelamento lines. They differ only by
        /// Tipo_Parcelamento, which is compared with the letters of Financeiro_Conta.TIPO_CONTA.
        /// </summary>
        public bool isBoleto()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription()) &&
                this.Tipo_Parcelamento.Equals(Financeiro_Conta.TIPO_CONTA.BOLETA.toStringDescription());

        public bool isCarnet()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription()) &&
                this.Tipo_Parcelamento.Equals(Financeiro_Conta.TIPO_CONTA.CARNET.toStringDescription());

        public bool isCarteira()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription()) &&
                this.Tipo_Parcelamento.Equals(Financeiro_Conta.TIPO_CONTA.CARTEIRA.toStringDescription());

        public bool isContaBancaria()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CONTA_BANCARIA.toStringDescription());

        public bool isContaBancariaEntrada()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription());

        public bool isCartao()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CARTAO.toStringDescription());

        /// <summary>
        /// Card kind comes from AdministradoraCartao.Tipo. A card line whose administradora has
        /// neither the credit nor the debit letter is true for isCartao but false for both of
        /// these.
        /// </summary>
        public bool isCartaoCredito()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CARTAO.toStringDescription())
                && this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription());

        public bool isCartaoDebito()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CARTAO.toStringDescription())
                && this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription());

        public bool isCreditoCliente()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_CLIENTE.toStringDescription());

        public bool isNotCreditoCliente()
            => !isCreditoCliente();

        public bool isTroco()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.TROCO.toStringDescription());

        public bool isNotTroco()
            => !isTroco();

        public bool isTrocoEntrada()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.TROCO_ENTRADA.toStringDescription());

        public bool isNotTrocoEntrada()
            => !isTrocoEntrada();

        public bool isGerarCredito()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.GERAR_CREDITO.toStringDescription());

        public bool isNotGerarCredito()
            => !isGerarCredito();

        public bool isCreditoGeradoDeTrocaMaior()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription());

        public bool isCreditoTroca()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription());

        public bool isNotCreditoTroca()
            => !isCreditoTroca();

        public bool isDevolveDinheiro()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.DINHEIRO_ENTRADA.toStringDescription());

        public bool isNotDevolveDinheiro()
            => !isDevolveDinheiro();

        public bool isDevolveDinheiroDeTrocaMaior()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR.toStringDescription());

        public bool isGerarCreditoOrDevolveDinheiro()
            => isGerarCredito() || isDevolveDinheiro();

        public bool isContaPagar()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CONTA_PAGAR.toStringDescription());

        public bool isOutro()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.OUTRO.toStringDescription());

        public bool isNotOutro()
            => !isOutro();

        public bool isCreditoDevolucao()
            => this.Tipo.Equals(Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription());

        public bool isNotCreditoDevolucao()
            => !isCreditoDevolucao();

        /// <summary>
        /// These two compare Tipo_Recebimento with this class's own TIPO letters, not with
        /// Financeiro_Conta.TIPO as the Tipo predicates do.
        /// </summary>
        public bool isTipoRecebimentoDinheiro()
            => this.Tipo_Recebimento.Equals(TIPO.DINHEIRO.toStringDescription());

        public bool isTipoRecebimentoDevolveDinheiro()
            => this.Tipo_Recebimento.Equals(TIPO.DINHEIRO_ENTRADA.toStringDescription());

        /// <summary>
        /// Finalidade is an int, so FRETE is converted with toInt before the comparison.
        /// </summary>
        public bool isFinalidadeFrete() 
            => this.Finalidade.Equals(FINALIDADE.FRETE.toInt());

        /// <summary>
        /// Does nothing at all while Login.get.IsSyncBridge is true, so data arriving through that
        /// sync keeps the audit values it came with.
        /// </summary>
        public void setSaveProperties()
        {
            if (!Login.get.IsSyncBridge)
            {
                this.Data_Alteracao = System.DateTime.Now;

                // Save_Machine_Name, Save_Machine_Mac and TokenBridge are written only while still
                // empty, so they keep the first saver's values. The ...Alteracao fields,
                // Save_Versao and Data_Alteracao are overwritten on every call.
                if (this.Save_Machine_Name.isEmpty())
                    this.Save_Machine_Name = Login.get.Machine_Name;

                if (this.Save_Machine_Mac.isEmpty())
                    this.Save_Machine_Mac = Login.get.Machine_Mac;

                if (this.TokenBridge.isEmpty())
                    this.TokenBridge = Login.get.TokenBridge;

                this.Machine_Mac_Alteracao = Login.get.Machine_Mac;
                this.Machine_Name_Alteracao = Login.get.Machine_Name;
                this.Save_Versao = Login.get.AppVersion;
            }
        }

        /// <summary>
        /// With no payment-method description, falls back to the Tipo label. Otherwise it uses
        /// getDescricaoForPdv, which appends the instalment count for card methods.
        /// </summary>
        public string getFormaPgto
        {
            get => this.Forma_Pagamento.Descricao.isEmpty() ? this.getTipo : getDescricaoForPdv();
        }

        public string getValor
        {
            // Formats with "n2" in the current culture and prefixes the currency symbol, e.g.
            // 1234.5 becomes "R$ 1,234.50" under an English culture.
            get => "R$ " + this.Valor.ToString("n2");
        }

        /// <summary>
        /// Truncates rather than rounds the per-instalment share. For example, Valor 100 with
        /// Cartao_Qtde 3 gives 33.333…, then ×100 gives 3333.33, truncated to 3333, then ÷100 gives
        /// 33.33. Cartao_Qtde must be above zero because Valor is divided by it.
        /// </summary>
        public string getValorParcelaCartao
        {
            get => (Math.Truncate((this.Valor / this.Cartao_Qtde) * 100) / 100).ToString("n2");
        }

        /// <summary>
        /// Checks the predicates in a fixed order and returns the first match. Both
        /// DINHEIRO_ENTRADA and DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR are labelled "Dinheiro
        /// entrada". A Tipo that matches none of them gives an empty string.
        /// </summary>
        public string getTipo
        {
            get
            {
                if (this.isDinheiro())
                    return "Dinheiro";

                else if (this.isCheque())
                    return "Cheque";

                else if (this.isCartao())
                    return "Cartão";

                else if (this.isParcelado())
                    return "Parcelamento";

                else if (this.isTroco())
                    return "Troco";

                else if (this.isOutro())
                    return "Outro";

                else if (this.isContaBancaria())
                    return "Conta bancária";

                else if (this.isContaBancariaEntrada())
                    return "Depósito bancário";

                else if (this.isGerarCredito())
                    return "Gerado crédito";

                else if (this.isCreditoCliente())
                    return "Usado crédito";

                else if (this.isCreditoTroca())
                    return "Crédito de troca";

                else if (this.isCreditoDevolucao())
                    return "Crédito de devolução";

                else if (this.isContaPagar())
                    return "Conta pagar";

                else if (this.isDevolveDinheiro() || isDevolveDinheiroDeTrocaMaior())
                    return "Dinheiro entrada";

                else if (this.isTrocoEntrada())
                    return "Troco entrada";

                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Uses this class's TIPO.CARTAO letter. A card line is labelled credit or debit only when
        /// an administradora code above zero is set; without one it falls back to getTipo
        /// ("Cartão").
        /// </summary>
        public string getTipoPagamento
        {
            get
            {
                if (this.Tipo.Equals(Movimento_Financeiro.TIPO.CARTAO.toStringDescription()))
                {
                    // Any administradora type other than the credit letter is shown as debit.
                    // Reading AdministradoraCartao__Codigo also creates an empty
                    // AdministradoraCartao if it was null.
                    if (AdministradoraCartao__Codigo > 0)
                        return this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription()) ? "Cartão de Crédito" : "Cartão de Débito";
                    else
                        return this.getTipo;
                }
                else
                {
                    return this.getTipo;
                }
            }
        }

        public string getDataCompetencia
        {
            get => DataCompetencia.toStringOrEmpty();
        }

        /// <summary>
        /// A payment method with an empty Ide counts as no payment method, and the line shows its
        /// Tipo label instead of the method's description.
        /// </summary>
        public string getForma_Pagamento__Descricao
        {
            get
            {
                if (this.Forma_Pagamento.Ide.Equals(System.Guid.Empty))
                    return this.getTipo;
                else
                    return this.Forma_Pagamento.Descricao;
            }
            // Assignments through this setter are discarded. The value is always computed by the
            // getter.
            private set { }
        }

        public string getAdministradoraCartao__Nome
        {
            get => AdministradoraCartao.Nome;
        }

        /// <summary>
        /// Builds a one-line detail string per payment kind. For cheques it shows the bank and
        /// cheque number. For cards it shows the administradora and count, adding " - Num: …" only
        /// when Cartao_Numero is non-empty. Parcelamento uses the getTipo_Parcelamento label. A
        /// bank account shows its name and Vencimento in the culture's short date format, and a
        /// null Conta_Corrente just leaves the name blank. Any other kind gives an empty string.
        /// </summary>
        public string getDetalheRecebimento
        {
            get
            {
                if (this.isCheque())
                    return "Banco: " + this.Banco.Nome + " - Cheque: " + this.Cheque_Numero;

                else if (this.isCartao())
                    return "Cartão: " + this.AdministradoraCartao.Nome + " - Qtde: " + this.Cartao_Qtde + (string.IsNullOrEmpty(this.Cartao_Numero) ? string.Empty : " - Num: " + this.Cartao_Numero);

                else if (this.isParcelado())
                    return this.getTipo_Parcelamento;

                else if (this.isContaBancaria())
                    return "Conta: " + this.Conta_Corrente?.Nome + " - Data: " + this.Vencimento.ToShortDateString();

                else if (this.isContaPagar())
                    return "Conta a pagar";

                else if (this.isDevolveDinheiro() || isDevolveDinheiroDeTrocaMaior())
                    return "Dinheiro entrada";

                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the Tipo_Parcelamento letter to a label. An unknown letter, or an empty string,
        /// gives an empty string.
        /// </summary>
        public string getTipo_Parcelamento
        {
            get
            {
                if (this.Tipo_Parcelamento.Equals(Financeiro_Conta.TIPO_CONTA.CARTEIRA.toStringDescription()))
                    return "Carteira";

                else if (this.Tipo_Parcelamento.Equals(Financeiro_Conta.TIPO_CONTA.BOLETA.toStringDescription()))
                    return "Boleta";

                else if (this.Tipo_Parcelamento.Equals(Financeiro_Conta.TIPO_CONTA.CARNET.toStringDescription()))
                    return "Carnê";

                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Joins the invoice number with this line's Linha, e.g. "1234" with Linha 2 gives
        /// "1234/2".
        /// </summary>
        public string getNum_Duplicata(string num_nfe)
        {
            return num_nfe + "/" + this.Linha;
        }

        /// <summary>
        /// MemberwiseClone copies value fields and references only, so the copy shares every
        /// related object with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// True for every Tipo except troco, troco entrada and outro, including an empty Tipo.
        /// </summary>
        public bool isNotGenConta()
        {
            var listaNot = new List<string>()
            {
                Financeiro_Conta.TIPO.TROCO.toStringDescription(),
                Financeiro_Conta.TIPO.TROCO_ENTRADA.toStringDescription(),
                Financeiro_Conta.TIPO.OUTRO.toStringDescription()
            };

            return !listaNot.Contains(Tipo);
        }

        /// <summary>
        /// True only for the three credit kinds: customer credit, exchange credit and return
        /// credit.
        /// </summary>
        public bool isSomeTroca()
        {
            var listaSomaTroca = new List<string>()
            {
                Financeiro_Conta.TIPO.CREDITO_CLIENTE.toStringDescription(),
                Financeiro_Conta.TIPO.CREDITO_DE_TROCA.toStringDescription(),
                Financeiro_Conta.TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription()
            };

            return listaSomaTroca.Contains(Tipo);
        }

        /// <summary>
        /// Returns the number of an ArquivoTefSolicitacao.TIPO_TRANSACAO entry as a string. Voucher
        /// wins first. A credit card with Cartao_Qtde 1 is a cash sale. A higher count is
        /// instalments financed by the administradora or by the store, depending on
        /// Forma_Pagamento.FinanciadoAdministradora. Anything else is debit, either post-dated or
        /// immediate.
        /// </summary>
        public string getTipoTransacaoTef
        {
            get
            {
                if (this.AdministradoraCartao.Voucher)
                    return ArquivoTefSolicitacao.TIPO_TRANSACAO.VOUCHER.toInt().ToString();
                else if (this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription()))
                {
                    // Only exactly 1 counts as a cash sale. For example, Cartao_Qtde 3 with
                    // FinanciadoAdministradora false gives CREDITO_PARCELADO_ESTABELECIMENTO.
                    if (this.Cartao_Qtde == 1)
                        return ArquivoTefSolicitacao.TIPO_TRANSACAO.CREDITO_VISTA.toInt().ToString();
                    else
                    {
                        if (this.Forma_Pagamento.FinanciadoAdministradora)
                            return ArquivoTefSolicitacao.TIPO_TRANSACAO.CREDITO_PARCELADO_ADMINISTRADORA.toInt().ToString();
                        else
                            return ArquivoTefSolicitacao.TIPO_TRANSACAO.CREDITO_PARCELADO_ESTABELECIMENTO.toInt().ToString();
                    }
                }
                else if (this.AdministradoraCartao.DebitoPreDatado)
                    return ArquivoTefSolicitacao.TIPO_TRANSACAO.DEBITO_PRE_DATADO.toInt().ToString();
                else
                    return ArquivoTefSolicitacao.TIPO_TRANSACAO.DEBITO_AVISTA.toInt().ToString();
            }
        }

        /// <summary>
        /// Number of TEF copies. It is 1 when there is no payment method (empty Ide) or its ViasTef
        /// is zero; otherwise it is ViasTef.
        /// </summary>
        public int getViasTefFormaPagamentoOrUmPorDefault()
            => this.Forma_Pagamento.Ide.isEmpty() || this.Forma_Pagamento.ViasTef.isZero() ? 1 : Forma_Pagamento.ViasTef;

        /// <summary>
        /// Not set in the constructor, so a new line holds DateTime's default value here.
        /// </summary>
        public DateTime DataMovimento { get; set; }

        /// <summary>
        /// Builds one line for instalment parcela of totalMaxParcelas, with the given valor and
        /// vencimento. The related objects are deep clones taken from
        /// formaPagamentoParcela.DetalheParcela and formaPagamento. movimentoFinanceiroAdicionar is
        /// read only for TEF methods, to reuse the TEF record of its first line.
        /// </summary>
        public static Movimento_Financeiro createMovimentoFinanceiroByFormaPagamento(
                Movimento movimento, FormaPagamento formaPagamento,
                FormaPagamentoParcela formaPagamentoParcela, decimal valor,
                DateTime vencimento, int parcela, int totalMaxParcelas,
                List<Movimento_Financeiro> movimentoFinanceiroAdicionar,
                bool calcularJuros = true)
        {
            Movimento_Financeiro movimentoFinanceiro = new Movimento_Financeiro();
            // The constructor left Ide as Guid.Empty, so this passes it through genGuidIfEmpty
            // before the Ide is used below for the TEF link.
            movimentoFinanceiro.Ide = movimentoFinanceiro.Ide.genGuidIfEmpty();
            movimentoFinanceiro.Movimento__Ide = movimento.Ide;
            // Casts the method's numeric Tipo to FormaPagamento.TIPO_FORMA_PAGAMENTO and stores
            // that entry's description letter as this line's Tipo.
            movimentoFinanceiro.Tipo = ((FormaPagamento.TIPO_FORMA_PAGAMENTO)formaPagamento.Tipo).toStringDescription();
            movimentoFinanceiro.Tipo_Parcelamento = formaPagamento.TipoParcelamento;

            // Card methods take the total juros and desconto for the instalment count parcela.
            // Other methods compute them per instalment from formaPagamentoParcela.Parcela and
            // parcela.
            if (calcularJuros)
            {
                movimentoFinanceiro.FormaPagamentoJuros
                    = formaPagamento.isCartao()
                    ? formaPagamento.getJurosTotal(parcela)
                    : formaPagamento.calculateJurosParcela(formaPagamentoParcela.Parcela, parcela);

                movimentoFinanceiro.FormaPagamentoDesconto
                    = formaPagamento.isCartao()
                    ? formaPagamento.getDescontoTotal(parcela)
                    : formaPagamento.calculateDescontoParcela(formaPagamentoParcela.Parcela, parcela);
            }

            movimentoFinanceiro.Linha = parcela;
            movimentoFinanceiro.Total_Linhas = totalMaxParcelas;
            movimentoFinanceiro.Valor = valor;
            movimentoFinanceiro.Vencimento = vencimento;
            // Deep clones keep the new line from sharing objects with the payment detail it was
            // built from, so later edits to either side stay separate.
            movimentoFinanceiro.AdministradoraCartao = formaPagamentoParcela.DetalheParcela.AdministradoraCartao.deepClone();
            movimentoFinanceiro.Banco = formaPagamentoParcela.DetalheParcela.Banco.deepClone();
            movimentoFinanceiro.Conta_Corrente = formaPagamentoParcela.DetalheParcela.Conta_Corrente.deepClone();
            movimentoFinanceiro.ContaBancariaCarteira = formaPagamentoParcela.DetalheParcela.ContaBancariaCarteira.deepClone();
            movimentoFinanceiro.Forma_Pagamento = formaPagamento.deepClone();
            movimentoFinanceiro.FormaPagamentoParcela__Ide = formaPagamentoParcela.Ide;
            // For card methods, parcela is also the instalment count. Any other method keeps
            // Cartao_Qtde at 0, which getValorParcelaCartao cannot divide by.
            movimentoFinanceiro.Cartao_Qtde = formaPagamento.isCartao() ? parcela : 0;
            movimentoFinanceiro.Cartao_Numero = formaPagamentoParcela.DetalheParcela.Cartao_Numero;
            movimentoFinanceiro.Cheque_Agencia = formaPagamentoParcela.DetalheParcela.Cheque_Agencia;
            movimentoFinanceiro.Cheque_Conta = formaPagamentoParcela.DetalheParcela.Cheque_Conta;
            movimentoFinanceiro.Cheque_Numero = formaPagamentoParcela.DetalheParcela.Cheque_Numero;
            movimentoFinanceiro.Cheque_Terceiro = formaPagamentoParcela.DetalheParcela.Cheque_Terceiro;

            // Only for TEF methods, and only when lines already exist. It assigns the first line's
            // Movimento_TEF object rather than a copy, then points its Movimento_Financeiro__Ide
            // at this new line. Every line holding that object sees the change.
            if (formaPagamento.isTef()
                && movimentoFinanceiroAdicionar.Any())
            {
                movimentoFinanceiro.Movimento_TEF = movimentoFinanceiroAdicionar.FirstOrDefault().Movimento_TEF;
                movimentoFinanceiro.Movimento_TEF.Movimento_Financeiro__Ide = movimentoFinanceiro.Ide;
            }

            return movimentoFinanceiro;
        }

        /// <summary>
        /// Card methods get the instalment count appended, e.g. a description "Crédito" with
        /// Cartao_Qtde 3 gives "Crédito - 3x". Other methods return the description unchanged.
        /// </summary>
        public string getDescricaoForPdv() 
            => Forma_Pagamento.isCartao() ? String.Format("{0} - {1}x", Forma_Pagamento.Descricao, Cartao_Qtde) : Forma_Pagamento.Descricao;
        #endregion
    }
}
