/*
 * Holds the Gourmet module's settings together with the enums that label them. Each enum member's
 * Description gives its display text, and alias members repeat both the value and the text of
 * their base, so any of the names reads the same. Choices are stored as plain ints set from those
 * enums. The default sector, operation, customer and price table are kept as objects whose Ide or
 * Codigo the matching scalar properties read and write, creating the object first if it is
 * missing. The constructor fills the defaults, and GetOrdem reads the global Login.get.Gourmet
 * rather than the instance it is called on.
 */
using Entity.Enumerators;
using Util;
using System.Collections.Generic;
using System.ComponentModel;
using Util.Extensions;
using System;
using EstoqueEnumerators = Entity.Enumerators.EstoqueEnumerators;

namespace Entity.Configs
{
    public class Gourmet_Config
    {
        /// <summary>
        /// Unlike the other settings classes here, TELA is static, so one writable value is shared
        /// by every instance and is reachable without creating one.
        /// </summary>
        public static string TELA = "GOURMET_CONFIG";

        /// <summary>
        /// The aliases repeat their base's Description, so looking up the text by value gives
        /// "Maximizado" or "Em janela" whichever name produced the value.
        /// </summary>
        public enum MODO_ABERTURA
        {
            [Description("Maximizado")]
            MAXIMIZADO = 1,

            [Description("Em janela")]
            JANELA = 2,
            [Description("Maximizado")] ABERTURA_MAXIMIZADO = MAXIMIZADO,
            [Description("Em janela")] ABERTURA_SEMI_MAXIMIZADO = JANELA
        }

        public enum TIPO_COBRANCA_COUVERT
        {
            [Description("Por pessoa")]
            PESSOA = 1,

            [Description("Por mesa")]
            MESA = 2
        }


        public enum MODO_CARREGAR_ITENS
        {
            [Description("Rallenormente")]
            AUTO = 1,

            [Description("Manualmente")]
            MANUAL = 2,
            // Gourmet's sale screen: items loaded on demand, by the "load items" button.
            [Description("Manualmente")] SOB_DEMANDA = MANUAL
        }

        public enum COMPORTAMENTO_GERENCIAR_DELIVERY
        {
            [Description("Full")]
            FULL = 1,

            [Description("Barra lateral")]
            BARRA_LATERAL = 2
        }

        /// <summary>
        /// MEDIA is 2. MAIOR_VALOR is only another name for MAIOR (1), which the constructor picks
        /// as the default.
        /// </summary>
        public enum TIPO_CALCULO_COMBINACOES
        {
            [Description("Maior valor")]
            MAIOR = 1,

            [Description("Média dos valores")]
            MEDIA = 2,
            [Description("Maior valor")] MAIOR_VALOR = MAIOR
        }

        /// <summary>
        /// Only four values exist, 1 to 4, and every later name is an alias carrying its base's
        /// Description, so a switch needs just the four base cases. FIXO and Fixo are distinct
        /// identifiers, because C# names are case-sensitive, but both equal FIXA (2).
        /// </summary>
        public enum COBRANCA_TAXA_ENTREGA
        {
            [Description("Não cobrar")]
            DESATIVADO = 1,

            [Description("Fixa")]
            FIXA = 2,

            [Description("Variável")]
            VARIAVEL = 3,

            [Description("Solicitar valor")]
            SOLICITAR_VALOR = 4,
            [Description("Fixa")] FIXO = FIXA, [Description("Fixa")] Fixo = FIXA,
            [Description("Solicitar valor")] INPUT = SOLICITAR_VALOR,
            [Description("Variável")] AREA_ENTREGA = VARIAVEL,
            [Description("Variável")] AREAS_ENTREGAS = VARIAVEL,
            // A fee given as an amount by the caller.
            [Description("Solicitar valor")] IMPOSTO_EM_DINHEIRO = SOLICITAR_VALOR,
            // Gourmet's screens: the value asked at the order, and the fee taken from the
            // customer's delivery area when the customer is filled in.
            [Description("Solicitar valor")] SOLICITA_VALOR = SOLICITAR_VALOR,
            [Description("Solicitar valor")] TAXA_MAXIMA_PEDIDO = SOLICITAR_VALOR,
            [Description("Variável")] PREENCHENDO_CLIENTE = VARIAVEL,
            // The PDV's delivery: the fee typed in its dialog is the one setTaxaDelivery takes.
            [Description("Solicitar valor")] RallenoroPorTabela = SOLICITAR_VALOR,
            // MibeVio's customer search: the fee from the customer's delivery area.
            [Description("Variável")] POR_CLIENTE_E_TABELA_PRECO = VARIAVEL
        }

