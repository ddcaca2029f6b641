/*
 * Holds settings objects for several commercial screens: product search, transfer, goods entry,
 * mailing labels, instalment booklets, sales, quick sale, point of sale and price tables. Each
 * constructor fills in the defaults, so a freshly built object is usable before any stored values
 * are applied. Many settings are kept as ints holding the numbers of nested enums, and several
 * enums give extra names to the same numbers. Both sale-screen variants derive from Saida_Config,
 * and some of their members hide base members with the same name. Pass-through properties read and
 * write the Codigo or Ide of nested objects, which the constructors create.
 */
using Entity;
using Entity.Enumerators.ComercialEnumerators;
using Entity.Enumerators.EstoqueEnumerators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Util;
using Util.Extensions;

namespace Entity.Configs
{
    /// <summary>
    /// Pairs a window type with a list of layout fields and picks a fixed default layout id for
    /// that window.
    /// </summary>
    public class Produto_Search_Config
    {
        /// <summary>
        /// Only SAIDA, VENDA_RAPIDA, PDV, GOURMET, BUSCA_PRECO and CADASTRO_PRODUTO have their own
        /// case in getIdeDefault; PADRAO, ENTRADA, PRODUCAO and RomaneioNotaFiscalOferta all get
        /// the PADRAO id.
        /// </summary>
        public enum WINDOWS_PROD_SEARCH
        {
            PADRAO = 0
            , SAIDA = 1
            , VENDA_RAPIDA = 2
            , PDV = 3
            , GOURMET = 4
            , ENTRADA = 5
            , BUSCA_PRECO = 6
            , CADASTRO_PRODUTO = 7
            , PRODUCAO = 8
            // A shipping-list offer's search: the only window that hides "don't search rallenorlly".
            , RomaneioNotaFiscalOferta = 9
        }

        public WINDOWS_PROD_SEARCH WindowsType { get; set; }
        /// <summary>
        /// Recomputed on every read from the current WindowsType, so changing WindowsType after
        /// construction changes the result. For example, ENTRADA, PRODUCAO and
        /// RomaneioNotaFiscalOferta have no case, fall to default and return ideDefaultPadrao.
        /// </summary>
        public Guid getIdeDefault
        {
            get
            {
                switch (WindowsType)
                {
                    case WINDOWS_PROD_SEARCH.SAIDA: return ideDefaultSaida;
                    case WINDOWS_PROD_SEARCH.VENDA_RAPIDA: return ideDefaultVenda_Rapida;
                    case WINDOWS_PROD_SEARCH.PDV: return ideDefaultPDV;
                    case WINDOWS_PROD_SEARCH.GOURMET: return ideDefaultGourmet;
                    case WINDOWS_PROD_SEARCH.BUSCA_PRECO: return ideDefaultBuscaPreco;
                    case WINDOWS_PROD_SEARCH.CADASTRO_PRODUTO: return ideDefaultCadastroProduto;
                    default: return ideDefaultPadrao;
                }
            }
            // The setter's body is empty, so even code inside the class cannot store a value here;
            // the getter's switch always decides the value.
            private set { }
        }

        public List<LayoutImpressaoField> Fields { get; set; }

        /// <summary>
        /// Guid.Parse throws FormatException on a malformed string. Because these are instance
        /// field initializers, a bad literal would make every construction of this class fail.
        /// </summary>
        private Guid ideDefaultSaida = Guid.Parse("df1529cf-5605-4926-9616-a7749120adf1");
        private Guid ideDefaultVenda_Rapida = Guid.Parse("87593fdb-d9ef-4211-9d9a-56f10c003bec");
        private Guid ideDefaultPDV = Guid.Parse("3a4a2e1a-02a6-465d-98fc-61e869f53f1a");
        private Guid ideDefaultGourmet = Guid.Parse("0b972e47-fa1f-453d-b0d1-32e8eb7a90a3");
        private Guid ideDefaultPadrao = Guid.Parse("88a8db5b-787a-4477-b2a1-09d011945677");
        private Guid ideDefaultEntrada = Guid.Parse("8fd54d06-8373-4fb2-aab5-dc96e2dd2911");
        private Guid ideDefaultBuscaPreco = Guid.Parse("f9791316-f9e9-40bf-8420-4640ff5ba3df");
        private Guid ideDefaultCadastroProduto = Guid.Parse("5a5c3918-4f37-406b-af71-9515de878c14");

        /// <summary>
        /// Fields starts as an empty list. It stays non-null unless a caller replaces it through
        /// the public setter.
        /// </summary>
        public Produto_Search_Config(WINDOWS_PROD_SEARCH tipo)
        {
            this.WindowsType = tipo;
            this.Fields = new List<LayoutImpressaoField>();
        }

        /// <summary>
        /// isValidItem runs before Add. If it throws, the item is not appended and Fields is left
        /// as it was. No duplicate check is made, so the same instance can be added twice.
        /// </summary>
        public void addFieldItem(LayoutImpressaoField obj)
        {
            obj.isValidItem();
            this.Fields.Add(obj);
        }
    }

    /// <summary>
    /// Every flag defaults to false. TELA is a public instance field rather than a constant, so
    /// each instance can be given a different value.
    /// </summary>
    public class Transferencia_Config
    {
        public bool Produto_Sem_Estoque { get; set; }
        public bool Transferencia_Com_Preco { get; set; }
        public bool Mostrar_Tabela_Custo { get; set; }
        public bool QtdeManual { get; set; }
        public string TELA = "TRANSFERENCIA_CONFIG";

