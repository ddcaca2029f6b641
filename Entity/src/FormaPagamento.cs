/*
 * Holds one configured payment method for a sale and turns a remaining sale amount into a down
 * payment, a first instalment and later instalments. It applies the interest or discount rule of
 * the active instalment row whose Parcela equals the chosen count. ValorRestanteVendaCondicao, and
 * ValorCondicao where it is larger, must be set before any amount is read, because getEntrada,
 * getPrimeiraParcela, getDemaisParcelas and getValorTotal each recompute from those fields. The
 * label builders and the per-instalment interest and discount splitters call those methods in
 * turn. Type checks compare the numeric Tipo with TIPO_FORMA_PAGAMENTO, and CalculaVencimento
 * derives due dates from today, the base day and the interval settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// The __Codigo and __Ide pass-through properties read and write the nested objects (card
    /// administrator, bank, accounts, ticket layout) that the constructor creates, so replacing any
    /// of them with null makes those properties throw.
    /// </summary>
    [Serializable]
    public class FormaPagamento
    {
        /// <summary>
        /// The aliases share the two underlying values, so a comparison of Comportamento with
        /// VARIAVEL.toInt() also matches DIVIDIR, and every other name maps to FIXA.
        /// </summary>
        public enum COMPORTAMENTO
        {
            FIXA = 0,
            VARIAVEL = 1,
            // The plain behaviour, and the one that repeats the fixed count of the billing days (DividirEm).
            Normal = FIXA,
            REPETIR_DIAS_FATURAMENTO = FIXA,
            PARCELAR = FIXA,
            DIVIDIR = VARIAVEL,
        }

        /// <summary>
        /// Stored as int in Tipo. The one-letter Description attributes are codes separate from the
        /// numbers, and getNomeTipo gives names only for 1 through 7.
        /// </summary>
        public enum TIPO_FORMA_PAGAMENTO
        {
            NONE = 0,
            [System.ComponentModel.Description("D")]
            DINHEIRO = 1,
            [System.ComponentModel.Description("T")]
            CARTAO = 2,
            [System.ComponentModel.Description("C")]
            CHEQUE = 3,
            [System.ComponentModel.Description("P")]
            PARCELADO = 4,
            [System.ComponentModel.Description("L")]
            CREDITO_CLIENTE = 5,
            [System.ComponentModel.Description("O")]
            OUTROS = 6,
            [System.ComponentModel.Description("I")]
            CONTA_BANCARIA = 7,
            // Cli_ForBLL's credit-limit check: sales on credit, plain and mixed with other forms.
            [System.ComponentModel.Description("P")]
            Prazo = PARCELADO,
            /// <summary>
            /// CrediarioHibrido has no Description and is left out of isAllowParcelas; getNomeTipo
            /// returns "Sem Tipo" for it.
            /// </summary>
            CrediarioHibrido = 8
        };

        /// <summary>
        /// The members are backed by character codes, but this class compares TipoIntervalo by the
        /// Description string; MENSAL is an alias of MES and carries the same "M".
        /// </summary>
        public enum TIPO_INTERVALO { 
            [System.ComponentModel.Description("D")]
            DIA = 'D', 
            [System.ComponentModel.Description("M")]
            MES = 'M',
            [System.ComponentModel.Description("M")] MENSAL = MES }


        //campos na tabela FormaPagamento
        public Guid Ide { get; set; }
        public string Descricao { get; set; }
        public string UtilizarEm { get; set; }
        /// <summary>
        /// Holds a TIPO_FORMA_PAGAMENTO value as int, and every is... check compares against it.
        /// </summary>
        public int Tipo { get; set; }
        /// <summary>
        /// Holds a Financeiro_Conta.TIPO_CONTA description that isBoleto and
        /// getTipoContaForParcelamento compare against; the constructor starts it as the CARTEIRA
        /// description.
        /// </summary>
        public string TipoParcelamento { get; set; } 
        public AdministradoraCartao AdministradoraCartao { get; set; }
        /// <summary>
        /// Pass-through to the nested object, so reading or writing it needs AdministradoraCartao
        /// to be non-null; the same holds for the other __Codigo and __Ide properties.
        /// </summary>
        public int AdministradoraCartao__Codigo { get { return AdministradoraCartao.Codigo; } set { AdministradoraCartao.Codigo = value; } }
        public Banco Banco { get; set; }
        public int Banco__Codigo { get { return Banco.Codigo; } set { Banco.Codigo = value; } }
        /// <summary>
        /// Instalment count read by getParcelaQtdeMax when Comportamento is fixed; zero is read as
        /// one.
        /// </summary>
        public int DividirEm { get; set; }
        /// <summary>
        /// Days between due dates when TipoIntervalo is not monthly; CalculaVencimento multiplies
        /// it by the instalment number.
        /// </summary>
        public int Intervalo { get; set; }
        public string TipoIntervalo { get; set; } // D:Por dia ou M:Por mês
        /// <summary>
        /// Day of the month for monthly due dates. In CalculaVencimento a client base day greater
        /// than zero takes its place.
        /// </summary>
        public int DiaBase { get; set; }
        /// <summary>
        /// When true, a down payment is taken on top of the instalment count. Counts gain one,
        /// labels show "Ent:" and "1+", and instalments are computed on what is left after the down
        /// payment.
        /// </summary>
        public bool ComEntradaObrigatoria { get; set; }
        public bool SolicitarCliente { get; set; }
        public bool SelfSendNfce { get; set; }
        public bool Inativo { get; set; }
        public ContaBancariaCarteira ContaBancariaCarteira { get; set; }
        public Guid ContaBancariaCarteira__Ide { get { return ContaBancariaCarteira.Ide; } set { ContaBancariaCarteira.Ide = value; } }
        public bool UtilizarTef { get; set; }
        public ContaBancaria ContaBancaria { get; set; }
        public Guid ContaBancaria__Ide { get { return ContaBancaria.Ide; } set { ContaBancaria.Ide = value; } }
        public bool TicketAutomatico { get; set; }
        public DateTime DataAlteracao { get; set; }
        public bool SelfSendCfe { get; set; }
        public Guid LayoutTicket__Ide { get { return LayoutTicket.Ide; } set { LayoutTicket.Ide = value; } }
        public bool FinanciadoAdministradora { get; set; }
        public int Comportamento { get; set; } // 0:Fixa, 1:Variável
        public bool SolicitarAutorizacao { get; set; }
        /// <summary>
        /// Zero is read as one by getParcelaQtdeMax.
        /// </summary>
        public int ParcelaQtdeMax { get; set; } // se formpgto ta definida como variável usar esse campo como qtde max de parcelas
        public Guid TabelaPreco__Ide { get; set; }
        public decimal ValorMinimoAceito { get; set; } // valor mínimo aceito por essa condição de pagamento
        public bool UsarComoEntrada { get; set; }
        public int Status { get; set; } //(Registro.Status)
        public int Id { get; set; }
        /// <summary>
        /// Zero makes the down payment an equal share of the amount divided by the count plus one;
        /// otherwise calcValorDesconto derives it from this percentage.
        /// </summary>
        public decimal EntradaPercMinimo { get; set; }
        public int ViasTef { get; set; }
        public string Codigo { get; set; }

        //campos auxiliar na classe formapgto
        public decimal ValorCondicao { get; set; }
        /// <summary>
        /// This is the base of every instalment calculation. ValorCondicao adds to the down payment
        /// only by the amount it exceeds this value, and it is returned unchanged for cash and
        /// customer credit.
        /// </summary>
        public decimal ValorRestanteVendaCondicao { get; set; }
        public LayoutImpressao LayoutTicket { get; set; }
        public List<FormaPagamentoParcela> Parcela { get; set; }
        /// <summary>
        /// Builds a new filtered list on each read, so adding to the result never changes Parcela,
        /// while the rows themselves are shared and edits to them persist.
        /// </summary>
        public List<FormaPagamentoParcela> ParcelaOnlyAtivo => Parcela.Where(i => !i.Status.Equals((int) Registro.Status.Removido)).ToList();

        /// <summary>
        /// The defaults give one instalment, a 30-day interval by day, base day 1, fixed behaviour,
        /// active status and one TEF copy. The constructor creates every nested object so the
        /// pass-through properties work at once.
        /// </summary>
        public FormaPagamento()
        {
            Ide = Guid.Empty;
            this.Codigo = this.UtilizarEm = this.Descricao = String.Empty;
            this.Tipo = FormaPagamento.TIPO_FORMA_PAGAMENTO.NONE.toInt();
            this.TipoParcelamento = Financeiro_Conta.TIPO_CONTA.CARTEIRA.toStringDescription();
            this.AdministradoraCartao = new AdministradoraCartao();
            this.Banco = new Banco();
            this.DividirEm = 1;
            this.Intervalo = 30;
            this.TipoIntervalo = FormaPagamento.TIPO_INTERVALO.DIA.toStringDescription();
            this.DiaBase = 1;
            this.ComEntradaObrigatoria = false;
            this.SolicitarCliente = false;
            this.TotalForma = string.Empty;
            this.SelfSendNfce = false;
            this.SelfSendCfe = false;
            this.Inativo = false;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.ContaBancariaCarteira = new ContaBancariaCarteira();
            this.UtilizarTef = false;
            this.ContaBancaria = new ContaBancaria();
            this.TicketAutomatico = false;
            this.LayoutTicket = new LayoutImpressao();
            this.FinanciadoAdministradora = false;
            this.Comportamento = FormaPagamento.COMPORTAMENTO.FIXA.toInt();
            this.SolicitarAutorizacao = this.UsarComoEntrada = false;
            this.ParcelaQtdeMax = 0;
            this.TabelaPreco__Ide = Guid.Empty;
            decimal decimalEmpty;
            this.EntradaPercMinimo = this.ValorMinimoAceito = decimalEmpty = default(decimal);
            this.Status = Registro.Status.Ativo.toInt();
            this.Parcela = new List<FormaPagamentoParcela>();
            this.ViasTef = 1;
        }

        /// <summary>
        /// Total payment count including the down payment, e.g. 3 instalments with a down payment
        /// give 4.
        /// </summary>
        private int getParcelaQtdeComEntrada(int parcelaQtde) => parcelaQtde + (this.ComEntradaObrigatoria ? 1 : 0);
        /// <summary>
        /// Count shown before "x:" for the later instalments. Without a down payment the first
        /// instalment is shown apart, so 3 shows "2"; a count of 1 stays "1", and with a down
        /// payment the count is unchanged.
        /// </summary>
        public string getFormatDemaisParcela(int parcelaQtde) => (this.ComEntradaObrigatoria || parcelaQtde.Equals(1)) ? parcelaQtde.ToString() : (parcelaQtde - 1).ToString();
        /// <summary>
        /// Print form of the count, e.g. "1+3" with a down payment and "3" without.
        /// </summary>
        public string getFormatEntradaParaImpressao(int parcelasQtde) => String.Format("{0}{1}", this.ComEntradaObrigatoria ? "1+" : string.Empty, parcelasQtde);

        /// <summary>
        /// Variable behaviour reads ParcelaQtdeMax and fixed behaviour reads DividirEm. Either at
        /// zero gives 1, so later divisions by this count do not see zero.
        /// </summary>
        public int getParcelaQtdeMax {
            get {
                return this.Comportamento.Equals(COMPORTAMENTO.VARIAVEL.toInt()) ?
                    (this.ParcelaQtdeMax.isZero() ? 1 : this.ParcelaQtdeMax) :
                    (this.DividirEm.isZero() ? 1 : this.DividirEm);    
            }
        }
        
        /// <summary>
        /// Adds one for the down payment. fillFormaPagamentoParcela uses this form-wide figure, not
        /// the row's own count, to decide whether to show a total.
        /// </summary>
        public int getParcelaQtdeMaxComEntrada() => (this.ComEntradaObrigatoria ? 1 : 0) + this.getParcelaQtdeMax;
        private string getEntradaOrPrimeiraParcela() => this.ComEntradaObrigatoria ? "Ent:" : "1ª:";        
        /// <summary>
        /// Down payment as 0 or 1 for arithmetic on counts.
        /// </summary>
        public int getComEntradaToInt() => this.ComEntradaObrigatoria ? 1 : 0;
        public decimal ValorRecebidoDinheiro { get; set; }

        /// <summary>
        /// Fills the display labels of one row from its own count, so the amounts it shows depend
        /// on ValorRestanteVendaCondicao and ValorCondicao being set first. The first-payment label
        /// is empty when the count including the down payment is one, e.g. a single instalment with
        /// no down payment.
        /// </summary>
        public void fillFormaPagamentoParcela(FormaPagamentoParcela formaPagamentoParcela)
        {
            formaPagamentoParcela.PrimeiraParcela = ( this.getParcelaQtdeComEntrada(formaPagamentoParcela.getParcelaNotZero).Equals(1) ? string.Empty : this.getEntradaOrPrimeiraParcela() + " " + this.getEntradaOuPrimeiraParcela(formaPagamentoParcela.getParcelaNotZero).ToString("n2"));
            formaPagamentoParcela.DemaisParcela = this.getFormatDemaisParcela(formaPagamentoParcela.getParcelaNotZero) + "x: " + this.getDemaisParcelas(formaPagamentoParcela.getParcelaNotZero).ToString("n");
            formaPagamentoParcela.TotalFormat = this.getParcelaQtdeMaxComEntrada() > 1 ? "Total: " + this.getValorTotal(formaPagamentoParcela.getParcelaNotZero).ToString("n2") : string.Empty;
            formaPagamentoParcela.Shortcut = string.Format("F{0}", formaPagamentoParcela.getParcelaNotZero);
        }

        /// <summary>
        /// Fills every active row in place and returns a fresh list of the same rows.
        /// </summary>
        public List<FormaPagamentoParcela> createListaButtonForPdvInGrid()
        {
            foreach (FormaPagamentoParcela parcela in ParcelaOnlyAtivo)
                this.fillFormaPagamentoParcela(parcela);
            return ParcelaOnlyAtivo;
        }

        /// <summary>
        /// Produces a summary such as "1+3 x 25.00 = 100.00", with the digits formatted by the
        /// current culture. With a single payment in all it shows that payment's amount, otherwise
        /// the later-instalment amount, and it ends with getValorTotal for the maximum count.
        /// </summary>
        public string getFormatCondicaoPagamento => this.getFormatEntradaParaImpressao(this.getParcelaQtdeMax) + " x " + (this.getParcelaQtdeComEntrada(this.getParcelaQtdeMax).Equals(1) ? this.getEntradaOuPrimeiraParcela(this.getParcelaQtdeMax).ToString("n2") : this.getDemaisParcelas(this.getParcelaQtdeMax).ToString("n2")) + " = " + this.getValorTotal(this.getParcelaQtdeMax).ToString("n2");

        /// <summary>
        /// Picks the amount that absorbs the rounding residual: the down payment when one is
        /// required, otherwise the first instalment.
        /// </summary>
        public decimal getEntradaOuPrimeiraParcela(int parcelaQtde) => this.ComEntradaObrigatoria ? this.getEntrada(parcelaQtde) : this.getPrimeiraParcela(parcelaQtde);

        /// <summary>
        /// Returns the down payment for parcelaQtde instalments. It carries the instalments'
        /// rounding residual and any excess of ValorCondicao over ValorRestanteVendaCondicao, so
        /// the down payment plus the instalments equals the adjusted total.
        /// </summary>
        public decimal getEntrada(int parcelaQtde)
        {
            // Without a down payment nothing is charged up front.
            if (!this.ComEntradaObrigatoria) return 0;
            decimal valorOriginal = this.ValorRestanteVendaCondicao;

            // verifica se o percentual entrada ta preenchido
            decimal entrada = 0;
            // Equal-share example, assuming getRound rounds to cents: 100 remaining with 2
            // instalments gives 100 / 3 = 33.33.
            if (this.EntradaPercMinimo.isZero()) 
                entrada = (valorOriginal / (parcelaQtde + getEntradaConvertidoEmInteiro())).getRound(); 
            else
                entrada = valorOriginal.calcValorDesconto(this.EntradaPercMinimo);
            
            // Interest or discount applies only to what remains after the down payment, here
            // 66.67.
            decimal valorAAplicarJurosDesc = valorOriginal - entrada;
            // The rule row is the active row whose Parcela equals the count; if none matches, a
            // new default row is used.
            FormaPagamentoParcela formaPagamentoParcela = this.getFormaPagamentoByParcela(parcelaQtde);
            // verifica se está disponível juros e ajusta valor de entrada
            decimal valorComJurosEntrada = 0;
            // Each rule adjusts the amount by JurosPerc and then by JurosValor per instalment.
            // DESCONTO subtracts and the interest types add, and any other JurosTipo throws
            // NotSupportedException.
            if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.NONE.toInt()))
                valorComJurosEntrada = valorAAplicarJurosDesc;
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DESCONTO.toInt()))
                valorComJurosEntrada = valorAAplicarJurosDesc.applyDescontoPerc(formaPagamentoParcela.JurosPerc) - (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.SIMPLES.toInt()))
                valorComJurosEntrada = valorAAplicarJurosDesc.applyJurosSimples(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO.toInt()))
                valorComJurosEntrada = valorAAplicarJurosDesc.applyJurosComposto(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO_AMORTIZADO.toInt()))
                valorComJurosEntrada = valorAAplicarJurosDesc.applyJurosCompostoAmortizacao(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else
                throw new NotSupportedException();

            valorComJurosEntrada = valorComJurosEntrada.getRound(2, TipoArredondamento.ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL);
            // Continuing the example, 66.67 over 2 rounds to 33.34 each, 66.68 in all, which
            // leaves a residual of -0.01.
            decimal parcelaArredondada = (valorComJurosEntrada / parcelaQtde).getRound();
            decimal totalParcelasArredondada = parcelaArredondada * parcelaQtde;
            // The residual can be negative.
            decimal residual = valorComJurosEntrada - totalParcelasArredondada;            

            // Example result: 33.33 - 0.01 = 33.32, and 33.32 + 2 x 33.34 = 100.00.
            return entrada + residual + this.getDifValorCondicaoMenosRestanteVenda();
        }

        /// <summary>
        /// First instalment when there is no down payment. The whole remaining amount is adjusted
        /// and split, and the first instalment takes the residual; with 100 over 3 and no rule,
        /// 33.33 x 3 = 99.99, so the first is 33.34. Unlike getEntrada, it does not add the
        /// ValorCondicao excess.
        /// </summary>
        public decimal getPrimeiraParcela(int parcelaQtde)
        {
            decimal valorAAplicarJurosDesc = this.ValorRestanteVendaCondicao;
            FormaPagamentoParcela formaPagamentoParcela = this.getFormaPagamentoByParcela(parcelaQtde);

            // verifica se está disponível juros e desconto e ajusta valor de total aplicando
            decimal valorComJuros = 0;
            if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.NONE.toInt()))
                valorComJuros = valorAAplicarJurosDesc;
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DESCONTO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyDescontoPerc(formaPagamentoParcela.JurosPerc) - (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.SIMPLES.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosSimples(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosComposto(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO_AMORTIZADO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosCompostoAmortizacao(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else
                throw new NotSupportedException();

            valorComJuros = valorComJuros.getRound(2, TipoArredondamento.ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL);
            decimal parcelaArredondada = (valorComJuros / parcelaQtde).getRound();
            decimal totalParcelasArredondada = parcelaArredondada * parcelaQtde;
            decimal residual = valorComJuros - totalParcelasArredondada;
            return parcelaArredondada + residual;
        }

        /// <summary>
        /// Amount of each later instalment. With a down payment the count divides what remains
        /// after it; without one the full amount is divided by the count, and getPrimeiraParcela
        /// returns this value plus the residual.
        /// </summary>
        public decimal getDemaisParcelas(int parcelaQtde)
        {
            decimal valorOriginal = this.ValorRestanteVendaCondicao;

            decimal entrada = 0;
            // Same down payment formula as getEntrada, before that method adds the residual and
            // the excess.
            if (this.ComEntradaObrigatoria)
            {
                // verifica se o percentual entrada ta preenchido
                if (this.EntradaPercMinimo.isZero()) 
                    entrada = (valorOriginal / (parcelaQtde + getEntradaConvertidoEmInteiro())).getRound();
                else
                    entrada = valorOriginal.calcValorDesconto(this.EntradaPercMinimo);
            }
            
            decimal valorAAplicarJurosDesc = valorOriginal - entrada;
            FormaPagamentoParcela formaPagamentoParcela = this.getFormaPagamentoByParcela(parcelaQtde);

            // verifica se está disponível juros e desconto e ajusta valor de total aplicando
            decimal valorComJuros = 0;
            if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.NONE.toInt()))
                valorComJuros = valorAAplicarJurosDesc;
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DESCONTO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyDescontoPerc(formaPagamentoParcela.JurosPerc) - (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.SIMPLES.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosSimples(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosComposto(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO_AMORTIZADO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosCompostoAmortizacao(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else
                throw new NotSupportedException();

            valorComJuros = valorComJuros.getRound(2, TipoArredondamento.ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL);
            decimal parcelaArredondada = (valorComJuros / parcelaQtde).getRound();

            // Returned without the residual, which getEntrada or getPrimeiraParcela hold.
            return parcelaArredondada;
        }

        /// <summary>
        /// Total payable for parcelaQtde, built as the sum of the shown amounts rather than from
        /// the adjusted amount, so it matches the labels to the cent.
        /// </summary>
        public decimal getValorTotal(int parcelaQtde)
        {
            decimal valorOriginal = this.ValorRestanteVendaCondicao;

            decimal entrada = 0;
            if (this.ComEntradaObrigatoria)
            {
                // verifica se o percentual entrada ta preenchido
                if (this.EntradaPercMinimo.isZero()) 
                    entrada = (valorOriginal / (parcelaQtde + getEntradaConvertidoEmInteiro())).getRound();
                else
                    entrada = valorOriginal.calcValorDesconto(this.EntradaPercMinimo);
            }
            
            decimal valorAAplicarJurosDesc = valorOriginal - entrada;
            FormaPagamentoParcela formaPagamentoParcela = this.getFormaPagamentoByParcela(parcelaQtde);

            // verifica se está disponível juros e desconto e ajusta valor de total aplicando
            decimal valorComJuros = 0;
            if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.NONE.toInt()))
                valorComJuros = valorAAplicarJurosDesc;
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.DESCONTO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyDescontoPerc(formaPagamentoParcela.JurosPerc) - (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.SIMPLES.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosSimples(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosComposto(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else if (formaPagamentoParcela.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.COMPOSTO_AMORTIZADO.toInt()))
                valorComJuros = valorAAplicarJurosDesc.applyJurosCompostoAmortizacao(formaPagamentoParcela.JurosPerc, formaPagamentoParcela.Parcela) + (formaPagamentoParcela.JurosValor * formaPagamentoParcela.Parcela);
            else
                throw new NotSupportedException();

            valorComJuros = valorComJuros.getRound(2, TipoArredondamento.ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL);
            decimal parcelaArredondada = (valorComJuros / parcelaQtde).getRound();
            decimal somaTotalParcelas = 0;
            // With a down payment all parcelaQtde instalments are equal. Without one, the first is
            // added separately, so only parcelaQtde - 1 equal ones are counted here.
            if (this.ComEntradaObrigatoria) 
                somaTotalParcelas = parcelaArredondada * parcelaQtde;             
            else
                somaTotalParcelas = parcelaArredondada * (parcelaQtde-1);    

            // Adds the down payment, with its residual and excess, or else the first instalment.
            return somaTotalParcelas + this.getEntradaOuPrimeiraParcela(parcelaQtde);
        }

        /// <summary>
        /// Spreads getJurosTotal over parcelaMaxima instalments, and instalment 1 gets the rounding
        /// residual. For example, 1.00 over 3 gives 0.33 each and 0.34 for instalment 1 when the
        /// rounding keeps cents; no interest returns 0.
        /// </summary>
        public decimal calculateJurosParcela(int parcelaMaxima, int parcelaAtual)
        {
            decimal totalJuros = this.getJurosTotal(parcelaMaxima);
            if (totalJuros.isGreaterThanZero())
            {
                // aplica residual de parcela unica em primeira parcela
                decimal unique = (totalJuros / (decimal)parcelaMaxima).getRound(2, TipoArredondamento.ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL);
                decimal residual = 0;
                // Only the first instalment receives the residual, so the per-instalment figures
                // add back up to the total.
                if (parcelaAtual.Equals(1))
                    residual = totalJuros - (unique * parcelaMaxima);
                return unique + residual;
            }
            else
                return 0;            
        }

        /// <summary>
        /// Mirror of calculateJurosParcela, working on getDescontoTotal.
        /// </summary>
        public decimal calculateDescontoParcela(int parcelaMaxima, int parcelaAtual)
        {
            decimal totalDesconto = this.getDescontoTotal(parcelaMaxima);
            if (totalDesconto.isGreaterThanZero())
            {
                // aplica residual de parcela unica em primeira parcela
                decimal unique = (totalDesconto / (decimal)parcelaMaxima).getRound(2, TipoArredondamento.ARREDONDAMENTO_DUAS_CASAS_DECIMAIS_ULTIMO_NUMERO_MANTENDO_IGUAL);
                decimal residual = 0;
                if (parcelaAtual.Equals(1))
                    residual = totalDesconto - (unique * parcelaMaxima);
                return unique + residual;
            }
            else
                return 0;            
        }

        /// <summary>
        /// Positive difference between getValorTotal and the remaining amount, else 0;
        /// getValorTotal may run twice, each time a full recomputation. With a down payment, the
        /// ValorCondicao excess added in getEntrada is part of this difference.
        /// </summary>
        public decimal getJurosTotal(int parcelaMaxima) => (this.getValorTotal(parcelaMaxima) - this.ValorRestanteVendaCondicao).isGreaterThanZero() ? this.getValorTotal(parcelaMaxima) - this.ValorRestanteVendaCondicao : 0;

        /// <summary>
        /// Positive difference when the total falls below the remaining amount, else 0. Both read
        /// the same getValorTotal, so at most one of this and getJurosTotal is non-zero.
        /// </summary>
        public decimal getDescontoTotal(int parcelaMaxima) => (this.ValorRestanteVendaCondicao - this.getValorTotal(parcelaMaxima)).isGreaterThanZero() ? this.ValorRestanteVendaCondicao - this.getValorTotal(parcelaMaxima) : 0;

        /// <summary>
        /// Cash returns ValorCondicao unchanged. Other types multiply the later-instalment amount
        /// by the count, so neither the first-instalment residual nor a down payment is included.
        /// </summary>
        public decimal getValorTotalParcelasSemEntrada(int parcelaQtde) => this.isDinheiro() ? this.ValorCondicao : (this.getDemaisParcelas(parcelaQtde) * parcelaQtde);

        /// <summary>
        /// Cash and customer credit skip the instalment calculation and return ValorCondicao.
        /// </summary>
        public decimal getValorFinalCalculadoConsiderandoDinheiroAndCredito(int parcelaQtde) => (this.isDinheiro() || this.isCreditoCliente()) ? this.ValorCondicao : this.getValorTotal(parcelaQtde);        

        /// <summary>
        /// Only card, cheque and PARCELADO, also named Prazo, take instalments.
        /// </summary>
        public bool isAllowParcelas()
        {
            List<int> allowTipo = new List<int>() { FormaPagamento.TIPO_FORMA_PAGAMENTO.CARTAO.toInt(), FormaPagamento.TIPO_FORMA_PAGAMENTO.CHEQUE.toInt() , FormaPagamento.TIPO_FORMA_PAGAMENTO.PARCELADO.toInt() };
            return allowTipo.Contains(this.Tipo);
        }
        public bool isChequeOrParcelado() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CHEQUE.toInt()) || this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.PARCELADO.toInt());
        public bool isNotChequeOrParcelado() => !this.isChequeOrParcelado();
        public bool isDinheiro() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.DINHEIRO.toInt());
        public bool isCheque() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CHEQUE.toInt());
        public bool isParcelado() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.PARCELADO.toInt());
        public bool isContaBancaria() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CONTA_BANCARIA.toInt());
        public bool isCartao() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CARTAO.toInt());
        public bool isCartaoSemTef() => this.isCartao() && !this.isTef();
        public bool isTef() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CARTAO.toInt()) && this.UtilizarTef;
        public bool isCreditoCliente() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.CREDITO_CLIENTE.toInt());
        public bool isNotCreditoCliente() => !this.isCreditoCliente();
        /// <summary>
        /// A boleto is PARCELADO with TipoParcelamento equal to the BOLETA description.
        /// </summary>
        public bool isBoleto() => this.Tipo.Equals(FormaPagamento.TIPO_FORMA_PAGAMENTO.PARCELADO.toInt()) && this.TipoParcelamento.Equals(Financeiro_Conta.TIPO_CONTA.BOLETA.toStringDescription());
        /// <summary>
        /// A card counts here only when its administrator reports debit through isDebito.
        /// </summary>
        public bool isParceladoChequeCartaoDebito() => this.isChequeOrParcelado() || (this.isCartao() && this.AdministradoraCartao.isDebito());
        public bool isNotParceladoChequeCartaoDebito() => !this.isParceladoChequeCartaoDebito();
        /// <summary>
        /// True for cash when the selected row carries any interest or discount rule.
        /// </summary>
        public bool isDinheiroComJurosOuDesconto(FormaPagamentoParcela parcelaSelecionada) => this.isDinheiro() && !parcelaSelecionada.JurosTipo.Equals(FormaPagamentoParcela.JUROS_TIPO.NONE.toInt());


        public string Shortcut { get; set; }
        public String TotalForma { get; set; }

        /// <summary>
        /// Due date for instalment number parcela, counted from today's date. Only cheque and
        /// PARCELADO get a later date; every other type returns today.
        /// </summary>
        public DateTime CalculaVencimento(int parcela, int diaBaseCliente = 0)
        {
            DateTime vencimento = DateTime.Now.Date;
            if (this.isChequeOrParcelado())
            {
                // A client base day greater than zero takes priority over DiaBase.
                int diaBase = diaBaseCliente.isGreaterThanZero() ? diaBaseCliente : this.DiaBase;
                // Any TipoIntervalo other than the "M" description takes the daily branch.
                if (this.TipoIntervalo.Equals(FormaPagamento.TIPO_INTERVALO.MES.toStringDescription()))
                {
                    // If today's day has reached the base day, counting starts next month. Day 20
                    // with base 10 and parcela 1 moves one month, while day 5 with base 10 stays
                    // in this month.
                    vencimento = vencimento.Day >= diaBase ? vencimento.AddMonths(parcela) : vencimento.AddMonths(parcela - 1);
                    // Shifts to the base day within the month, e.g. day 20 plus (10 - 20) days
                    // gives day 10. A base day past the month's length rolls into the next month,
                    // because AddDays is not clamped.
                    vencimento = vencimento.AddDays(diaBase - vencimento.Day);
                }
                else
                {
                    // Daily interval: instalment 2 with Intervalo 30 falls 60 days from today.
                    vencimento = vencimento.AddDays((double)(parcela * this.Intervalo));
                }
            }
            return vencimento;
        }

        /// <summary>
        /// Display name for Tipo 1 to 7; any other value, including 8, gives "Sem Tipo".
        /// </summary>
        public string getNomeTipo()
        {
            switch (this.Tipo)
            {
                case 1: return "Dinheiro";
                case 2: return "Cartão";
                case 3: return "Cheque";
                case 4: return "Parcelado";
                case 5: return "Crédito cliente";
                case 6: return "Outros";
                case 7: return "Conta bancária";
                default: return "Sem Tipo";
            }

        }
        /// <summary>
        /// Image path built from the numeric Tipo, e.g. 2 gives /Resources/img/pdv/2.png.
        /// </summary>
        public string getUriImagemTipo => String.Format("/Resources/img/pdv/{0}.png", Tipo);
        /// <summary>
        /// Bank-account payments keep the given date, and the others fall due today.
        /// </summary>
        public DateTime getVencimento(DateTime dataContaBancaria) => this.isContaBancaria() ? dataContaBancaria : DateTime.Now.Date;
        /// <summary>
        /// Excess of ValorCondicao over ValorRestanteVendaCondicao, or 0 when it is not larger;
        /// only getEntrada adds it.
        /// </summary>
        private decimal getDifValorCondicaoMenosRestanteVenda() => (this.ValorCondicao - this.ValorRestanteVendaCondicao).isLessThanEqualToZero() ? 0 : this.ValorCondicao - this.ValorRestanteVendaCondicao;
        /// <summary>
        /// Same result as getComEntradaToInt; used as the extra share when splitting off an equal
        /// down payment.
        /// </summary>
        public int getEntradaConvertidoEmInteiro() => this.ComEntradaObrigatoria ? 1 : 0;
        /// <summary>
        /// Never returns null. A count with no matching row falls back to a new default row, whose
        /// JurosTipo then drives the calculation.
        /// </summary>
        private FormaPagamentoParcela getFormaPagamentoByParcela(int parcela) => this.ParcelaOnlyAtivo.FirstOrDefault(i => i.Parcela.Equals(parcela)) ?? new FormaPagamentoParcela();

        /// <summary>
        /// Needs at least one active row, since with none FirstOrDefault returns null and
        /// fillFormaPagamentoParcela throws NullReferenceException. Both reads filter in the same
        /// order, so the filled row is the one returned.
        /// </summary>
        public FormaPagamentoParcela getFirsParcelaFillFieldsTile()
        {
            this.fillFormaPagamentoParcela(this.ParcelaOnlyAtivo.FirstOrDefault());
            return this.ParcelaOnlyAtivo.FirstOrDefault();
        }

        // exibir demais parcelas na entrada no pdv
        public List<FormaPagamentoParcela> createListaButtonForPdv()
        {
            // With more than 11 active rows, only counts below 12 (F1 to F11) are kept and F12 is
            // left for the extra button. Where.ToList gives a new list, so the added entry never
            // reaches Parcela.
            var listDemaisParcelas = this.ParcelaOnlyAtivo.Count > 11 ? this.ParcelaOnlyAtivo.Where(i => i.Parcela < 12).ToList() : this.ParcelaOnlyAtivo;
            foreach (FormaPagamentoParcela parcela in listDemaisParcelas)
                this.fillFormaPagamentoParcela(parcela);

            if (this.ParcelaOnlyAtivo.Count > 11)
            {
                // Placeholder button with no amounts, marked IsShowMore.
                listDemaisParcelas.Add(new FormaPagamentoParcela()  
                { DemaisParcela = "+", Shortcut = "F12", IsShowMore = true });
            }

            return listDemaisParcelas;
        }

        /// <summary>
        /// Copies the card number and instalment count for card payments, or the due date for
        /// bank-account payments; other types leave the row untouched.
        /// </summary>
        public void fillDetalheFormaPagamentoEntrada(FormaPagamentoParcela parcelaSelecionada, string numeroCartao, int qtdeParcelaCartao, DateTime dataContaBancaria)
        {
            if (this.isCartao())
            {
                parcelaSelecionada.DetalheParcela.Cartao_Numero = numeroCartao;
                parcelaSelecionada.DetalheParcela.Cartao_Qtde = qtdeParcelaCartao;
            }
            else if (this.isContaBancaria())
                parcelaSelecionada.DetalheParcela.Vencimento = dataContaBancaria;
        }
        
        // resetar algumas informações das parcelas calculadas na venda quando houver cancelamento
        public void resetParcelaDetail(Movimento movimento)
        {
            // Position counter from 1 for the due-date calculation; it follows the order of the
            // active rows, not their Parcela numbers.
            int parcela = 1;
            foreach(FormaPagamentoParcela i in ParcelaOnlyAtivo)
            {
                // Every row gets the full ValorCondicao, not a per-instalment share.
                i.DetalheParcela.Valor = this.ValorCondicao;
                // Uses the client's base day, so movimento.Cli_For must not be null.
                DateTime vencimento = this.CalculaVencimento(parcela, movimento.Cli_For.Dia_Base);
                parcela++;
                i.DetalheParcela.Vencimento = vencimento;
                i.DetalheParcela.Linha = i.DetalheParcela.Total_Linhas = 1;
                // Deep clones give each row its own copies, so later edits to a row's details do
                // not change the payment method's objects.
                i.DetalheParcela.AdministradoraCartao = this.AdministradoraCartao.deepClone();
                i.DetalheParcela.Banco = this.Banco.deepClone();
                i.DetalheParcela.Conta_Corrente = this.ContaBancaria.deepClone();
                i.DetalheParcela.ContaBancariaCarteira = this.ContaBancariaCarteira.deepClone();
            }
        }

        /// <summary>
        /// When getTipoContaForParcelamento returns empty, the result ends with a space.
        /// </summary>
        public string getDescricaoAndTipoParcelamento() => this.Descricao + " " + this.getTipoContaForParcelamento();
        public string getTipoContaForParcelamento()
        {
            if (this.isParcelado())
            {
                // Maps the stored TIPO_CONTA description to a display name; an unknown description
                // falls through to the empty string.
                if (this.TipoParcelamento.Equals(Financeiro_Conta.TIPO_CONTA.CARTEIRA.toStringDescription()))
                    return "Carteira";
                else if (this.TipoParcelamento.Equals(Financeiro_Conta.TIPO_CONTA.BOLETA.toStringDescription()))
                    return "Boleta";
                else if (this.TipoParcelamento.Equals(Financeiro_Conta.TIPO_CONTA.CARNET.toStringDescription()))
                    return "Carnê";  
            }
            return string.Empty;
        }

    }
}