        /// <summary>
        /// Values 1 to 3; each later alias keeps its base's number and text, so a stored 2 reads as
        /// LIMPAR whether it was written as LIMPA_TELA or FINALIZAR_MESA.
        /// </summary>
        public enum APOS_EFETIVAR
        {
            [Description("Manter estado da tela")]
            MANTER = 1,

            [Description("Limpar tela rallenormente")]
            LIMPAR = 2,

            [Description("Retornar para tela de mesas")]
            TELA_MESAS = 3,
            // Gourmet's Principal and RecebimentoUI: keep the sale, reopen the table clean, or go
            // back to the tables.
            [Description("Manter estado da tela")] MANTEM_ESTADO_ATUAL = MANTER,
            [Description("Manter estado da tela")] MANTER_MESA = MANTER,
            [Description("Limpar tela rallenormente")] LIMPA_TELA = LIMPAR,
            [Description("Limpar tela rallenormente")] FINALIZAR_MESA = LIMPAR,
            [Description("Retornar para tela de mesas")] INICIO = TELA_MESAS,
            [Description("Retornar para tela de mesas")] ENCERRA_RECEBIMENTO = TELA_MESAS
        }

        /// <summary>
        /// MINUTOS and HORAS are plural names for the same 1 and 2.
        /// </summary>
        public enum FORMATO_TEMPO_PRE_BLOQUEIO_RESERVA
        {

            [Description("Minuto")]
            MINUTO = 1,

            [Description("Hora")]
            HORA = 2,
            [Description("Minuto")] MINUTOS = MINUTO,
            [Description("Hora")] HORAS = HORA
        }

        /// <summary>
        /// PADRAO is 0 here, so an int left at its default value already names a real member,
        /// unlike the enums that start at 1.
        /// </summary>
        public enum TIPO_GERAR_SENHA
        {
            [Description("Padrão")]
            PADRAO = 0,

            [Description("Aleatoria")]
            ALEATORIA = 1,

            [Description("Sequencial (reinicio diário)")]
            SEQUENCIAL = 2,
            [Description("Aleatoria")] RANDOM = ALEATORIA
        }

        /// <summary>
        /// LANÇAMENTO is a separate identifier from LANCAMENTO, but it and the other two aliases
        /// all equal 2.
        /// </summary>
        public enum TIPO_INICIA_GOURMET
        {
            CAIXA = 1,
            LANCAMENTO = 2,
            LANCAMENTO_GOURMET = LANCAMENTO,
            Terminal_Lancamento = LANCAMENTO,
            LANÇAMENTO = LANCAMENTO
        }

        public int FilialPadrao { get; set; }

        /// <summary>
        /// Both accessors create an empty Setor when setorPadraoObj is null, so reading never meets
        /// a null object, though a first read also fills setorPadraoObj as a side effect. Assigning
        /// setorPadraoObj directly changes what SetorPadrao returns.
        /// </summary>
        public Guid SetorPadrao
        {
            get
            {
                if (setorPadraoObj == null) setorPadraoObj = new Entity.Setor();
                return setorPadraoObj.Ide;
            }
            set
            {
                if (setorPadraoObj == null) setorPadraoObj = new Setor();
                setorPadraoObj.Ide = value;
            }
        }
        public Setor setorPadraoObj { get; set; }

        public int Tipo { get; set; }

        public bool ModoTouch { get; set; }