        public Transferencia_Config()
        {
            this.Produto_Sem_Estoque = false;
            this.Transferencia_Com_Preco = false;
            this.Mostrar_Tabela_Custo = false;
            this.QtdeManual = false;
        }
    }

    /// <summary>
    /// AtualizarComposicaoCusto is the only setting here that defaults to true. ComportNovoItem
    /// defaults to "N", the same letter as the Description of INCLUIR_NOVO in
    /// Saida_Config.TIPO_LANCA_ITEM. PlanoContaFrete and OperacaoPadrao are plain ints that default
    /// to 0.
    /// </summary>
    public class Entrada_Config
    {
        public String Codigo_Padrao { get; set; }
        public Guid Tabela_Padrao_Custo { get; set; }
        public string ComportNovoItem { get; set; }
        public bool IgnorarDescontoCusto { get; set; }
        public int PlanoContaFrete { get; set; }
        public int OperacaoPadrao { get; set; }
        public bool AtualizarNcm { get; set; }
        public bool AtualizarComposicaoCusto { get; set; }
        public bool QtdeManual { get; set; }
        public bool HabilitarClienteComissionado1 { get; set; }
        public bool HabilitarClienteComissionado2 { get; set; }
        public bool AdicionarDifalAntecipacaoIcmsCusto { get; set; }
        public bool DesabilitarGeracaoEtiquetaRelacionado { get; set; }
        public string TELA = "ENTRADA_CONFIG";

        public Entrada_Config()
        {
            this.Codigo_Padrao = string.Empty;
            this.Tabela_Padrao_Custo = Guid.Empty;
            this.ComportNovoItem = "N";
            this.IgnorarDescontoCusto = false;
            this.PlanoContaFrete = 0;
            this.OperacaoPadrao = 0;
            this.AtualizarNcm = false;
            this.AtualizarComposicaoCusto = true;
            this.QtdeManual = false;
            this.HabilitarClienteComissionado1 = false;
            this.HabilitarClienteComissionado2 = false;
            this.AdicionarDifalAntecipacaoIcmsCusto = false;
            this.DesabilitarGeracaoEtiquetaRelacionado = false;
        }
    }

    public class Etiqueta_MalaDireta_Config
    {
        /// <summary>
        /// Numbering starts at 1, so a TipoPapel of 0 matches no member.
        /// </summary>
        public enum TIPO_PAPEL
        {
            A4 = 1
            , CARTA = 2
        }

        public int Margem_Superior { get; set; }
        public int Margem_Esquerda { get; set; }
        public int Horizonttal_Pitch { get; set; }
        public int Vertical_Pitch { get; set; }
        public int Largura { get; set; }
        public int Altura { get; set; }
        public float SizeNome { get; set; }
        public float SizeCodigo { get; set; }
        public float SizePreco { get; set; }
        public float AlturaBarCode { get; set; }
        public float ModuleBarCode { get; set; }
        /// <summary>
        /// Holds the int of a TIPO_PAPEL member rather than the enum itself; the constructor sets
        /// CARTA, which is 2.
        /// </summary>
        public int TipoPapel { get; set; }
        public string TELA = "ETIQUETA_MALADIRETA";


        /// <summary>
        /// Margins, pitches and label size default to zero. The text sizes (9, 10, 12), the barcode
        /// height (90) and the barcode module (2.9f) start non-zero.
        /// </summary>
        public Etiqueta_MalaDireta_Config()
        {
            this.Margem_Superior = 0;
            this.Margem_Esquerda = 0;
            this.Horizonttal_Pitch = 0;
            this.Vertical_Pitch = 0;
            this.Largura = 0;
            this.Altura = 0;
            this.SizeNome = 9;
            this.SizeCodigo = 10;
            this.SizePreco = 12;
            this.AlturaBarCode = 90;
            this.ModuleBarCode = 2.9f;
            this.TipoPapel = (int)TIPO_PAPEL.CARTA;
        }
    }

    public class Recebiveis_CarneRapido_Config
    {
        public int CaixaPadrao { get; set; }
        public int BancoPadrao { get; set; }
        public int CartaoPadrao { get; set; }
        public int Reparcelar_Dias { get; set; }
        public bool Nao_Permite_Reparcelar { get; set; }
        public PlanoConta1 PlanoConta1Padrao { get; set; }
        /// <summary>
        /// Has no storage of its own: it reads and writes PlanoConta1Padrao.Codigo, so
        /// PlanoConta1Padrao must not be null. Setting PlanoPadrao to 5 makes
        /// PlanoConta1Padrao.Codigo 5, and the reverse also holds.
        /// </summary>
        public int PlanoPadrao { get => PlanoConta1Padrao.Codigo; set => PlanoConta1Padrao.Codigo = value; }
        public int Numero_Vias_Impressao { get; set; }
        public bool UtilizarTef { get; set; }
        public EtiquetaReport LayoutCarne { get; set; }
        /// <summary>
        /// Forwards to LayoutCarne.Ide in the same way, so it needs LayoutCarne to be non-null; the
        /// constructor creates an empty EtiquetaReport for this.
        /// </summary>
        public Guid LayoutCarne__Ide { get => LayoutCarne.Ide; set => LayoutCarne.Ide = value; }
        public string TELA = "RECEBIVEIS_CARNERAPIDO";

