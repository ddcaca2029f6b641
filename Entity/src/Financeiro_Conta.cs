/*
 * Holds a financial account line: the enums whose Description letters are stored in its code
 * strings, the mapped columns, and the rules that read them. Tipo, Situacao, Pagar_Receber and
 * Tipo_Conta each hold one letter, and every is... check compares them with toStringDescription of
 * an enum member, so the Description is the stored format. Discount, interest and fine are
 * computed on each read from today's date, the due date and the logged-in branch's rates, unless
 * they were cancelled or set by hand. setSaveProperties stamps audit data and recomputes the card
 * net value before a save. Static helpers build and check a 22-character store-credit barcode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;
using Util.Exceptions;
using Util.CustomClasses;
using Util;
using Converter = Util.CustomClasses.Converter;
using Util.Enumerators;

namespace Entity
{
    [System.Serializable]
    public partial class Financeiro_Conta
    {
        #region Enumeradores
        public enum SITUACAO
        {
            [Description("A")]
            ABERTA = 'A',
            [Description("N")]
            RENEGOCIADA = 'N',
            [Description("Q")]
            QUITADA = 'Q',
            [Description("T")]
            TODOS = 'T',
            [Description("Q")]
            QUITADO_SITUACAO = QUITADA,
            [Description("Q")] Quitado = QUITADA,
            [Description("Q")] QUITADO = QUITADA,
            [Description("A")] ABERTO = ABERTA,
            [Description("A")] EM_ABERTO = ABERTA,
            [Description("A")] aberta = ABERTA,
            // A card instalment or payable waiting to be settled is open; a change or return line, and a bank debit booked as paid, are settled.
            [Description("A")] PENDENTE = ABERTA,
            [Description("A")] Pendente = ABERTA,
            [Description("Q")] FECHADA = QUITADA,
            [Description("Q")] TITULO = QUITADA,
            [Description("A")] A = ABERTA,
            [Description("Q")] Q = QUITADA,
            [Description("A")] Aberta = ABERTA,
            [Description("A")] AguardandoAprovacao = ABERTA,
            [Description("Q")] Baixada = QUITADA,
            [Description("Q")] EFETIVADO = QUITADA,
            [Description("Q")] PAGO = QUITADA,
            [Description("Q")] quitado = QUITADA,
            [Description("N")] Renegociado = RENEGOCIADA,
            [Description("T")] Todos = TODOS,
            [Description("Q")] LIQUIDADO = QUITADA
        }

        /// <summary>
        /// Values are 0 to 3 and carry no char meaning; only the Description letter is used, and
        /// getStatusVencimento returns it.
        /// </summary>
        public enum STATUS_VENCIMENTO
        {
            [Description("V")]
            VENCIDA,
            [Description("P")]
            PAGO,
            [Description("D")]
            VENCE_NO_DIA,
            [Description("A")]
            A_VENCER
        }

        /// <summary>
        /// Payment kind codes stored in Tipo. Each main member's value is its char code, and its
        /// Description is the stored letter. Every member after PagamentoFornecedorChequeCliente
        /// aliases an earlier kind, some through a chain, such as CLIENTE through Conta_A_Receber
        /// to PARCELAMENTO.
        /// </summary>
        public enum TIPO
        {
            [Description(" ")]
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
            [Description("F")]
            PagamentoFornecedorChequeCliente = 'F',
            // ContaBancariaMovBLL.convertToFinanceiro_Conta's default: no type given.
            [Description(" ")]
            XXX = NONE,
            [Description("T")]
            Cartao = CARTAO,
            [Description("T")]
            OperadoraCartaoAberto = CARTAO,
            [Description("G")]
            ContasPagar = CONTA_PAGAR,
            [Description("P")]
            ParcelamentoAberto = PARCELAMENTO,
            [Description("P")]
            BOLETO = PARCELAMENTO,
            [Description("P")]
            NOTA_PROMISSORIA = PARCELAMENTO,
            [Description("P")]
            RECIBO = PARCELAMENTO,
            [Description("C")] Recebivel_Cheque = CHEQUE,
            [Description("T")] Recebivel_Cartao = CARTAO,
            [Description("P")] Conta_A_Receber = PARCELAMENTO,
            [Description("D")] Entrada_Dinheiro = DINHEIRO,
            [Description("G")] Conta_A_Pagar = CONTA_PAGAR,
            [Description("P")] CLIENTE = Conta_A_Receber,
            [Description("L")] RECEBER_CREDITO = CREDITO_CLIENTE,
            [Description("L")] Credito_Usado_Em_Movimento = CREDITO_CLIENTE,
            [Description("I")] Conta_Bancaria_Credito = CONTA_BANCARIA,
            // Receivables entered in the financial screens (the ones the Mercos sync sends).
            [Description("P")] financeiro = PARCELAMENTO,
            /// <summary>
            /// Troco and TROCO are separate names because C# enum names are case-sensitive, yet
            /// both resolve to 'R'; the same holds for cheque, Cheque and C.
            /// </summary>
            [Description("R")] Troco = TROCO,
            [Description("G")] APagar = CONTA_PAGAR, [Description("G")] PAGAR = CONTA_PAGAR, [Description("L")] Crédito = CREDITO_CLIENTE,
            [Description("G")] AVENCER = CONTA_PAGAR,
            [Description("T")] A_RECEBER = CARTAO,
            [Description("P")] Boleto = PARCELAMENTO,
            [Description("C")] C = CHEQUE,
            [Description("P")] CONTASRECEBER = PARCELAMENTO,
            [Description("T")] Cartao_Credito = CARTAO,
            [Description("C")] Cheque = CHEQUE,
            [Description("C")] cheque = CHEQUE,
            [Description("G")] Despesa = CONTA_PAGAR,
            [Description("G")] NORMAL = CONTA_PAGAR,
            [Description("P")] P = PARCELAMENTO,
            [Description("G")] G = CONTA_PAGAR,
            [Description("T")] T = CARTAO,
            [Description("T")] cartao = CARTAO,
            [Description("D")] Dinheiro = DINHEIRO,
            [Description("O")] geral = OUTRO,
        }

        /// <summary>
        /// Letters stored in Pagar_Receber. DEBITO, PagarAberto, Pagar and ABERTO all resolve to
        /// 'P', so the stored field cannot tell them apart.
        /// </summary>
        public enum PAGAR_RECEBER
        {
            [Description("P")]
            PAGAR = 'P',
            [Description("R")]
            RECEBER = 'R',
            [Description("C")]
            CREDITO = 'C',
            [Description("P")]
            DEBITO = PAGAR,
            [Description("P")]
            PagarAberto = PAGAR,
            [Description("R")]
            ReceberAberto = RECEBER,
            [Description("P")] Pagar = PAGAR,
            [Description("R")] Receber = RECEBER,
            [Description("R")] receber = RECEBER,
            [Description("C")] Credito = CREDITO,
            [Description("R")] R = RECEBER, [Description("P")] ABERTO = PAGAR,
        }

        /// <summary>
        /// COMPRAS is 1 and AVISTA 10001, and the members after AVISTA count on from it. CHEQUE is
        /// 10002, CARTAO 10003, PARCELADO 10004, CH_DEVOL 10005, TROCO 10006 and
        /// RECEB_VARIAS_CONTAS 10007. Inserting a member into that run shifts every later code and
        /// every alias built on one.
        /// </summary>
        public enum Plano_Conta__Padrao
        {
            COMPRAS = 1,
            AVISTA = 10001,
            CHEQUE,
            CARTAO,
            PARCELADO,
            CH_DEVOL,
            TROCO,
            RECEB_VARIAS_CONTAS,
            // The payment handlers' default accounts: cash and bank credit are paid at once, a card goes to CARTAO,
            // instalments to PARCELADO, a payable or bank debit of an entry to COMPRAS.
            ENTRADA_DE_MERCADORIA = AVISTA,
            /// <summary>
            /// RECEITA_PADRAO is 10003 and VENDA_DE_MERCADORIA 10004, taken from CARTAO and
            /// PARCELADO, while the two members below both resolve to 1.
            /// </summary>
            RECEITA_PADRAO = CARTAO,
            VENDA_DE_MERCADORIA = PARCELADO,
            ENTRADA_EM_CONTA = COMPRAS,
            IMPORTACAO_DE_EXTRATO = COMPRAS
        }

        /// <summary>
        /// TOTAL is 0 and PARCIAL 1, and the lower-case names are aliases of those two, so the
        /// cheque and card enums differ only in type.
        /// </summary>
        public enum TIPO_RETIRADA_CHEQUE { TOTAL, PARCIAL, recebidos_caixa = TOTAL, selecionados = PARCIAL };
        public enum TIPO_RETIRADA_CARTAO { TOTAL, PARCIAL, recebidos_caixa = TOTAL, selecionados = PARCIAL };

        /// <summary>
        /// Numbering starts at 1, so a field of this type left at its default of 0 matches neither
        /// member.
        /// </summary>
        public enum TIPO_LANCAMENTO
        {
            DIVIDIR = 1,
            REPETIR = 2
        }

        /// <summary>
        /// As with TIPO_LANCAMENTO, 0 has no name here.
        /// </summary>
        public enum TIPO_INTERVALO
        {
            MES = 1,
            DIA = 2
        }

        /// <summary>
        /// Letters stored in Tipo_Conta and read by getTipo_Parcelamento and the isBoleto, isCarnet
        /// and isCarteira checks. Only Banco and Credito_do_Cliente add new letters, 'I' and 'L';
        /// every other alias resolves to CARTEIRA, CARNET, BOLETA, OUTRO or DINHEIRO.
        /// </summary>
        public enum TIPO_CONTA
        {
            [Description("C")]
            CARTEIRA = 'C',
            [Description("T")]
            CARNET = 'T',
            [Description("B")]
            BOLETA = 'B',
            [Description("O")]
            OUTRO = 'O',
            [Description("D")]
            DINHEIRO = 'D',
            [Description("D")] Dinheiro = DINHEIRO,
            // A bill paid through a bank account, as TIPO.CONTA_BANCARIA.
            [Description("I")] Banco = 'I',
            [Description("B")] BOLETO = BOLETA,
            [Description("I")] Conta_Bancaria = Banco,
            [Description("I")] DEBITO_EM_CONTA_BANCARIA = Banco,
            // Store credit used in a movement, with the letter of TIPO.CREDITO_CLIENTE as Banco has that of TIPO.CONTA_BANCARIA.
            [Description("L")] Credito_do_Cliente = 'L',
            [Description("O")] ANALITICO = OUTRO,
            [Description("B")] B = BOLETA,
            [Description("B")] BOLETO_BANCARIO = BOLETA,
            [Description("C")] C = CARTEIRA,
            [Description("D")] D = DINHEIRO,
            [Description("O")] Financeiro = OUTRO,
            [Description("O")] O = OUTRO,
            [Description("C")] PARCELADO = CARTEIRA,
            [Description("T")] T = CARNET,
            [Description("O")] outras_entradas_saidas = OUTRO,
            [Description("O")] AVULSO = OUTRO
        }

        /// <summary>
        /// The kind of a bank slip settled by the bank's return file; its letter is the TIPO_CONTA a slip receivable carries.
        /// </summary>
        public enum TIPO_BOLETO
        {
            [Description("B")]
            Normal = 'B'
        }

        /// <summary>
        /// Values are the fiscal document model numbers stored as an int in ModeloDfe, such as 55
        /// for NF-e and 65 for NFC-e; the Description is the display name.
        /// </summary>
        public enum MODELO_DFE
        {
            [Description("Energia Elétrica")]
            ENERGIA_ELETRICA = 6,
            [Description("Comunicação")]
            COMUNICACAO = 21,
            [Description("Telecomunicações")]
            TELECOMUNICACAO = 22,
            [Description("NF-e")]
            NFE = 55,
            [Description("CT-e")]
            CTE = 57,
            [Description("CF-e")]
            CFE = 59,
            [Description("NFC-e")]
            NFCE = 65
        }


        /// <summary>
        /// Stored as an int in ModalidadeFreteDfe, which the constructor sets to NENHUMA, 0.
        /// SEM_OCORRENCIA_TRANSPORTE shares 3 with OUTROS.
        /// </summary>
        public enum MODALIDADE_FRETE
        {
            [Description(" ")]
            NENHUMA = 0,
            [Description("CIF")]
            CIF = 1,
            [Description("FOB")]
            FOB = 2,
            [Description("Outros")]
            OUTROS = 3,
            // Written as 0 (others) in Sintegra's type 70 record.
            [Description("Outros")]
            SEM_OCORRENCIA_TRANSPORTE = OUTROS
        }

        /// <summary>
        /// Member names, not numbers, are what get saved: the MovimentoFinanceiro builder writes
        /// TELA_LINK.Movimento.ToString() into Tela_Origem, so renaming a member changes the stored
        /// and matched text. No member aliases another, which keeps ToString unambiguous.
        /// </summary>
        public enum TELA_LINK
        {
            Movimento,
            Caixa,
            Conta,
            Conta_Corrente,
            Nao_Definido,
            Conversor,
            // A bank-account movement; its name is what Tela_Origem stores.
            CONTA_BANCARIA_MOV,
            // Receivables brought in by the Conversor from Hiper and SGBR.
            _costurasys,
        }

        public enum FILTRO_CARTAO
        {
            [Description(" ")]
            TODOS,
            [Description("Crédito")]
            CREDITO,
            [Description("Débito")]
            DEBITO,
            [Description("Por administradora")]
            ADMINISTRADORA,
            [Description(" ")]
            ALL = TODOS,
            [Description(" ")]
            Todas = TODOS,
            [Description(" ")]
            NENHUM = TODOS,
            [Description("Crédito")]
            CARTAO_CREDITO = CREDITO,
            [Description("Crédito")]
            Credito = CREDITO,
            [Description("Crédito")]
            POR_CREDITO = CREDITO,
            [Description("Débito")]
            CARTAO_DEBITO = DEBITO,
            [Description("Débito")]
            Debito = DEBITO,
            [Description("Débito")]
            POR_DEBITO = DEBITO,
            [Description("Por administradora")]
            EspecificoAdmCartao = ADMINISTRADORA,
            [Description("Por administradora")]
            INDIVIDUAL = ADMINISTRADORA,
            [Description("Por administradora")]
            POR_ADMINISTRADORA = ADMINISTRADORA,
            [Description("Por administradora")] CARTAO = ADMINISTRADORA,
        }
        #endregion

        #region Propriedades mapeadas
        /// <summary>
        /// The key stays Guid.Empty after construction until a caller assigns one.
        /// </summary>
        public Guid Ide { get; set; }
        public Guid Movimento__Ide { get; set; }
        /// <summary>
        /// Flat key columns like this one are views over a nested object. Both get and set create
        /// an empty Filial when it is null, so reading the key never hits null and writing it fills
        /// the nested Codigo. Caixa, Cliente, Plano_Conta, Centro_Custo, Vendedor,
        /// AdministradoraCartao, Cheque_Banco, ContaCorrenteCarteira and Funcionario_AlteracaoObj
        /// follow the same pattern below.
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
        public Filial Filial { get; set; }
        /// <summary>
        /// Holds one PAGAR_RECEBER letter, 'P', 'R' or 'C', and is empty after construction.
        /// </summary>
        public string Pagar_Receber { get; set; }
        /// <summary>
        /// Holds one TIPO letter; getTipo, getDetalheConta and all the payment-kind checks compare
        /// against it.
        /// </summary>
        public string Tipo { get; set; }
        public string Tipo_Conta { get; set; }
        public string Tipo_Recebimento { get; set; }
        /// <summary>
        /// Holds 'A', 'N' or 'Q'. It is empty after construction, which isAberta treats as not open
        /// and isQuitadoOrRenegociado as settled.
        /// </summary>
        public string Situacao { get; set; }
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
        public Caixa Caixa { get; set; }
        /// <summary>
        /// Cliente__Codigo and Cli_For__Ide write into whichever Cliente object is attached. The
        /// MovimentoFinanceiro builder attaches the movement's own Cli_For or carrier by reference,
        /// so setting these keys there changes that shared object.
        /// </summary>
        public long Cliente__Codigo
        {
            get
            {
                if (Cliente == null) Cliente = new Cli_For();
                return Cliente.Codigo;
            }
            set
            {
                if (Cliente == null) Cliente = new Cli_For();
                Cliente.Codigo = value;
            }
        }
        public Guid Cli_For__Ide
        {
            get
            {
                if (Cliente == null) Cliente = new Cli_For();
                return Cliente.Ide;
            }
            set
            {
                if (Cliente == null) Cliente = new Cli_For();
                Cliente.Ide = value;
            }
        }
        public Cli_For Cliente { get; set; }
        public int Plano_Conta__Codigo
        {
            get
            {
                if (Plano_Conta == null) Plano_Conta = new PlanoConta1();
                return Plano_Conta.Codigo;
            }
            set
            {
                if (Plano_Conta == null) Plano_Conta = new PlanoConta1();
                Plano_Conta.Codigo = value;
            }
        }
        public PlanoConta1 Plano_Conta { get; set; }
        public Guid Centro_Custo__Ide
        {
            get
            {
                if (Centro_Custo == null) Centro_Custo = new CentroCusto();
                return Centro_Custo.Ide;
            }
            set
            {
                if (Centro_Custo == null) Centro_Custo = new CentroCusto();
                Centro_Custo.Ide = value;
            }
        }
        public CentroCusto Centro_Custo { get; set; }
        public int Vendedor__Codigo
        {
            get
            {
                if (Vendedor == null) Vendedor = new Funcionario();
                return Vendedor.Codigo;
            }
            set
            {
                if (Vendedor == null) Vendedor = new Funcionario();
                Vendedor.Codigo = value;
            }
        }
        public Guid Vendedor__Ide
        {
            get
            {
                if (Vendedor == null) Vendedor = new Funcionario();
                return Vendedor.Ide;
            }
            set
            {
                if (Vendedor == null) Vendedor = new Funcionario();
                Vendedor.Ide = value;
            }
        }
        public Funcionario Vendedor { get; set; }
        public int Sequencia { get; set; }
        public int NFCe { get; set; }
        public int NFe { get; set; }
        public int CFe { get; set; }
        public string Fatura { get; set; }
        public string Descricao { get; set; }
        public DateTime Emissao { get; set; }
        public DateTime Vencimento { get; set; }
        public DateTime Vencimento_Original { get; set; }
        /// <summary>
        /// Settlement date, read by isSamePlanoAndData and getDiasAtraso. After construction it
        /// holds 1900-01-01.
        /// </summary>
        public DateTime Quitacao { get; set; }
        public DateTime Quitacao_Original { get; set; }
        /// <summary>
        /// Valor is the face amount. Valor_Final is written only by the calcValorFinal methods or
        /// the builder, while the get...Calculado properties derive their totals from Valor on each
        /// read.
        /// </summary>
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal Juros { get; set; }
        public decimal Multa { get; set; }
        public decimal Valor_Final { get; set; }
        public decimal Valor_Quitado { get; set; }
        public int AdministradoraCartao__Codigo
        {
            get
            {
                if (this.AdministradoraCartao == null) this.AdministradoraCartao = new AdministradoraCartao();
                return this.AdministradoraCartao.Codigo;
            }
            set
            {
                if (this.AdministradoraCartao == null) this.AdministradoraCartao = new AdministradoraCartao();
                this.AdministradoraCartao.Codigo = value;
            }
        }
        public AdministradoraCartao AdministradoraCartao { get; set; }
        public string Cartao_Numero { get; set; }
        public string Boleto_Nosso_Numero { get; set; }
        public string Boleto_DV { get; set; }
        public int Cheque_Banco__Codigo
        {
            get
            {
                if (Cheque_Banco == null) Cheque_Banco = new Banco();
                return Cheque_Banco.Codigo;
            }
            set
            {
                if (Cheque_Banco == null) Cheque_Banco = new Banco();
                Cheque_Banco.Codigo = value;
            }
        }
        public Banco Cheque_Banco { get; set; }
        public string Cheque_Agencia { get; set; }
        public string Cheque_Conta { get; set; }
        public string Cheque_Numero { get; set; }
        public string Cheque_Terceiro { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Parcela_Numero { get; set; }
        public string Parcela_Descricao { get; set; }
        public DateTime Data_Criacao { get; set; }
        public DateTime DataCompetencia { get; set; }
        public string Tela_Origem { get; set; }
        public string Tela_Destino { get; set; }
        public Guid Ide_Origem { get; set; }
        public Guid Ide_Destino { get; set; }
        public List<Financeiro_Caixa_Link> Link { get; set; }
        public string Machine_Name { get; set; }
        public string Versao { get; set; }
        public int Id { get; set; }
        public string Nosso_Numero { get; set; }
        public Guid Conta_Corrente_Carteira__Ide
        {
            get
            {
                if (ContaCorrenteCarteira == null) ContaCorrenteCarteira = new ContaBancariaCarteira();
                return ContaCorrenteCarteira.Ide;
            }
            set
            {
                if (ContaCorrenteCarteira == null) ContaCorrenteCarteira = new ContaBancariaCarteira();
                ContaCorrenteCarteira.Ide = value;
            }
        }
        public ContaBancariaCarteira ContaCorrenteCarteira { get; set; }
        public string Save_Machine_Mac { get; set; }
        public string Machine_Mac_Alteracao { get; set; }
        public string Machine_Name_Alteracao { get; set; }
        public Funcionario Funcionario_AlteracaoObj { get; set; }
        public Guid Funcionario_Alteracao__Ide
        {
            get
            {
                if (Funcionario_AlteracaoObj == null) Funcionario_AlteracaoObj = new Funcionario();
                return Funcionario_AlteracaoObj.Ide;
            }
            set
            {
                if (Funcionario_AlteracaoObj == null) Funcionario_AlteracaoObj = new Funcionario();
                Funcionario_AlteracaoObj.Ide = value;
            }
        }
        public int Funcionario_Alteracao
        {
            get
            {
                if (Funcionario_AlteracaoObj == null) Funcionario_AlteracaoObj = new Funcionario();
                return Funcionario_AlteracaoObj.Codigo;
            }
            set
            {
                if (Funcionario_AlteracaoObj == null) Funcionario_AlteracaoObj = new Funcionario();
                Funcionario_AlteracaoObj.Codigo = value;
            }
        }
        public int Status { get; set; }
        public int Quitacao_Filial__Codigo { get; set; }
        public int Controle { get; set; }
        /// <summary>
        /// calcValorLiquidoCartao sets this from Valor and the administrator's Taxa.
        /// getValor_Final_Calculado and getValorOrLiquido use it in place of Valor for card lines.
        /// </summary>
        public decimal ValorLiquido { get; set; }
        public int NotaEntrada { get; set; }
        public bool ConfirmacaoEntregue { get; set; }
        public Guid TokenBridge { get; set; }
        public int ModeloDfe { get; set; }
        public string SerieDfe { get; set; }
        public string SubserieDfe { get; set; }
        public string ChaveDfe { get; set; }
        public DateTime EmissaoDfe { get; set; }
        public DateTime DataHoraEntradaDfe { get; set; }
        public int CfopDfe { get; set; }
        public decimal BcIcmsDfe { get; set; }
        public decimal ValorIcmsDfe { get; set; }
        public decimal IcmsPercDfe { get; set; }
        public decimal BcIcmsStDfe { get; set; }
        public decimal ValorIcmsStDfe { get; set; }
        public decimal ValorFreteDfe { get; set; }
        public decimal ValorSeguroDfe { get; set; }
        public decimal ValorOutrosDfe { get; set; }
        public decimal ValorDescontoDfe { get; set; }
        public decimal ValorTotalDfe { get; set; }
        public decimal ValorIsencaoDfe { get; set; }
        public int ModalidadeFreteDfe { get; set; }
        public int CstIcmsDfe { get; set; }
        public int IdMercos { get; set; }
        public Funcionario FuncionarioQuitacao { get; set; }
        /// <summary>
        /// Reads and writes through FuncionarioQuitacao without creating it, relying on the
        /// constructor to have set that object.
        /// </summary>
        public Guid FuncionarioQuitacao__Ide { get { return FuncionarioQuitacao.Ide; } set { FuncionarioQuitacao.Ide = value; } }
        #endregion

        #region Contrutores
        /// <summary>
        /// Leaves every reference property non-null and every string empty, so the key properties
        /// and is... checks work on a fresh object. Dates start at 1900-01-01, except
        /// DataCompetencia and the two DFe dates, which take Tool.getDefaultDateTime(). Ide and all
        /// Guid keys start as Guid.Empty.
        /// </summary>
        public Financeiro_Conta()
        {
            this.Ide = Guid.Empty;
            this.Movimento__Ide = Guid.Empty;
            this.Filial = new Filial();
            this.Pagar_Receber = string.Empty;
            this.Tipo = string.Empty;
            this.Tipo_Conta = string.Empty;
            this.Tipo_Recebimento = string.Empty;
            this.Situacao = string.Empty;
            this.Caixa = new Caixa();
            this.Cliente = new Cli_For();
            this.Plano_Conta = new PlanoConta1();
            this.Centro_Custo = new CentroCusto();
            this.Vendedor = new Funcionario();
            this.ContaCorrenteCarteira = new ContaBancariaCarteira();
            this.Sequencia = 0;
            this.NFCe = 0;
            this.NFe = 0;
            this.Fatura = string.Empty;
            this.Descricao = string.Empty;
            this.Emissao = new DateTime(1900, 1, 1);
            this.Vencimento = new DateTime(1900, 1, 1);
            this.Vencimento_Original = new DateTime(1900, 1, 1);
            this.Quitacao = new DateTime(1900, 1, 1);
            this.Quitacao_Original = new DateTime(1900, 1, 1);
            this.Valor = 0;
            this.Desconto = 0;
            this.Juros = 0;
            this.Multa = 0;
            this.Valor_Final = 0;
            this.Valor_Quitado = 0;
            this.AdministradoraCartao = new AdministradoraCartao();
            this.Cartao_Numero = string.Empty;
            this.Boleto_Nosso_Numero = string.Empty;
            this.Boleto_DV = string.Empty;
            this.Cheque_Banco = new Banco();
            this.Cheque_Agencia = string.Empty;
            this.Cheque_Conta = string.Empty;
            this.Cheque_Numero = string.Empty;
            this.Cheque_Terceiro = string.Empty;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Parcela_Numero = 0;
            this.Parcela_Descricao = string.Empty;
            this.Data_Criacao = new DateTime(1900, 1, 1);
            this.DataCompetencia = Tool.getDefaultDateTime();
            this.Tela_Origem = string.Empty;
            this.Tela_Destino = string.Empty;
            this.Ide_Origem = Guid.Empty;
            this.Ide_Destino = Guid.Empty;
            this.Link = new List<Financeiro_Caixa_Link>();
            this.Machine_Name = string.Empty;
            this.Versao = string.Empty;
            this.Nosso_Numero = string.Empty;
            this.Conta_Corrente_Carteira__Ide = Guid.Empty;
            this.Save_Machine_Mac = string.Empty;
            this.Machine_Mac_Alteracao = string.Empty;
            this.Machine_Name_Alteracao = string.Empty;
            this.Funcionario_AlteracaoObj = new Funcionario();
            this.Status = 0;
            this.Quitacao_Filial__Codigo = 0;
            // Both flags start false, so the computed discount, interest and fine apply by
            // default.
            this.Juros_Cancelados = false;
            this.Desc_Cancelado = false;
            this.Controle = 0;

            this.ValorLiquido = 0;
            this.NotaEntrada = 0;

            this.ModeloDfe = 0;
            this.SerieDfe = this.SubserieDfe = ChaveDfe = String.Empty;
            this.EmissaoDfe = Tool.getDefaultDateTime();
            this.DataHoraEntradaDfe = Tool.getDefaultDateTime();
            this.Cfop = new Cfop();
            this.CfopDfe = 0;
            this.BcIcmsDfe = 0;
            this.ValorIcmsDfe = 0;
            this.IcmsPercDfe = 0;
            this.BcIcmsStDfe = 0;
            this.ValorIcmsStDfe = 0;
            this.ValorFreteDfe = 0;
            this.ValorSeguroDfe = 0;
            this.ValorOutrosDfe = 0;
            this.ValorDescontoDfe = 0;
            this.ValorTotalDfe = 0;
            ConfirmacaoEntregue = false;
            TokenBridge = System.Guid.Empty;
            this.ValorIsencaoDfe = 0;
            // Stored as the int of NENHUMA, 0.
            this.ModalidadeFreteDfe = MODALIDADE_FRETE.NENHUMA.toInt();
            this.CstIcmsDfe = 0;
            this.IdMercos = 0;

            this.FuncionarioQuitacao = new Funcionario();
        }

        #endregion

        /// <summary>
        /// Stamps a record before saving. Outside sync-bridge mode it sets Data_Criacao only while
        /// it is a default date, always refreshes the alteration time, user, version and machine
        /// MAC and name, and keeps the first machine name, MAC and bridge token. It then recomputes
        /// ValorLiquido and sets the sync Status. In sync-bridge mode it only moves an Integrado
        /// record back to Pendente.
        /// </summary>
        public void setSaveProperties(bool gravaRegistroBloqueado)
        {
            if (!(Login.get.IsSyncBridge))
            {
                if (this.Data_Criacao.isDefaultDate()) this.Data_Criacao = DateTime.Now;
                this.Data_Alteracao = DateTime.Now;
                this.Funcionario_AlteracaoObj = Login.get.copyUser;
                this.Versao = Login.get.AppVersion;

                if (this.Machine_Name.isEmpty()) this.Machine_Name = Login.get.Machine_Name;
                if (this.Save_Machine_Mac.isEmpty()) this.Save_Machine_Mac = Login.get.Machine_Mac;
                if (this.TokenBridge.isEmpty()) this.TokenBridge = Login.get.TokenBridge;

                this.Machine_Mac_Alteracao = Login.get.Machine_Mac;
                this.Machine_Name_Alteracao = Login.get.Machine_Name;
                // Recomputed on every save, so a changed Valor or card administrator reaches
                // ValorLiquido.
                this.calcValorLiquidoCartao();

                // On the bridge server every save of a record not marked Excluido sets it to
                // Modificado. Elsewhere a record already Modificado makes the save throw unless
                // gravaRegistroBloqueado is true; other statuses pass unchanged.
                if (Login.get.BridgeServer && !this.Status.Equals(Registro.Status.Excluido.toInt())) this.Status = (int)Registro.Status.Modificado;
                else if (this.Status.Equals((int)Registro.Status.Modificado) && !gravaRegistroBloqueado) throw new ExceptionFP("Operação bloqueada no modo Bridge.");
            }
            else if (this.Status.Equals((int)Registro.Status.Integrado))
                this.Status = (int)Registro.Status.Pendente;
        }

        #region Propriedades virtuais
        /// <summary>
        /// Reads and writes through Vendedor, which the constructor creates.
        /// </summary>
        public string Vendedor__Nome { get { return Vendedor.Nome; } set { Vendedor.Nome = value; } }

        #endregion

        #region Propriedades publicas
        /// <summary>
        /// These flags steer the get...Calculado properties. A cancelled flag forces its computed
        /// value to 0, and a manual flag returns the stored Juros or Desconto as entered.
        /// </summary>
        public bool Juros_Cancelados { get; set; }
        public bool Desc_Cancelado { get; set; }
        public bool Juros_Alterados_Manualmente { get; set; }
        public bool Desc_Alterado_Manualmente { get; set; }

        public Cfop Cfop { get; set; }
        #endregion

        #region Metodos e propriedades adicionais   

        /// <summary>
        /// Returns a STATUS_VENCIMENTO letter. A settled or renegotiated conta gives 'P' whatever
        /// its date. Otherwise only the date parts are compared with today: due yesterday gives
        /// 'V', today 'D' and tomorrow 'A'.
        /// </summary>
        public string getStatusVencimento
        {
            get
            {
                if (Situacao.Equals(SITUACAO.QUITADA.toStringDescription()) || Situacao.Equals(SITUACAO.RENEGOCIADA.toStringDescription()))
                    return STATUS_VENCIMENTO.PAGO.toStringDescription();
                else if (Vencimento.Date > DateTime.Now.Date)
                    return STATUS_VENCIMENTO.A_VENCER.toStringDescription();
                else if (Vencimento.Date.Equals(DateTime.Now.Date))
                    return STATUS_VENCIMENTO.VENCE_NO_DIA.toStringDescription();
                else if (Vencimento.Date < DateTime.Now.Date)
                    return STATUS_VENCIMENTO.VENCIDA.toStringDescription();
                else return string.Empty;
            }
        }

        /// <summary>
        /// True when the plan code matches and the settlement date falls in the same month and year
        /// as dataBase. The day is ignored, so 3 March and 28 March of one year match.
        /// </summary>
        public bool isSamePlanoAndData(PlanoConta1 planoConta, DateTime dataBase)
            => Plano_Conta.Codigo.Equals(planoConta.Codigo)
            && Quitacao.Month.Equals(dataBase.Month)
            && Quitacao.Year.Equals(dataBase.Year);

        /// <summary>
        /// Maps the Tipo letter to a display name. Kinds without a branch, such as GERAR_CREDITO,
        /// CREDITO_GERADO_TROCA_MAIOR or an empty Tipo, give an empty string. Both money-return
        /// kinds, 'W' and 'B', show as Dinheiro entrada.
        /// </summary>
        public string getTipo
        {
            get
            {
                if (this.isDinheiro()) return "Dinheiro";
                else if (this.isCheque()) return "Cheque";
                else if (this.isCartao()) return "Cartão";
                else if (this.isParcelado()) return "Parcelamento";
                else if (this.isTroco()) return "Troco";
                else if (this.isOutro()) return "Outro";
                else if (this.isCreditoCliente()) return "Crédito";
                else if (this.isContaBancaria()) return "Contas bancária";
                else if (this.isCreditoTroca()) return "Crédito de troca";
                else if (this.isCreditoDevolucao()) return "Crédito de devolução";
                else if (this.isContaPagar()) return "Conta pagar";
                else if (this.isDevolveDinheiro() || this.isDevolveDinheiroDeTrocaMaior()) return "Dinheiro entrada";
                else if (this.isTrocoEntrada()) return "Troco entrada";
                else return string.Empty;
            }
        }

        /// <summary>
        /// Casting the enum to char gives the same letter as its Description. So 'A', 'N' and 'Q'
        /// map to names, and anything else, including an empty Situacao, gives an empty string.
        /// </summary>
        public string getSituacao
        {
            get
            {
                if (Situacao.Equals(((char)SITUACAO.ABERTA).ToString()))
                    return "Aberta";
                else if (Situacao.Equals(((char)SITUACAO.RENEGOCIADA).ToString()))
                    return "Renegociada";
                else if (Situacao.Equals(((char)SITUACAO.QUITADA).ToString()))
                    return "Quitada";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Cheques show the bank and cheque number, and cards the administrator plus the card
        /// number when one is set. Instalments show their account kind, and every other type gives
        /// an empty string.
        /// </summary>
        public string getDetalheConta
        {
            get
            {
                if (this.isCheque())
                    return "Banco: " + Cheque_Banco.Nome + " - Cheque Num: " + Cheque_Numero;
                if (this.isCartao())
                    return "Cartão: " + this.AdministradoraCartao.Nome + " " + (Cartao_Numero.isEmpty() ? string.Empty : "- Num: " + Cartao_Numero);
                if (this.isParcelado())
                    return getTipo_Parcelamento;
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads Tipo_Conta alone, so it names the kind even when Tipo is not PARCELAMENTO. OUTRO,
        /// Banco and Credito_do_Cliente give an empty string.
        /// </summary>
        public string getTipo_Parcelamento
        {
            get
            {
                if (Tipo_Conta.Equals(TIPO_CONTA.CARTEIRA.toStringDescription())) return "Carteira";
                else if (Tipo_Conta.Equals(TIPO_CONTA.BOLETA.toStringDescription())) return "Boleta";
                else if (Tipo_Conta.Equals(TIPO_CONTA.CARNET.toStringDescription())) return "Carnê";
                else if (Tipo_Conta.Equals(TIPO_CONTA.DINHEIRO.toStringDescription())) return "Dinheiro";
                else return string.Empty;
            }
        }

        #region Is situção conta
        public bool isAberta() => Situacao.Equals(SITUACAO.ABERTA.toStringDescription());
        /// <summary>
        /// Defined as not open rather than as 'Q' or 'N', so an empty or unknown Situacao counts as
        /// settled here and in isNotQuitadoOrRenegociado.
        /// </summary>
        public bool isQuitadoOrRenegociado() => !Situacao.Equals(SITUACAO.ABERTA.toStringDescription());
        public bool isNotQuitadoOrRenegociado() => !this.isQuitadoOrRenegociado();
        public bool isQuitado() => Situacao.Equals(SITUACAO.QUITADA.toStringDescription());
        public bool isRenegociado() => Situacao.Equals(SITUACAO.RENEGOCIADA.toStringDescription());
        public bool isChequeOrParcelado() => Tipo.Equals(TIPO.CHEQUE.toStringDescription()) || Tipo.Equals(TIPO.PARCELAMENTO.toStringDescription());
        public bool isNotChequeOrParcelado() => !this.isChequeOrParcelado();
        #endregion

        #region Formas de pagamento

        public bool isDinheiro() => Tipo.Equals(TIPO.DINHEIRO.toStringDescription());
        public bool isCheque() => Tipo.Equals(TIPO.CHEQUE.toStringDescription());
        public bool isParcelado() => Tipo.Equals(TIPO.PARCELAMENTO.toStringDescription());
        // Parcelamento por tipo
        public bool isBoleto() => Tipo.Equals(TIPO.PARCELAMENTO.toStringDescription()) && Tipo_Conta.Equals(TIPO_CONTA.BOLETA.toStringDescription());
        /// <summary>
        /// These need both Tipo PARCELAMENTO and the matching Tipo_Conta, unlike
        /// getTipo_Parcelamento, which checks Tipo_Conta only.
        /// </summary>
        public bool isCarnet() => Tipo.Equals(TIPO.PARCELAMENTO.toStringDescription()) && Tipo_Conta.Equals(TIPO_CONTA.CARNET.toStringDescription());
        public bool isCarteira() => Tipo.Equals(TIPO.PARCELAMENTO.toStringDescription()) && Tipo_Conta.Equals(TIPO_CONTA.CARTEIRA.toStringDescription());

        public bool isContaBancaria() => Tipo.Equals(TIPO.CONTA_BANCARIA.toStringDescription());
        public bool isContaBancariaEntrada() => Tipo.Equals(TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription());
        //Cartão
        public bool isCartao() => Tipo.Equals(TIPO.CARTAO.toStringDescription());
        /// <summary>
        /// Credit and debit are told apart by the administrator's own Tipo. A card line whose
        /// administrator has neither letter passes isCartao but neither of these.
        /// </summary>
        public bool isCartaoCredito() => Tipo.Equals(TIPO.CARTAO.toStringDescription())
                                        && this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription());
        public bool isCartaoDebito() => Tipo.Equals(TIPO.CARTAO.toStringDescription())
                                        && this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription());

        public bool isCreditoCliente() => Tipo.Equals(TIPO.CREDITO_CLIENTE.toStringDescription());
        public bool isNotCreditoCliente() => !this.isCreditoCliente();
        public bool isTroco() => Tipo.Equals(TIPO.TROCO.toStringDescription());
        public bool isNotTroco() => !this.isTroco();
        public bool isTrocoEntrada() => Tipo.Equals(TIPO.TROCO_ENTRADA.toStringDescription());
        public bool isNotTrocoEntrada() => !this.isTrocoEntrada();
        public bool isGerarCredito() => Tipo.Equals(TIPO.GERAR_CREDITO.toStringDescription());
        public bool isNotGerarCredito() => !this.isGerarCredito();
        public bool isCreditoGeradoDeTrocaMaior() => Tipo.Equals(TIPO.CREDITO_GERADO_TROCA_MAIOR.toStringDescription());
        public bool isCreditoTroca() => Tipo.Equals(TIPO.CREDITO_DE_TROCA.toStringDescription());
        public bool isNotCreditoTroca() => !this.isCreditoTroca();
        /// <summary>
        /// DINHEIRO_ENTRADA and its larger-exchange variant 'B' have separate checks.
        /// isNotDevolveDinheiro and isGerarCreditoOrDevolveDinheiro test only the first.
        /// </summary>
        public bool isDevolveDinheiro() => Tipo.Equals(TIPO.DINHEIRO_ENTRADA.toStringDescription());
        public bool isDevolveDinheiroDeTrocaMaior() => Tipo.Equals(TIPO.DINHEIRO_ENTRADA_GERADO_TROCA_MAIOR.toStringDescription());
        public bool isNotDevolveDinheiro() => !this.isDevolveDinheiro();
        public bool isGerarCreditoOrDevolveDinheiro() => this.isGerarCredito() || this.isDevolveDinheiro();
        public bool isContaPagar() => Tipo.Equals(TIPO.CONTA_PAGAR.toStringDescription());
        public bool isOutro() => Tipo.Equals(TIPO.OUTRO.toStringDescription());
        public bool isNotOutro() => !this.isOutro();
        public bool isCreditoDevolucao() => Tipo.Equals(TIPO.CREDITO_DE_DEVOLUCAO.toStringDescription());
        public bool isNotCreditoDevolucao() => !this.isCreditoDevolucao();



        #endregion

        #region Pagar ou receber
        /// <summary>
        /// Each pair with and without the PagarReceberTipo prefix tests the same letter. Any value
        /// other than 'P' or 'R', including 'C', passes both isNotPagar and isNotReceber.
        /// </summary>
        public bool isPagarReceberTipoPagar() => Pagar_Receber.Equals(PAGAR_RECEBER.PAGAR.toStringDescription());
        public bool isPagarReceberTipoReceber() => Pagar_Receber.Equals(PAGAR_RECEBER.RECEBER.toStringDescription());
        public bool isReceber() => Pagar_Receber.Equals(PAGAR_RECEBER.RECEBER.toStringDescription());
        public bool isNotReceber() => !this.isReceber();
        public bool isPagar() => Pagar_Receber.Equals(PAGAR_RECEBER.PAGAR.toStringDescription());
        public bool isNotPagar() => !this.isPagar();
        public bool isCredito() => Pagar_Receber.Equals(PAGAR_RECEBER.CREDITO.toStringDescription());
        public bool isNotCredito() => !this.isCredito();
        #endregion

        /// <summary>
        /// These spell an amount in words through toExtenso. The final-value one uses the live
        /// computed total, so its text changes with today's date.
        /// </summary>
        public string getValorPorExtenso => Valor.toExtenso();
        public string getValorFinalPorExtenso => this.getValor_Final_Calculado.toExtenso();
        public string getValorQuitadoPorExtenso => Valor_Quitado.toExtenso();
        public string getValorLiquidoPorExtenso => ValorLiquido.toExtenso();
        public string Cliente__Nome { get { return Cliente.Nome; } set { Cliente.Nome = value; } }
        public string getIdeCompress => this.Ide.toString();

        //Descontos e juros
        public decimal getDesconto_Calculado
        {
            get
            {
                // Early-payment discount. A cancelled discount gives 0 and a manual one is
                // returned as entered; otherwise a discount applies only on or before the due
                // date.
                if (Desc_Cancelado)
                    return 0;
                else if (this.Desc_Alterado_Manualmente)
                    return this.Desconto;
                // The assignment inside the test keeps the day count for the formula below; zero
                // or negative means not yet late.
                TimeSpan daysLate = new TimeSpan();
                if ((daysLate = (DateTime.Now.Date - this.Vencimento.Date)).TotalDays <= 0)
                {
                    if (this.Desconto.isZero())
                    {
                        // With no stored discount, the branch's monthly percentage is prorated by
                        // days early over a 30-day month. Valor 100.00 at 2% and 15 days early
                        // gives 100 × 0.02 × 15/30 = 1.00, rounded to cents away from zero. On the
                        // due date itself the factor is 0, so the result is 0.
                        decimal porcentagem = Login.get.Filial.Desconto;
                        if (porcentagem.isGreaterThanZero())
                        {
                            int diasNoMes = 30;// Mês comercial
                            decimal fator = Math.Abs(daysLate.TotalDays.toDecimal() / diasNoMes.toDecimal());
                            return decimal.Round(this.Valor * ((porcentagem / 100M) * (fator)), 2, MidpointRounding.AwayFromZero);
                        }
                        else return 0;
                    }
                    else return this.Desconto;
                }
                else return 0;
            }
        }

        public decimal getMulta_Calculado
        {
            get
            {
                // A cancelled or manually altered interest also drops the fine to 0, instead of
                // returning the stored Multa.
                if (Juros_Cancelados || Juros_Alterados_Manualmente)
                    return 0;
                // The fine starts only once days late exceed the branch's Carencia; with Carencia
                // 5, a conta 5 days late has none and one 6 days late has the full fine. Without a
                // stored Multa it is one flat share of Valor, not a daily one: 200.00 at 2% gives
                // 4.00.
                if (Login.get.Filial.Carencia < (DateTime.Now.Date - this.Vencimento.Date).TotalDays)
                {
                    if (this.Multa == 0)
                        return decimal.Round(this.Valor * Login.get.Filial.Multa / 100, 2, MidpointRounding.AwayFromZero);
                    else
                        return Multa;
                }
                else
                    return 0;
            }
        }

        public decimal getJuros_Calculado
        {
            get
            {
                // Interest grows with days late, unlike the fine. It is 0 when cancelled, the
                // stored Juros when altered by hand, and otherwise 0 until days late exceed the
                // branch's Carencia.
                if (Juros_Cancelados)
                {
                    return 0;
                }
                else if (this.Juros_Alterados_Manualmente)
                {
                    return this.Juros;
                }
                else if (Login.get.Filial.Carencia < (DateTime.Now.Date - this.Vencimento.Date).TotalDays)
                {
                    if (this.Juros.isZero())
                    {
                        var porcentagem = Login.get.Filial.Juros;
                        if (porcentagem.isGreaterThanZero())
                        {
                            int diasNoMes = 30;// Mês comercial
                            // Past the grace period the whole delay counts, not just the days
                            // after it. Valor 100.00 at 3% a month and 10 days late gives 100 ×
                            // 0.03 × 10/30 = 1.00, rounded to cents.
                            var fator = (DateTime.Now.Date - this.Vencimento.Date).TotalDays.toDecimal() / diasNoMes.toDecimal();
                            return decimal.Round(this.Valor * ((porcentagem / 100.0M) * (fator)), 2, MidpointRounding.AwayFromZero);
                        }
                        else return 0;
                    }
                    else return this.Juros;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Starts from Valor even for card lines and adds the fine through getJurosTotais, whereas
        /// getValor_Final_Calculado starts from ValorLiquido for cards.
        /// </summary>
        public decimal getValorFinalCalculadoJurosDesconto() => this.Valor - this.getDesconto_Calculado + this.getJurosTotais;

        /// <summary>
        /// A card line with ValorLiquido 95.00, no discount, 1.00 interest and a 2.00 fine gives
        /// 98.00; as cash it would start from Valor. All three computed parts read the clock, so
        /// the result can change from one day to the next.
        /// </summary>
        public decimal getValor_Final_Calculado
            => (Tipo.Equals(TIPO.CARTAO.toStringDescription()) ? ValorLiquido : Valor) - this.getDesconto_Calculado + this.getJuros_Calculado + this.getMulta_Calculado;

        public decimal getValorOrLiquido => Tipo.Equals(TIPO.CARTAO.toStringDescription()) ? ValorLiquido : Valor;

        /// <summary>
        /// Interest plus fine, both computed for today.
        /// </summary>
        public decimal getJurosTotais
            => this.getJuros_Calculado + this.getMulta_Calculado;

        /// <summary>
        /// Uses a fixed day-month-year pattern, so dates never set show the 1900 placeholder year.
        /// </summary>
        public string getEmissao => this.Emissao.ToString("dd/MM/yyyy");

        public string getVencimento => this.Vencimento.ToString("dd/MM/yyyy");

        public string getQuitacao => this.Quitacao.ToString("dd/MM/yyyy");

        /// <summary>
        /// Positive when settled after the due date, negative when settled early. For an unsettled
        /// conta Quitacao is still 1900-01-01, which gives a large negative number.
        /// </summary>
        public double getDiasAtraso => (this.Quitacao.Date - this.Vencimento.Date).TotalDays;

        public string getAdmCartaoNomeWithCodigo => string.Format("({0} - {1})", AdministradoraCartao__Codigo, AdministradoraCartao.Nome);
        #region Salvar

        /// <summary>
        /// Runs for every Tipo, not only cards. Without a positive administrator Taxa, ValorLiquido
        /// equals Valor; with one, it is derived from Valor through applyDescontoPerc to 2 places
        /// with TipoArredondamento.Sempre.
        /// </summary>
        public void calcValorLiquidoCartao()
        {
            if (AdministradoraCartao != null && AdministradoraCartao.Taxa.isGreaterThanZero())
                ValorLiquido = Valor.applyDescontoPerc(AdministradoraCartao.Taxa, 2, TipoArredondamento.Sempre);
            else
                ValorLiquido = Valor;
        }

        /// <summary>
        /// Uses only the stored Desconto and Juros. Unlike getValor_Final_Calculado, it ignores the
        /// computed values, the fine and ValorLiquido.
        /// </summary>
        public void calcValorFinal()
        {
            Valor_Final = Valor - Desconto + Juros;
        }

        /// <summary>
        /// Same as calcValorFinal plus the stored Multa.
        /// </summary>
        public void calcValorFinalComMulta()
        {
            Valor_Final = Valor - Desconto + Juros + Multa;
        }
        #endregion
        #region CodeBar Credito Cliente

        /// <summary>
        /// Max tamanho permito na string do cliente na codebar.
        /// </summary>
        private static readonly int maxLenCliente = 9;

        /// <summary>
        /// Max tamanho permito do valor na string do codebar.
        /// </summary>
        private static readonly int maxLenValor = 9;

        /// <summary>
        /// Gerar a string do codebar que será utilizada o crédito do cliente.
        /// Formato: quantidade de caracteres do código do cliente, quantidade de caracteres do valor,
        /// código do cliente completado com número randômico, dígito verificador, valor completado com número randômico, dígito verificador.
        /// </summary>
        /// <param name="cliente_codigo">Código do cliente que se deseja gerar o código</param>
        /// <param name="valor">Valor que será de troco</param>
        /// <returns>CodeBar</returns>
        public static string getCodeBar_CreditoCliente(long cliente_codigo, decimal valor)
        {
            // The code is 22 characters when each check digit is one character. Position 0 holds
            // the length of the client code (0 when it exceeds 9 digits), 1 the count of value
            // digits, 2–10 the client field and 11 its check digit. Positions 12–20 hold the value
            // field and 21 its check digit.
            if (valor.isLessThanEqualToZero())
                throw new ExceptionFP("Crédito de cliente inválido");

            var rand = new Random();
            var cliente = string.Empty;
            var len = cliente_codigo.ToString().Length;

            // The client field is always 9 digits: a longer code is replaced by random digits, a
            // 9-digit code is used as is, and a shorter one is padded on the right with random
            // digits. Client 123 becomes "123" plus six random digits, such as "123004711".
            if (len > maxLenCliente)
                cliente = rand.Next(0, int.Parse("9".PadLeft(maxLenCliente, '9'))).ToString("0".PadLeft(maxLenCliente, '0'));
            else if (len == maxLenCliente)
                cliente = cliente_codigo.ToString();
            else
                cliente = cliente_codigo.ToString() + rand.Next(0, int.Parse("9".PadLeft(maxLenCliente - len, '9'))).ToString("0".PadLeft(maxLenCliente - len, '0'));

            var valor_string = string.Empty;
            // Keeps only the digits of the two-decimal "n" format, removing group and decimal
            // separators, so 15.50 gives "1550" and 1,234.50 gives "123450".
            var valor_Formated = valor.ToString("n").Replace(".", string.Empty).Replace(",", string.Empty);
            var len2 = valor_Formated.Length;

            // The value field is padded on the right with random digits to 9 characters. The count
            // digit in the prefix lets the readers drop that padding.
            if (len2 == maxLenValor)
                valor_string = valor_Formated;
            else
                valor_string = valor_Formated + rand.Next(0, int.Parse("9".PadLeft(maxLenValor - len2, '9'))).ToString("0".PadLeft(maxLenValor - len2, '0'));
            // For client 123 and value 15.50 the prefix is "34", followed by the client field, its
            // check digit, the value field and its check digit.
            var pref = len > maxLenCliente ? "0" : cliente_codigo.ToString().Length.ToString();
            string result = pref + valor_Formated.Length.ToString();
            // Check digits are computed over the padded fields parsed as integers, so leading
            // zeros in a field do not change its digit.
            result += cliente + Generator.Key.genDigitoVerificador(int.Parse(cliente)) + valor_string + Generator.Key.genDigitoVerificador(int.Parse(valor_string));
            return result;
        }

        public static int getCliente_Codebar_Credito(string codeBar)
        {
            // Position 0 gives the client code's length and the code starts at position 2, so
            // "34123…" gives 123. A length of 0 returns 0, the case where the code was too long to
            // fit.
            if (codeBar.Length != 22)
                throw new ExceptionFP("Crédito de cliente inválido");

            var len = int.Parse(codeBar.Substring(0, 1));
            return len == 0 ? len : int.Parse(codeBar.Substring(2, len));
        }

        public static decimal getValor_Codebar_Credito(string codeBar)
        {
            if (codeBar.Length != 22)
                throw new ExceptionFP("Crédito de cliente inválido");

            // Position 1 gives how many value digits follow position 12. A comma goes before the
            // last two, so "1550" becomes "15,50" before parsing.
            var len = int.Parse(codeBar.Substring(1, 1));
            var str = codeBar.Substring(3 + maxLenCliente, len);
            var val = str.Insert(len - 2, ",");
            return len == 0 ? 0 : decimal.Parse(val);
        }

        /// <summary>
        /// Splits the compressed Ide text in half; the second half takes the extra character when
        /// the length is odd. A text of two characters or fewer gives empty strings.
        /// </summary>
        public string getCodeBarIde => this.getIdeCompress.Length > 2 ? this.getIdeCompress.Substring(0, this.getIdeCompress.Length / 2) : string.Empty;
        public string getCodeBarDigitoVerificador => this.getIdeCompress.Length > 2 ? this.getIdeCompress.Substring(this.getIdeCompress.Length / 2) : string.Empty;

        /// <summary>
        /// Válida o código de barra do crédito e se ele já foi utilizado.
        /// </summary>
        /// <param name="codeBar">Código de barra do credito</param>
        public static void validCreditoClienteDuplicidadeCodigoBarra(string codeBar, Cli_For cliente, List<string> historyCodeBar, decimal valorAReceber, bool validValorAReceberIgualValorCredito)
        {
            // Full validation runs first, so a malformed code is reported as invalid before the
            // used-code check. A code counts as used only on an exact match in historyCodeBar.
            validCreditoCliente(codeBar, cliente, historyCodeBar, valorAReceber, validValorAReceberIgualValorCredito);
            if (historyCodeBar.Any(i => i.Equals(codeBar)))
                throw new ExceptionFP("Credito já utilizado.");
        }

        public static void validCreditoCliente(string codeBar, Cli_For cliente, List<string> historyCodeBar, decimal valorAReceber, bool validValorAReceberIgualValorCredito)
        {
            // Checks run in order: length 22, the client check digit at position 11, the value
            // check digit at position 21, the client code against cliente.Codigo, then a positive
            // value. When requested, the value must also equal valorAReceber exactly. Each failure
            // throws ExceptionFP.
            codeBar = codeBar.ToUpper();
            if (codeBar.Length != 22)
                throw new ExceptionFP("Crédito de cliente inválido");
            var cliente_Str = codeBar.Substring(2, maxLenCliente);
            var cliente_DV = Generator.Key.genDigitoVerificador(int.Parse(cliente_Str));

            if (!codeBar.Substring(2 + maxLenCliente, 1).Equals(cliente_DV))
                throw new ExceptionFP("Crédito de cliente inválido");

            var valor_Str = codeBar.Substring(3 + maxLenCliente, maxLenValor);
            var valor_DV = Generator.Key.genDigitoVerificador(int.Parse(valor_Str));

            if (!codeBar.Substring(3 + maxLenCliente + maxLenValor, 1).Equals(valor_DV))
                throw new ExceptionFP("Crédito de cliente inválido");

            var codebar_cliente = getCliente_Codebar_Credito(codeBar);

            // A code made for a client longer than 9 digits carries 0 here, so it matches only a
            // client whose Codigo is 0.
            if (codebar_cliente != cliente.Codigo)
                throw new ExceptionFP("Crédito não pertence a este cliente");

            var codebar_valor_credito = getValor_Codebar_Credito(codeBar);

            if (codebar_valor_credito <= 0)
                throw new ExceptionFP("Crédito de cliente inválido");
            if (validValorAReceberIgualValorCredito && valorAReceber != codebar_valor_credito)
                throw new ExceptionFP("CodeBar de crédito não é igual a valor informado a receber.");
        }
        #endregion

        /// <summary>
        /// After this, getDesconto_Calculado, getJuros_Calculado and getMulta_Calculado all return
        /// 0, while the stored Desconto, Juros and Multa stay as they were.
        /// </summary>
        public void cancelarJurosEDesconto()
        {
            Juros_Cancelados = true;
            Desc_Cancelado = true;
        }
        #endregion
        /// <summary>
        /// Clonando o objeto utilizando o Clone Serialize.
        /// </summary>
        /// <returns>Retorn uma cópia do objeto.</returns>
        public object Clone()
        {
            // Copies the whole object through Converter.Clone, then replaces Filial, Cliente,
            // Plano_Conta and Centro_Custo with separate Converter.Clone results of this object's
            // own ones.
            Financeiro_Conta conta = (Financeiro_Conta)Converter.Clone(this);
            conta.Filial = (Filial)Converter.Clone(this.Filial);
            conta.Cliente = (Cli_For)Converter.Clone(this.Cliente);
            conta.Plano_Conta = (PlanoConta1)Converter.Clone(this.Plano_Conta);
            conta.Centro_Custo = (CentroCusto)Converter.Clone(this.Centro_Custo);
            return conta;
        }
        /// <summary>
        /// Each of these returns Valor_Quitado only for a settled conta of its kind and 0
        /// otherwise, so summing one over a list gives the settled amount of that kind. getQuitado
        /// counts only receivables.
        /// </summary>
        public decimal getQuitado => (this.Pagar_Receber.Equals(PAGAR_RECEBER.RECEBER.toStringDescription()) && this.Situacao.Equals(SITUACAO.QUITADA.toStringDescription())) ? Valor_Quitado : 0;
        /// <summary>
        /// Counts only instalments whose Tipo_Conta is DINHEIRO.
        /// </summary>
        public decimal getDinheiro => (this.Tipo_Conta.Equals(TIPO_CONTA.DINHEIRO.toStringDescription()) && this.Tipo.Equals(TIPO.PARCELAMENTO.toStringDescription()) && this.Situacao.Equals(SITUACAO.QUITADA.toStringDescription())) ? Valor_Quitado : 0;
        /// <summary>
        /// &amp;&amp; binds tighter than ?:, so the whole test is "one of the three account kinds
        /// and settled"; Tipo is not checked.
        /// </summary>
        public decimal getParcelaConta
            => (this.Tipo_Conta.Equals(TIPO_CONTA.BOLETA.toStringDescription())
            || this.Tipo_Conta.Equals(TIPO_CONTA.CARTEIRA.toStringDescription())
            || this.Tipo_Conta.Equals(TIPO_CONTA.CARNET.toStringDescription()))
            && this.Situacao.Equals(SITUACAO.QUITADA.toStringDescription()) ? this.Valor_Quitado : 0;

        /// <summary>
        /// As in isCartaoCredito and isCartaoDebito, credit and debit are told apart by the
        /// administrator's Tipo.
        /// </summary>
        public decimal getCartaoCredito => ((this.Tipo.Equals(TIPO.CARTAO.toStringDescription()) && this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription()) && this.Situacao.Equals(SITUACAO.QUITADA.toStringDescription()))) ? Valor_Quitado : 0;
        public decimal getCartaoDebito => ((this.Tipo.Equals(TIPO.CARTAO.toStringDescription()) && this.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription()) && this.Situacao.Equals(SITUACAO.QUITADA.toStringDescription()))) ? Valor_Quitado : 0;
        public decimal getCheque => (this.Tipo.Equals(TIPO.CHEQUE.toStringDescription()) && this.Situacao.Equals(SITUACAO.QUITADA.toStringDescription())) ? Valor_Quitado : 0;

    }
}