        public bool SolicitaGarcom { get; set; }

        /// <summary>
        /// Same lazy pattern as SetorPadrao, over OperacaoPadraoObj's Codigo instead of an Ide.
        /// </summary>
        public int OperacaoPadrao
        {
            get
            {
                if (OperacaoPadraoObj == null) OperacaoPadraoObj = new Operacao();
                return OperacaoPadraoObj.Codigo;
            }
            set
            {
                if (OperacaoPadraoObj == null) OperacaoPadraoObj = new Operacao();
                OperacaoPadraoObj.Codigo = value;
            }
        }
        /// <summary>
        /// Assigning a new object here replaces the one behind OperacaoPadrao, so a Codigo written
        /// through OperacaoPadrao beforehand is not carried over.
        /// </summary>
        public Operacao OperacaoPadraoObj { get; set; }

        /// <summary>
        /// Same lazy pattern over ClientePadraoObj.Ide. Replacing ClientePadraoObj changes what
        /// this returns.
        /// </summary>
        public Guid ClientePadrao
        {
            get
            {
                if (ClientePadraoObj == null) ClientePadraoObj = new Entity.Cli_For();
                return ClientePadraoObj.Ide;
            }
            set
            {
                if (ClientePadraoObj == null) ClientePadraoObj = new Cli_For();
                ClientePadraoObj.Ide = value;
            }
        }

        public Cli_For ClientePadraoObj { get; set; }
        /// <summary>
        /// Same lazy pattern over TabelaPadraoObj.Ide. The constructor sets only the object, so
        /// TabelaPadrao starts as a new TabelaPreco's Ide.
        /// </summary>
        public Guid TabelaPadrao
        {
            get
            {
                if (TabelaPadraoObj == null) TabelaPadraoObj = new TabelaPreco();
                return TabelaPadraoObj.Ide;
            }
            set
            {
                if (TabelaPadraoObj == null) TabelaPadraoObj = new TabelaPreco();
                TabelaPadraoObj.Ide = value;
            }
        }

        public TabelaPreco TabelaPadraoObj { get; set; }

        public bool ProdSemEstoque { get; set; }

        public string OrdemPadrao { get; set; }

        public bool ProdAlteraPreco { get; set; }

        public int CaixaPadrao { get; set; }

        public int BancoPadrao { get; set; }

        public int CartaoPadrao { get; set; }

        public bool ClienteAtraso { get; set; }

        public bool PermiteCredito { get; set; }

        public bool TrocoEmCredito { get; set; }

        public bool ImprimeCancelAuto { get; set; }

        public int AposEfetivar { get; set; }

        public int TamanhoButtonProdutos { get; set; }

        public int Modo_AberturaGourmet { get; set; }

        public bool NaoImprimirNFCeAuto { get; set; }

        public bool ObrigaQtde_Pessoas { get; set; }

        /// <summary>
        /// Kept as text and not tied to Produto_Couvert_AtivoObj. The constructor sets this to
        /// empty and leaves the object null, so reading the object gives null until something
        /// assigns it.
        /// </summary>
        public string Produto_Couvert_Ativo { get; set; }

        public Produto Produto_Couvert_AtivoObj { get; set; }

        public int Tipo_Cobranca_Couvert { get; set; }

        public bool Nao_Solicitar_Qtde_Pessoas { get; set; }

        public bool ImprimeConferenciaAuto { get; set; }

        public int TipoMesa_Padrao { get; set; }

        public bool SelecionaItemAuto { get; set; }

        /// <summary>
        /// Starts as an empty list, so items can be added without a null check.
        /// </summary>
        public List<AreaImpressaoSaidaConfig> AreasImpressao { get; set; }

        /// <summary>
        /// 0:Desativado 1:Conferência 2:Lançamento
        /// </summary>
        public int ImprimeItemAuto { get; set; }

        /// <summary>
        /// 0:Desativado 1:Conferência 2:Lançamento
        /// </summary>
        public int ImprimeMovAuto { get; set; }

        public int ModoCarregamentoItem { get; set; }