        public Recebiveis_CarneRapido_Config()
        {
            this.CaixaPadrao = 0;
            this.BancoPadrao = 0;
            this.CartaoPadrao = 0;
            this.Reparcelar_Dias = 0;
            this.Nao_Permite_Reparcelar = false;
            this.PlanoConta1Padrao = new PlanoConta1();
            // The print copy count defaults to 1, while the other numeric settings default to 0.
            this.Numero_Vias_Impressao = 1;
            this.UtilizarTef = false;
            this.LayoutCarne = new EtiquetaReport();
        }
    }

    public class Saida_Config
    {
        public const string EXCEPTION_AREA_IMPRESSAO_NAO_NFORMADA = "Área de impressão não selecionada";
        public const string EXCEPTION_IMPRESSORA_NAO_INFORMADA = "Impressora não selecionada";

        /// <summary>
        /// Stored as its int in BalancaEtiquetaTipoRetorno. PRECO is 0 and PESO is 1, and the
        /// constructor chooses PRECO.
        /// </summary>
        public enum ETIQUETA_RETORNO
        {
            [Description("RETORNA DA ETIQUETA EM PREÇO TOTAL")]
            PRECO = 0
            , [Description("RETORNA DA ETIQUETA EM PESO TOTAL")]
            PESO = 1
        }
        /// <summary>
        /// There are only three distinct values, 78, 65 and 73. Every later member is an alias of
        /// one of them. Because aliases share a value, turning a number back into a name (ToString
        /// or Enum.GetName) may return any of the aliases, so compare by value or by the
        /// Description letter.
        /// </summary>
        public enum TIPO_LANCA_ITEM
        {
            [Description("N")]
            INCLUIR_NOVO = 78
            , [Description("A")]
            ATUALIZAR_QTDE = 65
            , [Description("I")]
            INCREMENTAR = 73,
            [Description("N")] Novo = INCLUIR_NOVO,
            [Description("N")] Inclusao = INCLUIR_NOVO,
            [Description("N")] ADD_ITEM = INCLUIR_NOVO,
            [Description("N")] ADICIONAR = INCLUIR_NOVO,
            [Description("N")] NORMAL = INCLUIR_NOVO,
            [Description("I")] ACUMULAR_ITEM_EXISTENTE = INCREMENTAR,
            // Accumulating while keeping the price replaces the quantity of the existing line.
            [Description("A")] ACUMULAR_ITEM_EXISTENTE_E_MANTER_PRECO = ATUALIZAR_QTDE,
            // Lines that the code adds itself (kits, add-ons, orders from Mercos/iFood, production, order references) are new lines.
            [Description("N")] OUTROS = INCLUIR_NOVO,
            [Description("N")] ULTIMO_ITEM_LANCADO = INCLUIR_NOVO,
            [Description("N")] MANUAL = INCLUIR_NOVO,
            [Description("N")] INTEGRACAO_IFOOD = INCLUIR_NOVO,
            [Description("N")] PRODUTO = INCLUIR_NOVO,
            [Description("N")] Vazio = INCLUIR_NOVO,
            // An item returned in exchange mode goes in as a new incoming line.
            [Description("N")] ENTRADA = INCLUIR_NOVO,
            // The PDV's own launches (composition item, weighing counter) are new lines too.
            [Description("N")] PDV = INCLUIR_NOVO,
            [Description("N")] BALCAO_PESAVEL = INCLUIR_NOVO
        }

        /// <summary>
        /// SEMPRE is 0 and SO_COM_TROCA is 1, and NaoFuturo is another name for 0. Saida_Config's
        /// constructor never sets TrocoMomento, so it starts at 0, which reads as SEMPRE.
        /// </summary>
        public enum TROCO_MOMENTO
        {
            SEMPRE
            , SO_COM_TROCA
            // The PDV config stores this when change is not kept as credit; it reads as the default.
            , NaoFuturo = SEMPRE
        }
        /// <summary>
        /// NONE is 0, NFCe is 1 and CFe is 2. EmiteNfceAoSolicitarCpf stores this number and
        /// defaults to NONE.
        /// </summary>
        public enum EMISSAO_AO_INFORMAR_CPF
        {
            [Description("")]
            NONE
            , [Description("NFCe")]
            NFCe
            , [Description("CFe")]
            CFe
        }


        /// <summary>
        /// BalancaEtiquetaTipoRetorno, TrocoMomento and AposEfetivar are ints holding enum numbers.
        /// Any int can be assigned, including one that matches no member.
        /// </summary>
        public bool ProdSemEstoque { get; set; }
        public bool ProdAlteraPreco { get; set; }
        public int CaixaPadrao { get; set; }
        public bool BalancaUtiliza { get; set; }
        public int BalancaDigitos { get; set; }
        public int BalancaEtiquetaTipoRetorno { get; set; }
        public bool ClienteAtraso { get; set; }
        public bool VerificarContasVencidas { get; set; }
        public bool MostrarTabelaCusto { get; set; }
        public bool QtdeManual { get; set; }
        public bool PermiteCredito { get; set; }
        public bool TrocoEmCredito { get; set; }
        public int TrocoMomento { get; set; }
        /// <summary>
        /// The base members are numbered MANTER=0, NF=1, LIMPAR=2, TICKET=3, ABASTECIMENTO=4 and
        /// CFE=5; every later name repeats one of these. AposEfetivar defaults to 0, which is
        /// MANTER.
        /// </summary>
        public enum APOS_EFETIVAR
        {
            [Description("Manter estado da tela")]
            MANTER
            ,
            [Description("Envio automático de NFC-e")]
            NF
            ,
            [Description("Limpar tela rallenormente")]
            LIMPAR
            ,
            [Description("Impressão automática de Ticket")]
            TICKET
            ,
            [Description("Retornar para abastecimentos")]
            ABASTECIMENTO
            ,[Description("Envio automático de CF-e")]
            CFE,
            [Description("Retornar para abastecimentos")] Limpar_Retornar_Venda_Abastecimento = ABASTECIMENTO,
            [Description("Manter estado da tela")] Nenhum_Painel_Venda = MANTER,
            // The PDV names the automatic NFC-e, CF-e and ticket by the document; CFeNF is the setting that clears the screen.
            [Description("Envio automático de NFC-e")] Nfce = NF,
            [Description("Envio automático de CF-e")] Cfe = CFE,
            [Description("Impressão automática de Ticket")] TicketNaoFiscalSemConfirmacao = TICKET,
            [Description("Limpar tela rallenormente")] CFeNF = LIMPAR,
        }
        /// <summary>
        /// The names the PDV sale screen compares AposEfetivar with; ints, as AposEfetivar is.
        /// </summary>
        public static class TIPO_PDV
        {
            /// <summary>
            /// These are compile-time constants, 0 and 4, so they can be used in switch cases
            /// against AposEfetivar.
            /// </summary>
            public const int Efetivar_e_Imprimir = (int)APOS_EFETIVAR.MANTER;
            public const int Gerar_Abastecimento = (int)APOS_EFETIVAR.ABASTECIMENTO;
        }
        public int AposEfetivar { get; set; }
        public bool PrintChaveAcesso { get; set; }
        public string ComportNovoItem { get; set; }
        public bool HabilitaLabelVendedor { get; set; }
        public bool VerificarEstoque { get; set; }
        public bool AlteraTabelaRecalcula { get; set; }
        public bool ExibirQtdeItens { get; set; }
        public bool ExibirObsCliente { get; set; }
        public Guid ClientePadrao { get; set; }
        public int FuncionarioPadrao { get; set; }
        public bool AbrirMaximizado { get; set; }
        public bool ManterVendedorDoMovimento { get; set; }
        public bool TrocarVendedorAlteraMovProd { get; set; }
        /// <summary>
        /// Defaults to the one-letter string "O"; nothing in this class interprets it.
        /// </summary>
        public string FocoPadrao { get; set; }
        public Guid TabelaPadrao { get; set; }
        public int GuiaPadrao { get; set; }
        public Operacao OperacaoPadrao { get; set; }
        /// <summary>
        /// Each __Codigo property forwards to the Codigo of its Operacao and has no storage of its
        /// own. The object must be non-null, which is why the constructor creates a fresh Operacao
        /// for all six.
        /// </summary>
        public int OperacaoPadrao__Codigo { get => OperacaoPadrao.Codigo; set => OperacaoPadrao.Codigo = value; }
        public Operacao OperacaoTroca { get; set; }
        public int OperacaoTroca__Codigo { get => OperacaoTroca.Codigo; set => OperacaoTroca.Codigo = value; }
        public Operacao OperacaoRetornoReserva { get; set; }
        public int OperacaoRetornoReserva__Codigo { get => OperacaoRetornoReserva.Codigo; set => OperacaoRetornoReserva.Codigo = value; }
        public Operacao OperacaoBaixaReserva { get; set; }
        public int OperacaoBaixaReserva__Codigo { get => OperacaoBaixaReserva.Codigo; set => OperacaoBaixaReserva.Codigo = value; }
        public Operacao OperacaoGerarMovTotal { get; set; }
        public int OperacaoGerarMovTotal__Codigo { get => OperacaoGerarMovTotal.Codigo; set => OperacaoGerarMovTotal.Codigo = value; }
        public Operacao OperacaoGerarMovParcial { get; set; }
        public int OperacaoGerarMovParcial__Codigo { get => OperacaoGerarMovParcial.Codigo; set => OperacaoGerarMovParcial.Codigo = value; }
        public bool HabilitarClienteComissionado1 { get; set; }
        public bool HabilitarClienteComissionado2 { get; set; }
        public bool Recalcular_Produtos_Movimento { get; set; }
        public int ValidadeVenda { get; set; }
        public bool EnvioEmailRallenormenteNFe { get; set; }
        public string TELA = "SAIDA_CONFIG";


        /// <summary>
        /// These are literal copies of property names, not nameof expressions. Renaming a property
        /// leaves its string unchanged.
        /// </summary>
        public readonly string NameProdSemEstoque = "ProdSemEstoque";
        public readonly string NameProdAlteraPreco = "ProdAlteraPreco";
        public readonly string NameCaixaPadrao = "CaixaPadrao";
        public readonly string NameBalancaUtiliza = "BalancaUtiliza";
        public readonly string NameBalancaDigitos = "BalancaDigitos";
        public readonly string NameClienteAtraso = "ClienteAtraso";
        /// <summary>
        /// The OS situation ids default to Guid.Empty. OperacaoPadraoNF is not set in the
        /// constructor, so it starts at 0.
        /// </summary>
        public Guid SituacaoPadrao_Fechamento_OS { get; set; }
        public Guid SituacaoPadrao_Reabertura_OS { get; set; }
        public int OperacaoPadraoNF { get; set; }
        public bool Exibir_Estoque { get; set; }
        public bool ExibirNumeroMesa { get; set; }
        public bool VerificarLimiteCredito { get; set; }
        public bool NaoVenderSemLimite { get; set; }