        public bool Delivery_Ativo { get; set; }

        public int Tipo_Cobranca_Taxa_Entrega { get; set; }

        public decimal Valor_Taxa_Entrega { get; set; }

        public bool Habilita_Leitura_Comandas { get; set; }

        public bool Nao_Permite_Pedido_Sem_Comanda { get; set; }

        public bool Nao_Permite_Pedido_Sem_Vendedor { get; set; }

        public bool Permite_Limpar_Pedido { get; set; }

        public int Intervalo_Em_Minutos_Para_Limpar { get; set; }

        public decimal Solicitar_CPF_APartir_De { get; set; }

        public bool Exibe_Preco_Produtos_Nos_Tiles { get; set; }

        public bool Obriga_Associar_Mesa { get; set; }

        public int Tipo_Calculo_Combinacoes { get; set; }

        public int Timer_Modo_Contingencia { get; set; }

        public int FormatoTempoPreBloqueio { get; set; }

        public int TempoPadraoPreBloqueio { get; set; }

        public bool SolicitaFreteAoReceber { get; set; }

        public bool VerificarLimiteCredito { get; set; }

        public bool NaoVenderSemLimite { get; set; }

        public bool SolicitaObservacaoAoLimparPedido { get; set; }

        public int TamanhoBotoesSistema { get; set; }

        public int TempoOciosidadeMesa { get; set; }

        public bool InformarEntregador { get; set; }

        public bool ImprConferenciaDespacharDelivery { get; set; }

        public bool HabilitaNfceDeliverySemCpf { get; set; }

        public int ComportamentoGerenciarDelivery { get; set; }

        public int TipoGerarSenhaPedido { get; set; }

        /// <summary>
        /// LastSenhaPedido and DateLastSenhaPedido start together at 0 and
        /// Tool.getDefaultDateTime().
        /// </summary>
        public int LastSenhaPedido { get; set; }

        public DateTime DateLastSenhaPedido { get; set; }

        public bool VerificarEstoque { get; set; }

        public bool BalancaUtiliza { get; set; }

        public int BalancaEtiquetaTipoRetorno { get; set; }

        public int BalancaDigitos { get; set; }

        public bool LancarCouvertEmMesasJaAbertas { get; set; }

        public int QtdCopiasImpressaoCozinha { get; set; }

        public bool NaoCobrarComissaoEmPedidos { get; set; }

        public int QtdViasEntradaRetiradaCaixa { get; set; }

        public int TipoBaixaEstoqueDelivery { get; set; }