        /// <summary>
        /// Numbered from GERAR_RESERVA_NO_COMANDA=0 to BAIXA_RESERVA_NO_FATURAMENTO=5, in the order
        /// declared.
        /// </summary>
        public enum TIPO_BAIXA_ESTOQUE
        {
            GERAR_RESERVA_NO_COMANDA
            , DAR_BAIXA_VIA_COMANDA
            , DAR_BAIXA_SUBTRAINDO
            , RETORNO_RESERVA_NO_COMANDA_DAR_BAIXA_VIA_COMANDA
            , RETORNO_RESERVA_NO_COMANDA_DAR_BAIXA_SUBTRAINDO
            , BAIXA_RESERVA_NO_FATURAMENTO
        }

        /// <summary>
        /// Runs before the constructors of both derived classes. Most defaults are false, zero or
        /// empty; ProdSemEstoque and VerificarLimiteCredito start true.
        /// </summary>
        public Saida_Config()
        {
            this.ProdSemEstoque = true;
            this.ProdAlteraPreco = false;
            this.CaixaPadrao = 0;
            this.BalancaUtiliza = false;
            this.BalancaDigitos = 0;
            this.BalancaEtiquetaTipoRetorno = (int)ETIQUETA_RETORNO.PRECO;
            this.ClienteAtraso = false;
            this.VerificarContasVencidas = false;
            this.MostrarTabelaCusto = false;
            this.QtdeManual = false;
            this.PermiteCredito = false;
            this.TrocoEmCredito = false;
            this.AposEfetivar = 0;
            this.PrintChaveAcesso = false;
            this.ComportNovoItem = "N";
            this.EnvioEmailRallenormenteNFe = false;
            this.HabilitaLabelVendedor = false;
            this.VerificarEstoque = false;
            this.AlteraTabelaRecalcula = false;
            this.ClientePadrao = Guid.Empty;
            this.FuncionarioPadrao = 0;
            this.ManterVendedorDoMovimento = false;
            this.TrocarVendedorAlteraMovProd = false;
            this.AbrirMaximizado = false;
            this.FocoPadrao = "O";
            this.SituacaoPadrao_Fechamento_OS = Guid.Empty;
            this.SituacaoPadrao_Reabertura_OS = Guid.Empty;
            this.Exibir_Estoque = false;
            this.ExibirNumeroMesa = false;
            this.VerificarLimiteCredito = true;
            this.NaoVenderSemLimite = false;
            this.ExibirQtdeItens = false;
            this.ExibirObsCliente = false;
            this.TabelaPadrao = Guid.Empty;
            // The default tab is stored as the int of AbasSaida.Opcoes.
            this.GuiaPadrao = (int)Entity.Enumerators.ComercialEnumerators.SaidaEnumerators.AbasSaida.Opcoes;
            this.OperacaoPadrao = new Operacao();
            this.OperacaoTroca = new Operacao();
            this.OperacaoRetornoReserva = new Operacao();
            this.OperacaoBaixaReserva = new Operacao();
            // The chained assignment sets both commission flags to false.
            this.HabilitarClienteComissionado1 = this.HabilitarClienteComissionado2 = false;
            this.OperacaoGerarMovTotal = new Operacao();
            this.OperacaoGerarMovParcial = new Operacao();
            this.ValidadeVenda = 0;
        }

        /// <summary>
        /// Requires both PermiteCredito and TrocoEmCredito. After that, TrocoMomento 0 (SEMPRE)
        /// gives true; 1 (SO_COM_TROCA) gives true only when movimento.Troca__Ide is not empty; any
        /// other number gives false. Because of short-circuiting, movimento is only dereferenced in
        /// the SO_COM_TROCA case. A null movimento therefore passes with SEMPRE but would be
        /// dereferenced with SO_COM_TROCA.
        /// </summary>
        public bool perguntarGerarCreditoDoTroco(Movimento movimento)
        {
            return this.PermiteCredito && this.TrocoEmCredito && (this.TrocoMomento.Equals((int)TROCO_MOMENTO.SEMPRE) || (this.TrocoMomento.Equals((int)TROCO_MOMENTO.SO_COM_TROCA) && movimento.Troca__Ide.isNotEmpty()));
        }
    }

    /// <summary>
    /// Redeclares OperacaoPadrao, ClientePadrao, TabelaPadrao and TELA, hiding the base members of
    /// the same name. A reference typed as Saida_Config reads the base values, while one typed as
    /// Venda_Rapida_Config reads these.
    /// </summary>
    public class Venda_Rapida_Config : Saida_Config
    {
        /// <summary>
        /// This int is separate from the base class's Operacao OperacaoPadrao.
        /// OperacaoPadrao__Codigo, inherited from Saida_Config, still reads the base object, not
        /// this int.
        /// </summary>
        public int OperacaoPadrao { get; set; }
        public Guid ClientePadrao { get; set; }
        public int BancoPadrao { get; set; }
        public int CartaoPadrao { get; set; }
        public bool ExigeSenhaLimpar { get; set; }
        public bool ExigeSenhaRemoverItem { get; set; }
        public bool ExigeSenhaFecharTela { get; set; }
        public bool UsarSenhaBarras { get; set; }
        public bool NaoImprimirNFCauto { get; set; }
        public bool SolicVendLimparTela { get; set; }
        public Guid TabelaPadrao { get; set; }
        public bool Permitir_Desconto_Item { get; set; }
        public string TELA = "VENDA_RAPIDA_CONFIG";

        public readonly string NameOperacaoPadrao = "OperacaoPadrao";
        public readonly string NameClientePadrao = "ClientePadrao";
        public readonly string NameBancoPadrao = "BancoPadrao";
        public readonly string NameCartaoPadrao = "CartaoPadrao";
        public readonly string NameExigeSenhaLimpar = "ExigeSenhaLimpar";
        public readonly string NameExigeSenhaRemoverItem = "ExigeSenhaRemoverItem";
        public readonly string NameExigeSenhaFecharTela = "ExigeSenhaFecharTela";
        public readonly string NameUsarSenhaBarras = "UsarSenhaBarras";
        public readonly string NameNaoImprimirNFCauto = "NaoImprimirNFCauto";

        /// <summary>
        /// The base constructor runs first and sets the base defaults, including a new Operacao in
        /// the hidden base OperacaoPadrao. This constructor then sets the int OperacaoPadrao to 0
        /// and resets some shared flags.
        /// </summary>
        public Venda_Rapida_Config()
        {
            this.ProdSemEstoque = true;
            this.ProdAlteraPreco = false;
            this.OperacaoPadrao = 0;
            this.ClientePadrao = Guid.Empty;
            this.BancoPadrao = 0;
            this.CartaoPadrao = 0;
            this.ExigeSenhaLimpar = false;
            this.ExigeSenhaRemoverItem = false;
            this.ExigeSenhaFecharTela = false;
            this.UsarSenhaBarras = false;
            this.NaoImprimirNFCauto = false;
            this.TabelaPadrao = Guid.Empty;
            this.Permitir_Desconto_Item = false;
            this.AposEfetivar = 0;
            this.SolicVendLimparTela = false;
        }
    }

    /// <summary>
    /// Extends Saida_Config without hiding OperacaoPadrao or ClientePadrao, so those assignments
    /// here reach the base members. TabelaPadrao, ExibirObsCliente and TELA are redeclared and hide
    /// the base members.
    /// </summary>
    public class Venda_Rapida_PDV_Config : Saida_Config
    {
        public enum MODO_ABERTURA
        {
            DEFAULT = 0
            , NORMAL = 1
            , MAXIMIZADO = 2
        }
        /// <summary>
        /// NENHUM is 0 and CONTROLID is 1. Nenhum and IDBIO are aliases sharing those numbers, and
        /// ModeloLeitorDigital stores the int.
        /// </summary>
        public enum MODELO_LEITOR_DIGITAL
        {
            [Description("Nenhum")]
            NENHUM = 0,
            [Description("Control iD")]
            CONTROLID = 1,
            [Description("Nenhum")] Nenhum = NENHUM,
            [Description("Control iD")] IDBIO = CONTROLID,
        }