        /// <summary>
        /// Sets the defaults in one place. FilialPadrao, ImprimeMovAuto and both copy counts start
        /// at 1, TamanhoButtonProdutos at 100, and VerificarLimiteCredito at true. The others it
        /// sets start false, zero, empty or as new objects, and the properties it skips keep the
        /// runtime default.
        /// </summary>
        public Gourmet_Config()
        {
            this.FilialPadrao = 1;
            // Going through SetorPadrao first creates setorPadraoObj and then stores Guid.Empty in
            // it, so a fresh instance has a sector object whose Ide is empty.
            this.SetorPadrao = Guid.Empty;
            this.Tipo = 0;
            this.ModoTouch = false;
            this.SolicitaGarcom = false;
            this.OperacaoPadrao = 0;
            this.OperacaoPadraoObj = new Operacao();
            this.ClientePadrao = Guid.Empty;
            this.ClientePadraoObj = new Cli_For();
            this.TabelaPadraoObj = new TabelaPreco();
            this.ProdSemEstoque = false;
            this.OrdemPadrao = string.Empty;
            this.ProdAlteraPreco = false;
            this.CaixaPadrao = 0;
            this.BancoPadrao = 0;
            this.CartaoPadrao = 0;
            this.ClienteAtraso = false;
            this.PermiteCredito = false;
            this.TrocoEmCredito = false;
            this.ImprimeCancelAuto = false;
            // APOS_EFETIVAR starts at 1, so this 0 matches none of its members. The same holds for
            // the zeros given to Modo_AberturaGourmet, Tipo_Cobranca_Couvert,
            // Tipo_Cobranca_Taxa_Entrega and ComportamentoGerenciarDelivery against their
            // like-named enums.
            this.AposEfetivar = 0;
            this.TamanhoButtonProdutos = 100;
            this.Modo_AberturaGourmet = 0;
            this.NaoImprimirNFCeAuto = false;
            this.ObrigaQtde_Pessoas = false;
            this.Tipo_Cobranca_Couvert = 0;
            this.Nao_Solicitar_Qtde_Pessoas = false;
            this.TipoMesa_Padrao = 0;
            this.AreasImpressao = new List<AreaImpressaoSaidaConfig>();
            this.ImprimeItemAuto = 0;
            this.SelecionaItemAuto = false;
            this.ImprimeMovAuto = 1;
            this.Delivery_Ativo = false;
            this.Tipo_Cobranca_Taxa_Entrega = 0;
            this.Habilita_Leitura_Comandas = false;
            this.Nao_Permite_Pedido_Sem_Comanda = false;
            this.Nao_Permite_Pedido_Sem_Vendedor = false;
            this.Permite_Limpar_Pedido = false;
            this.Intervalo_Em_Minutos_Para_Limpar = 0;
            this.Produto_Couvert_Ativo = string.Empty;
            this.Solicitar_CPF_APartir_De = 0.00M;
            this.Exibe_Preco_Produtos_Nos_Tiles = false;
            this.Obriga_Associar_Mesa = false;
            // Combination pricing starts at MAIOR, the "Maior valor" choice, rather than MEDIA.
            this.Tipo_Calculo_Combinacoes = TIPO_CALCULO_COMBINACOES.MAIOR.toInt();
            this.Timer_Modo_Contingencia = 0;
            this.VerificarLimiteCredito = true;
            this.NaoVenderSemLimite = false;
            this.SolicitaObservacaoAoLimparPedido = false;
            this.TamanhoBotoesSistema = 0;
            this.TempoOciosidadeMesa = 0;
            this.InformarEntregador = false;
            this.ImprConferenciaDespacharDelivery = false;
            this.HabilitaNfceDeliverySemCpf = false;
            this.ComportamentoGerenciarDelivery = 0;
            // PADRAO is 0, the same number an unset int would hold.
            this.TipoGerarSenhaPedido = (int)TIPO_GERAR_SENHA.PADRAO;
            this.LastSenhaPedido = 0;
            this.DateLastSenhaPedido = Tool.getDefaultDateTime();
            this.VerificarEstoque = false;
            this.BalancaUtiliza = false;
            // A chained assignment sets both scale fields to 0.
            this.BalancaEtiquetaTipoRetorno = this.BalancaDigitos = 0;
            this.LancarCouvertEmMesasJaAbertas = false;
            this.QtdCopiasImpressaoCozinha = 1;
            this.NaoCobrarComissaoEmPedidos = false;
            this.QtdViasEntradaRetiradaCaixa = 1;
            // Starts at AoDarBaixa, converted through toInt like the other enum-backed settings.
            this.TipoBaixaEstoqueDelivery = EstoqueEnumerators.TipoBaixaEstoqueDelivery.AoDarBaixa.toInt();
        }

        /// <summary>
        /// Reads the global Login.get.Gourmet, not this instance. If that config's SetorPadrao is
        /// Guid.Empty, it returns that config's OrdemPadrao; otherwise it returns the default
        /// sector's Ordem. Reading SetorPadrao first creates setorPadraoObj if it is missing, so
        /// the second branch never meets a null sector. Example: with a non-empty sector whose
        /// Ordem is "Nome", the result is "Nome" whatever OrdemPadrao holds.
        /// </summary>
        public string GetOrdem => Login.get.Gourmet.SetorPadrao.Equals(Guid.Empty) ? Login.get.Gourmet.OrdemPadrao : Login.get.Gourmet.setorPadraoObj.Ordem;


    }
}