        public bool ExigeSenhaFechar { get; set; }
        public bool ExigeSenhaRemoverItem { get; set; }
        public bool ExigeSenhaRemoverItemExcetoUltimo { get; set; }
        public bool ExigeSenhaFecharTela { get; set; }
        public bool UsarSenhaBarras { get; set; }
        public Guid TabelaPadrao { get; set; }
        /// <summary>
        /// Stores a MODO_ABERTURA number; 0 (DEFAULT) is set in the constructor.
        /// </summary>
        public int Modo_AberturaPDV { get; set; }
        public int Time_Modo_Contingencia { get; set; }
        public bool SolicVendLimparTela { get; set; }
        public bool Nao_Solicita_Confirmacao_Fechar { get; set; }
        public bool Qtde_Modo_Manual { get; set; }
        public bool Utiliza_Controle_Abastecimento { get; set; }
        public bool Solicita_Leitura_Comanda { get; set; }
        public bool Solicita_Leitura_Comanda_Ao_Bipar { get; set; }
        public bool Solicita_Leitura_Sequencia { get; set; }
        public bool Multiplas_Intancias { get; set; }
        public Decimal Solicitar_CPF_APartir_De { get; set; }
        public bool HabilitarTotemInicial { get; set; }
        public int FilialPadrao { get; set; }
        public bool HabilitarDetalhesProdutosInicial { get; set; }
        public bool Solicitar_Senha_Vendedor { get; set; }
        public bool Leitura_Comanda_Vendedor_Na_Busca { get; set; }
        public bool Solicita_Dados_Condutor_E_Veiculo { get; set; }
        public bool Exibir_Operacao { get; set; }
        public bool GravarManual { get; set; }
        public bool ProdExibirPreco { get; set; }
        public bool Forcar_Renderizacao_Por_Software { get; set; }
        public bool Exibir_Tabela_Preco { get; set; }
        public bool ImprimirDesefetivacao { get; set; }
        /// <summary>
        /// Both accessors create an empty Setor when setorPadraoObj is null, so reading or writing
        /// the id never hits a null object. The setter writes the id into setorPadraoObj and keeps
        /// no copy of its own.
        /// </summary>
        public Guid SetorPadrao { get
            {
                if (setorPadraoObj == null) setorPadraoObj = new Setor();
                return setorPadraoObj.Ide;
            }
            set
            {
                if (setorPadraoObj == null) setorPadraoObj = new Setor();
                this.setorPadraoObj.Ide = value;
            }
        }
        /// <summary>
        /// Can be set to null through the public setter; the next SetorPadrao access then puts a
        /// new Setor in its place.
        /// </summary>
        public Setor setorPadraoObj { get; set; }
        public Decimal ValorParaSangriaCaixa { get; set; }
        public bool SolicitarObservacao { get; set; }
        public bool ExibirAlertaSpc { get; set; }
        public bool FiltrarVendedoresDaFilial { get; set; }
        /// <summary>
        /// Starts as an empty list in the constructor.
        /// </summary>
        public List<AreaImpressaoSaidaConfig> AreasImpressao { get; set; }
        public int ImprimeItemAuto { get; set; }
        public bool ImprimeCancelAuto { get; set; }
        public bool ImprimeConferenciaAuto { get; set; }
        public bool NaoImprimirNFCeAuto { get; set; }
        public bool ExibirSequencia { get; set; }
        public int EmiteNfceAoSolicitarCpf { get; set; }
        public bool HabilitarAdicionais { get; set; }
        public bool SelecionaItemAuto { get; set; }
        public bool TrabalharComMultiNf { get; set; }
        public int TimeoutRetornoMultiNf { get; set; }
        public int IntervaloConsultaMultiNf { get; set; }
        public ButtonItem FuncaoF4 { get; set; }
        /// <summary>
        /// Each FuncaoFn__CodigoOrIde is read-only and reads the matching ButtonItem, so that
        /// ButtonItem must be non-null.
        /// </summary>
        public string FuncaoF4__CodigoOrIde
        {
            get => this.FuncaoF4.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF6 { get; set; }
        public string FuncaoF6__CodigoOrIde
        {
            get => this.FuncaoF6.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF7 { get; set; }
        public string FuncaoF7__CodigoOrIde
        {
            get => this.FuncaoF7.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF8 { get; set; }
        public string FuncaoF8__CodigoOrIde
        {
            get => this.FuncaoF8.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF9 { get; set; }
        public string FuncaoF9__CodigoOrIde
        {
            get => this.FuncaoF9.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF10 { get; set; }
        public string FuncaoF10__CodigoOrIde
        {
            get => this.FuncaoF10.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF11 { get; set; }

        public string FuncaoF11__CodigoOrIde
        {
            get => this.FuncaoF11.getCodigoOrFormaPagamentoIde;
        }
        public ButtonItem FuncaoF12 { get; set; }
        public string FuncaoF12__CodigoOrIde
        {
            get => this.FuncaoF12.getCodigoOrFormaPagamentoIde;
        }

        #region[DELIVERY]
        /// <summary>
        /// Hides Saida_Config.ExibirObsCliente, so the base property and this one hold separate
        /// values.
        /// </summary>
        public bool ExibirObsCliente { get; set; }
        public bool PriorizarLogoPartner { get; set; }
        public bool PermiteZerarCaixa { get; set; }
        public int ModeloLeitorDigital { get; set; }
        public Operacao OperacaoRetornoReservaPDV { get; set; }
        public int OperacaoRetornoReservaPDV__Codigo { get => OperacaoRetornoReservaPDV.Codigo; set => OperacaoRetornoReservaPDV.Codigo = value; }
        public Operacao OperacaoBaixaReservaPDV { get; set; }
        public int OperacaoBaixaReservaPDV__Codigo { get => OperacaoBaixaReservaPDV.Codigo; set => OperacaoBaixaReservaPDV.Codigo = value; }
        public bool AtivarDelivery { get; set; }
        public int TipoCobrancaTaxaEntrega { get; set; }
        public Decimal ValorTaxaEntrega { get; set; }
        public bool HabilitaNfceDeliverySemCpf { get; set; }
        public int TipoGerarSenhaPedido { get; set; }
        /// <summary>
        /// The last order password number and its date start at 0 and at Tool.getDefaultDateTime().
        /// </summary>
        public int LastSenhaPedido { get; set; }
        public DateTime DateLastSenhaPedido { get; set; }
        public Decimal MargemErroBalanca { get; set; }
        public int QtdCopiasImpressaoCozinha { get; set; }
        public Boolean ExibirCodigoProdutoNaLista { get; set; }
        public Boolean NaoCobrarComissaoEmPedidos { get; set; }
        public int TempoOciosidadeTotem { get; set; }
        public int QtdViasEntradaRetiradaCaixa { get; set; }
        public int QtdCopiasImpressaoNFCe { get; set; }
        public int TipoBaixaEstoqueDelivery { get; set; }
        public int VisualizarComandas { get; set; }
        #endregion

        public string TELA = "VENDA_RAPIDA_PDV_CONFIG";
        /// <summary>
        /// Runs after Saida_Config's constructor. It repeats some base defaults and replaces base
        /// objects such as OperacaoPadrao with new instances.
        /// </summary>
        public Venda_Rapida_PDV_Config()
        {
            this.ProdSemEstoque = true;
            this.ProdAlteraPreco = false;
            // Assigns the inherited Operacao property. The one the base constructor created is
            // discarded.
            this.OperacaoPadrao = new Operacao();
            this.ClientePadrao = Guid.Empty;
            this.ExigeSenhaFechar = false;
            this.ExigeSenhaRemoverItem = false;
            this.ExigeSenhaFecharTela = false;
            this.UsarSenhaBarras = false;
            this.TabelaPadrao = Guid.Empty;
            this.AposEfetivar = 0;
            this.Modo_AberturaPDV = (int)MODO_ABERTURA.DEFAULT;
            this.Time_Modo_Contingencia = 0;
            this.SolicVendLimparTela = false;
            this.Nao_Solicita_Confirmacao_Fechar = false;
            this.Qtde_Modo_Manual = false;
            this.Utiliza_Controle_Abastecimento = false;
            this.Solicita_Leitura_Comanda = false;
            this.Solicita_Leitura_Comanda_Ao_Bipar = false;
            this.Solicita_Leitura_Sequencia = false;
            // Multiple instances default to allowed.
            this.Multiplas_Intancias = true;
            this.Solicitar_CPF_APartir_De = decimal.Zero;
            this.HabilitarTotemInicial = false;
            this.FilialPadrao = 0;
            this.HabilitarDetalhesProdutosInicial = false;
            this.Solicitar_Senha_Vendedor = false;
            this.Leitura_Comanda_Vendedor_Na_Busca = false;
            this.Solicita_Dados_Condutor_E_Veiculo = false;
            this.Recalcular_Produtos_Movimento = false;
            this.Exibir_Operacao = false;
            this.GravarManual = false;
            this.ProdExibirPreco = false;
            this.Forcar_Renderizacao_Por_Software = false;
            this.AlteraTabelaRecalcula = false;
            this.Exibir_Tabela_Preco = false;
            this.Exibir_Estoque = false;
            this.ImprimirDesefetivacao = false;
            this.VerificarLimiteCredito = true;
            this.NaoVenderSemLimite = false;
            this.ValorParaSangriaCaixa = decimal.Zero;
            this.SolicitarObservacao = false;
            // Going through SetorPadrao creates the Setor, so setorPadraoObj is non-null after
            // construction.
            SetorPadrao = Guid.Empty;
            this.ExibirAlertaSpc = false;
            this.FiltrarVendedoresDaFilial = false;
            this.AreasImpressao = new List<AreaImpressaoSaidaConfig>();
            this.ImprimeItemAuto = 0;
            this.ImprimeCancelAuto = false;
            this.ImprimeConferenciaAuto = false;
            this.NaoImprimirNFCeAuto = false;
            // Set to SEMPRE explicitly, which is the same 0 that the base class leaves in place.
            this.TrocoMomento = (int)TROCO_MOMENTO.SEMPRE;
            this.ExibirSequencia = false;
            this.EmiteNfceAoSolicitarCpf = (int)EMISSAO_AO_INFORMAR_CPF.NONE;
            this.HabilitarAdicionais = this.SelecionaItemAuto = false;
            // The chained assignment gives F6 to F12 one shared ButtonItem instance, so changing a
            // field through FuncaoF9 is seen through FuncaoF6 and the others until a key is given
            // its own object. FuncaoF4 gets a separate instance.
            this.FuncaoF11 = this.FuncaoF12 = this.FuncaoF10 = this.FuncaoF9 = this.FuncaoF8 = this.FuncaoF7 = this.FuncaoF6 = new ButtonItem();
            this.FuncaoF4 = new ButtonItem();
            this.ExibirObsCliente = false;
            this.TrabalharComMultiNf = false;
            this.IntervaloConsultaMultiNf = 0;
            this.TimeoutRetornoMultiNf = 0;
            this.ModeloLeitorDigital = (int)MODELO_LEITOR_DIGITAL.NENHUM;

            this.OperacaoBaixaReservaPDV = new Operacao();
            this.OperacaoRetornoReservaPDV = new Operacao();
            // HabilitaNfceDeliverySemCpf and ExibirCodigoProdutoNaLista are both set to false.
            this.HabilitaNfceDeliverySemCpf = ExibirCodigoProdutoNaLista = false;
            this.AtivarDelivery = false;
            this.TipoCobrancaTaxaEntrega = 0;
            this.ValorTaxaEntrega = decimal.Zero;
            this.TipoGerarSenhaPedido = 0;
            this.LastSenhaPedido = 0;
            this.DateLastSenhaPedido = Tool.getDefaultDateTime();
            this.MargemErroBalanca = decimal.Zero;
            // Print and copy counts for the kitchen, cash entry and withdrawal slips, and NFC-e
            // default to 1.
            this.QtdCopiasImpressaoCozinha = 1;
            this.NaoCobrarComissaoEmPedidos = false;
            this.TempoOciosidadeTotem = 0;
            this.QtdViasEntradaRetiradaCaixa = 1;
            this.QtdCopiasImpressaoNFCe = 1;
            // Delivery stock write-off and the order-pad list mode default to the ints of
            // AoDarBaixa and VisualizarComandasTodosVendedores.
            this.TipoBaixaEstoqueDelivery = (int)Entity.Enumerators.EstoqueEnumerators.TipoBaixaEstoqueDelivery.AoDarBaixa;
            this.VisualizarComandas = (int)Util.Enumerators.TipoListaComanda.VisualizarComandasTodosVendedores;
        }

        /// <summary>
        /// Returns the negation of GravarManual, so it is true by default.
        /// </summary>
        public bool isNotGravarManual()
        {
            return !this.GravarManual;
        }
    }

    /// <summary>
    /// Holds two price table ids, both Guid.Empty until set.
    /// </summary>
    public class Tabela_Preco_Config
    {
        public Guid Tabela_Padrao_Custo { get; set; }
        public Guid TabelaPadraoCustoMedio { get; set; }
        public string TELA = "TABELA_PRECO_CONFIG";

        public Tabela_Preco_Config()
        {
            this.Tabela_Padrao_Custo = Guid.Empty;
            this.TabelaPadraoCustoMedio = Guid.Empty;
        }
    }
}
