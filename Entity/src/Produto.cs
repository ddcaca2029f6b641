/*
 * Models a product record for sales, stock, tax and invoicing. It holds scalar fields, lazily
 * created related objects (class, group, family, brand, units, tax class, print area), and the
 * enums whose values or one-letter descriptions those fields store. Display helpers turn prices
 * and quantities into strings using masks built from Fracionado, Qtde_Decimal and Preco_Decimal,
 * so changing those three changes every formatted value. Code and name getters switch to the
 * selected grade entry for grade-type products and, for codes, follow the logged-in branch's
 * PriorizarCodigo setting. Related products share one Relacionado_Ide group, and add-ons keep a
 * 1..n Ordem that removeAdicionais rebuilds through recalculeOrdemAdicionais.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{

    #pragma warning disable CS1591

    /// <summary>
    /// Because DataContract is present, DataContractSerializer writes only the DataMember members:
    /// Codigo, Nome, Area_Impressao__Ide, Fracionado, Qtde_Decimal, Preco_Decimal, Produto_Couvert,
    /// Combinado, Combinado_Qtde_Maxima, Combinado_Classificacao__Ide and getNomeToGourmet. That
    /// serializer does not run the constructor, so related objects start null on a deserialized
    /// copy. The serialized Guid properties create their object in both getter and setter, which
    /// lets the Guid be restored. Because the three mask inputs are serialized too, a deserialized
    /// copy formats quantities and prices the same way.
    /// </summary>
    [DataContract, Serializable]
    public class Produto
    {

        /// <summary>
        /// Tipo stores one of these as a one-letter string taken from the Description attribute.
        /// Each member's Description is the same letter as its char value, and aliases such as
        /// Grade, COMERCIALGRADE or kit share the value and letter of the member they name. So
        /// whichever name a lookup resolves to, the stored letter is the same. NONE ('T') is the
        /// constructor default, so a new product is neither grade, service nor variant.
        /// </summary>
        public enum TIPO
        {
            [Description("T")]NONE = 'T',
            [Description("N")]NORMAL = 'N',
            [Description("G")]GRADE = 'G',
            [Description("R")]SERVICO = 'R',
            [Description("V")]Variante = 'V',
            [Description("G")]
            Grade = GRADE,
            [Description("R")]
            Servico = SERVICO,
            [Description("R")] SERVIÇO = SERVICO,
            [Description("N")] Produto = NORMAL,
            [Description("T")] Todos = NONE,
            [Description("N")] Unidade = NORMAL,
            [Description("N")] FINAL = NORMAL,
            [Description("K")] KIT = 'K',
            [Description("K")] kit = KIT,
            [Description("G")] COMERCIALGRADE = GRADE
        }

        /// <summary>
        /// Placeholder returned for the invoice EAN by getCodigo_EAN__NF when the product has no
        /// EAN of its own.
        /// </summary>
        public const string SEM_GETIN = "SEM GTIN";

        public Guid Ide { get; set; }

        public int Id { get; set; }

        [DataMember]
        public string Codigo { get; set; }
        /// <summary>
        /// Sortable form of Codigo: leading zeros are trimmed, then the code is left-padded with
        /// '+' to 30 characters, so "00123" becomes 27 '+' followed by "123". Since '+' sorts below
        /// the digits, ordinal comparison puts shorter digit codes first, giving numeric order. An
        /// empty or all-zero code becomes 30 '+'. The constructor fills this once from the empty
        /// default, and this class does not recompute it when Codigo changes.
        /// </summary>
        public string Codigo_Ordenacao { get; set; }

        [DataMember]
        public string Nome { get; set; }
        /// <summary>
        /// One-letter type code from TIPO's Descriptions ("G", "N", "R", "V", "K", "T"). isGrade,
        /// isServico and isVariante compare against it with case-sensitive string Equals, calling
        /// Equals on this value, so it is expected to be non-null.
        /// </summary>
        public string Tipo { get; set; }

        public bool Adicional { get; set; }

        public Classificacao_Mercadologica Classificacao_Mercadologica { get; set; }
        /// <summary>
        /// Read-through wrapper: both accessors create an empty Classificacao_Mercadologica when
        /// none is attached. Merely reading the Guid therefore attaches an object, and setting it
        /// on an empty product builds the object around the Guid. The same pattern recurs for
        /// class, subclass, group, family, brand, print area, factor unit and combo classification.
        /// The wrappers for tax class, CEST, sale unit and a few others create the object only in
        /// the getter or not at all.
        /// </summary>
        public Guid Classificacao_Mercadologica__Ide
        {
            get
            {
                if (Classificacao_Mercadologica == null)
                    Classificacao_Mercadologica = new Classificacao_Mercadologica();
                return Classificacao_Mercadologica.Ide;
            }
            set
            {
                if (Classificacao_Mercadologica == null)
                    Classificacao_Mercadologica = new Classificacao_Mercadologica();
                Classificacao_Mercadologica.Ide = value;
            }
        }

        public bool Venda_Por_Preco { get; set; }

        public Classe objClasse { get; set; }
        /// <summary>
        /// Integer code of the attached Classe, read and written through objClasse with on-demand
        /// creation. Classe__Codigo further down reads objClasse directly and expects it to be
        /// present already.
        /// </summary>
        public int Classe
        {
            get
            {
                if (objClasse == null) objClasse = new Classe();
                return objClasse.Codigo;
            }
            set
            {
                if (objClasse == null) objClasse = new Classe();
                objClasse.Codigo = value;
            }
        }

        public Subclasse objSubclasse { get; set; }
        public int Subclasse
        {
            get
            {
                if (objSubclasse == null) objSubclasse = new Subclasse();
                return objSubclasse.Codigo;
            }
            set
            {
                if (objSubclasse == null) objSubclasse = new Subclasse();
                objSubclasse.Codigo = value;
            }
        }

        public Grupo objGrupo { get; set; }
        public int Grupo
        {
            get
            {
                if (objGrupo == null) objGrupo = new Grupo();
                return objGrupo.Codigo;
            }
            set
            {
                if (objGrupo == null) objGrupo = new Grupo();
                objGrupo.Codigo = value;
            }
        }

        public Familia objFamilia { get; set; }
        public int Familia
        {
            get
            {
                if (objFamilia == null) objFamilia = new Familia();
                return objFamilia.Codigo;
            }
            set
            {
                if (objFamilia == null) objFamilia = new Familia();
                objFamilia.Codigo = value;
            }
        }

        public ClasseImposto ClasseImposto { get; set; }
        /// <summary>
        /// The getter creates ClasseImposto on demand but the setter writes straight through, so
        /// assigning a code requires ClasseImposto to be non-null first; the constructor creates
        /// one.
        /// </summary>
        public int Classe_Imposto
        {
            get 
            { 
                if (ClasseImposto == null) ClasseImposto = new ClasseImposto(); 
                return ClasseImposto.Codigo; 
            }
            set => ClasseImposto.Codigo = value;
        }

        /// <summary>
        /// Neither accessor creates the tax class, so both need ClasseImposto already set.
        /// </summary>
        public Guid ClasseImposto__Ide
        {
            get => this.ClasseImposto.Ide;
            set => this.ClasseImposto.Ide = value;
        }

        public Area_Impressao Area_Impressao { get; set; }

        /// <summary>
        /// Serialized Guid of the print area. The setter creates the Area_Impressao when it is
        /// missing, which gives a product deserialized without its constructor an object to hold
        /// the Guid. getAreaImpressao reads this property before Area_Impressao.Nome, and object
        /// initializers assign in order, so the Nome read sees a non-null object.
        /// </summary>
        [DataMember]
        public Guid Area_Impressao__Ide
        {
            get
            {
                if (Area_Impressao == null)
                    Area_Impressao = new Area_Impressao();
                return Area_Impressao.Ide;
            }
            set
            {
                if (Area_Impressao == null)
                    Area_Impressao = new Area_Impressao();
                Area_Impressao.Ide = value;
            }
        }

        /// <summary>
        /// The product's print area as an output config (its Ide and name), matched by Area against
        /// the configured outputs.
        /// </summary>
        public Configs.AreaImpressaoSaidaConfig getAreaImpressao => new Configs.AreaImpressaoSaidaConfig { AreaImpressao__Ide = Area_Impressao__Ide, AreaImpressao__Nome = Area_Impressao.Nome };


        public string NCM { get; set; }

        public bool Controlar_Estoque { get; set; }

        /// <summary>
        /// Switches the quantity masks: true gives Qtde_Decimal decimals through getMaskQtde and
        /// getMaskQtdeLimitCasas, while false forces whole-number display whatever Qtde_Decimal
        /// holds.
        /// </summary>
        [DataMember]
        public bool Fracionado { get; set; }
        public bool Inativo { get; set; }
        public bool Complemento { get; set; }
        public string Obs { get; set; }
        public string Codigo_Fabricante1 { get; set; }
        public string Codigo_Fabricante2 { get; set; }
        public decimal Custo1 { get; set; }
        public DateTime Data_Cadastro { get; set; }
        public DateTime Ultima_Alteracao { get; set; }
        public bool Comissao_Sobrepoe { get; set; }
        public decimal Comissao_Perc { get; set; }
        public decimal Comissao_Valor { get; set; }
        public bool Exportar_Balanca { get; set; }
        public int Departamento { get; set; }
        public decimal Margem { get; set; }
        public string Localizacao { get; set; }
        public CEST CESTobj { get; set; }
        /// <summary>
        /// Guid of the attached CEST. The getter creates CESTobj when it is missing but the setter
        /// does not, so the constructor builds CESTobj before assigning this property.
        /// </summary>
        public Guid CEST { 
            get 
            {
                if (CESTobj == null) CESTobj = new CEST();
                return CESTobj.Ide; 
            }
            set => CESTobj.Ide = value;
        }
        public bool Insumo { get; set; }
        public bool Fabricado { get; set; }
        public int Produto_Especifico { get; set; }
        public string CProdANP { get; set; }

        public string UFCons { get; set; }

        public Marca objMarca { get; set; }

        /// <summary>
        /// Brand Guid, routed through objMarca with creation on both read and write. Marca__Codigo
        /// and Marca__Nome read objMarca without that guard.
        /// </summary>
        public Guid Marca
        {
            get
            {
                if (objMarca == null) objMarca = new Marca();
                return objMarca.Ide;
            }
            set
            {
                if (objMarca == null) objMarca = new Marca();
                objMarca.Ide = value;
            }
        }
        /// <summary>
        /// Raw barcode. getVersaoCodigoEan reports its length, getCodigo_EAN__NF falls back to
        /// SEM_GETIN when it is empty, and getCodigoForSintegra prefers it when no grade code is
        /// selected.
        /// </summary>
        public string Codigo_EAN { get; set; }
        /// <summary>
        /// Same trimmed, '+'-padded 30-character format as Codigo_Ordenacao, read by
        /// getCodigo_PadraoFilialOrdenado; an all-'+' value marks an empty or all-zero source code.
        /// </summary>
        public string Codigo_Fabricante1_Ordenacao { get; set; }
        public string Codigo_Fabricante2_Ordenacao { get; set; }
        public string Codigo_EAN_Ordenacao { get; set; }
        public Unidades Unidade { get; set; }
        /// <summary>
        /// Sale unit Guid. Only the getter creates Unidade, so writes need Unidade set first, which
        /// is why the constructor assigns Unidade just before this property.
        /// </summary>
        public Guid Unidade_Venda__Ide
        {
            get 
            { 
                if (Unidade == null) Unidade = new Unidades(); 
                return Unidade.Ide; 
            }
            set => Unidade.Ide = value;
        }
        /// <summary>
        /// Stores a TIPO_COMISSAO value as int; 0 is NAO_DEFINIDO, the same value as its Geral
        /// alias.
        /// </summary>
        public int Tipo_Comissao { get; set; }

        public bool Utiliza_Mais_De_2_Casas_Decimais { get; set; }

        /// <summary>
        /// Decimal places for quantities. It feeds getMaskQtde ("n" plus this number),
        /// getMaskQtdeLimitCasas and the truncation in getStrEstoqueComposicao. While Fracionado is
        /// false it only affects that truncation.
        /// </summary>
        [DataMember]
        public int Qtde_Decimal { get; set; }

        /// <summary>
        /// Decimal places for prices, read by getMaskValor. The constructor sets 2, so prices
        /// format with "n2" until this is changed.
        /// </summary>
        [DataMember]
        public int Preco_Decimal { get; set; }

        [DataMember]
        public bool Produto_Couvert { get; set; }

        /// <summary>
        /// Group key shared by related products; Guid.Empty means the product is in no group.
        /// fillRelacionado_Ide creates or copies it, and delRelacionado and clearRelacionamento
        /// reset it.
        /// </summary>
        public Guid Relacionado_Ide { get; set; }
        /// <summary>
        /// Compared against ProdutoPromocao.TIPO values by the isPromocao* methods; 0 is the
        /// constructor default.
        /// </summary>
        public int Tipo_Promocao { get; set; }
        public int Adicional_Max { get; set; }
        /// <summary>
        /// Package factor. When it is greater than zero, the unit getters report Fator_Unidade
        /// instead of the sale unit, and getQtdeConvertidaViaFator and getQtdeFator step or divide
        /// quantities by it.
        /// </summary>
        public decimal Fator { get; set; }
        public decimal pGLP { get; set; }
        public decimal pGNn { get; set; }
        public decimal pGNi { get; set; }
        public string xPed { get; set; }
        /// <summary>
        /// Factor unit Guid with creation on read and write; the constructor still creates
        /// Fator_Unidade first and then clears this Guid.
        /// </summary>
        public Guid Fator_Unidade__Ide
        {
            get {if (Fator_Unidade == null) Fator_Unidade = new Unidades(); return Fator_Unidade.Ide; }
            set { if (Fator_Unidade == null) Fator_Unidade = new Unidades(); Fator_Unidade.Ide = value; }
        }
        public Unidades Fator_Unidade { get; set; }
        public string Indicador_Escala { get; set; }
        public string CNPJ_Fabricante { get; set; }
        public string Beneficio_UF { get; set; }

        public int Validade_Dias { get; set; }
        public bool Bloqueado { get; set; }
        public string Desc_ANP { get; set; }
        public decimal PercentualGlp { get; set; }
        public decimal PercentualGasNaturalNacional { get; set; }
        public decimal PercentualGasNaturalImportado { get; set; }
        public decimal vPart { get; set; }
        public decimal Peso_Liquido { get; set; }
        public decimal Peso_Bruto { get; set; }
        public int Origem_Mercadoria { get; set; }
        public decimal Desconto_Maximo_Perc { get; set; }

        [DataMember]
        public bool Combinado { get; set; }

        [DataMember]
        public int Combinado_Qtde_Maxima { get; set; }
        public Classificacao_Mercadologica Combinado_Classificacao { get; set; }

        /// <summary>
        /// Serialized Guid of the combo classification. Like Area_Impressao__Ide, it creates the
        /// object in either accessor, so deserialization can set it.
        /// </summary>
        [DataMember]
        public Guid Combinado_Classificacao__Ide { 
            get {
                if (Combinado_Classificacao == null)
                    Combinado_Classificacao = new Classificacao_Mercadologica();
                return Combinado_Classificacao.Ide;
            } 
            set {
                if (Combinado_Classificacao == null)
                    Combinado_Classificacao = new Classificacao_Mercadologica();
                Combinado_Classificacao.Ide = value;
            }
        }
        /// <summary>
        /// Holds Registro.Status values as int; the constructor starts it at Ativo.
        /// </summary>
        public int Status { get; set; }
        public string CodigoPedidoXml { get; set; }
        public string nItemPed { get; set; }
        public bool UtilizaKit { get; set; }
        public bool PermiteAlterarKit { get; set; }
        public string MedAbc { get; set; }
        public string MedNegPos { get; set; }
        public string MedCodigoAnvisa { get; set; }
        public string MedPrincipioAtivo { get; set; }
        public decimal MedPrecoMaximoConsumidor { get; set; }
        public bool Compra_Por_Preco { get; set; }

        /// <summary>
        /// Validation messages exposed as constants; nothing in this class throws them.
        /// </summary>
        public const string EXCEPTION_CAMPOS_IGUAIS = "Os campos de e para devem ser diferentes.";
        public const string EXCEPTION_UNIDADE_VENDA_EMPTY = "Informe uma unidade de venda. Esse campo é obrigatório";
        public const string EXCEPTION_NCM_EMPTY = "Informe um NCM. Esse campo é obrigatório";
        public const string EXCEPTION_CLASSE_IMPOSTO_EMPTY = "Informe uma Classe de Imposto. Esse campo é obrigatório";

        public bool ImprimeDataEmbalagem { get; set; }
        public string NomeApelido { get; set; }
        public string NomeNF { get; set; }
        public bool Desagregado { get; set; }

        public bool BloqueadoParaVenda { get; set; }
        
        public bool EditarFator { get; set; }
        public int IdMercos { get; set; }
        public string NatRecPisCofins { get; set; }
        public int SincronizarIfood { get; set; }
        public bool SincronizaWeb { get; set; }
        public Guid IdIfood { get; set; }

        /// <summary>
        /// Char-valued scale indicator codes. Indicador_Escala itself is a plain string that starts
        /// empty rather than as one of these letters.
        /// </summary>
        public enum INDICADOR_ESCALA
        {
            RELEVANTE = 'S',
            NAO_RELEVANTE = 'N',
            SEM_INFORMACAO = 'X',
            NONE = ' '
        }

        public enum TIPO_COMISSAO
        {
            [Description("")] NAO_DEFINIDO = 0,
            [Description("Fixa")] FIXA = 1,
            [Description("Variável")] VARIAVEL = 2,
            // Commission of the seller's general rate, and of the product's own rate.
            [Description("")] Geral = NAO_DEFINIDO,
            [Description("Fixa")] PorProduto = FIXA
        }

        /// <summary>
        /// Origem_Mercadoria stores these as int, and the constructor leaves it at 0 (NACIONAL).
        /// Each Description carries the readable label for its code.
        /// </summary>
        public enum ORIGEM_MERCADORIA
        {
            [Description("Nacional")] NACIONAL = 0,
            [Description("Estrangeira - Importação direta")] ESTRANGEIRA_IMPORTACAO_DIRETA = 1,
            [Description("Estrangeira - Adquirida no mercado interno")] ESTRANGEIRA_MERCADO_INTERNO = 2,
            [Description("Nacional - Com conteúdo de importação > 40% e <= 70%")] NACIONAL_IMPORTACAO_40A70 = 3,
            [Description("Nacional - Com produção por processo produtivo básico")] NACIONAL_PROCESSO_BASICO = 4,
            [Description("Nacional - Com conteúdo de importação <= 40%")] NACIONAL_IMPORTACAO_ATE40 = 5,
            [Description("Estrangeira - Importação direta e consta na lista da CAMEX e gás natural")] ESTRANGEIRA_IMPORTACAO_DIRETA_CAMEX_GASNATURAL = 6,
            [Description("Estrangeira - Adquirida no mercado interno e consta na lista CAMEX e gás natural")] ESTRANGEIRA_MERCADO_INTERNO_CAMEX_GASNATURAL = 7,
            [Description("Nacional - Com conteúdo de importação > 70%")] NACIONAL_IMPORTACAO_ACIMA70 = 8
        }

        /// <summary>
        /// VendaPorDimensao stores these as int. isVendaPorDimensao treats every value other than
        /// SIMPLES (0) as dimension-based, and L_A_P is another name for LxAxP.
        /// </summary>
        public enum VENDA_POR_DIMENSAO
        {
            [Description("Não")] SIMPLES = 0,
            [Description("Largura x altura")] LxA = 1,
            [Description("Largura x altura x profundidade")] LxAxP = 2,
            [Description("Largura x altura x profundidade")] L_A_P = LxAxP
        }

        /// <summary>
        /// Members without an explicit value are numbered in declaration order from NONE = 0, so
        /// CLASSE is 1 and FILIAIS_PARA_ATUALIZAR is 34. Inserting a member among them renumbers
        /// every later one, while the aliases at the end assign by name and follow automatically.
        /// Each alias repeats its target's Description, so any spelling yields the same label.
        /// </summary>
        public enum CAMPOS_FOR_ALTERACAO_LOTE
        {
            [Description("")] NONE,
            [Description("Classe")] CLASSE,
            [Description("Subclasse")] SUBCLASSE,
            [Description("Grupo")] GRUPO,
            [Description("Familia")] FAMILIA,
            [Description("Marca")] MARCA,
            [Description("Área de Impressão")] AREA_IMPRESSAO,
            [Description("Classificação Mercadológica")] CLASSIFICACAO,
            [Description("Classe de Imposto")] CLASSE_IMPOSTO,
            [Description("Unidade de Venda")] UNIDADE_VENDA,
            [Description("CEST")] CEST,
            [Description("NCM / CEST")] NCM,
            [Description("Nome")] NOME,
            [Description("Preço")] PRECO,
            [Description("Fracionado")] FRACIONADO,
            [Description("Balança")] BALANCA,
            [Description("Ativo")] Ativo,
            [Description("Bloqueado")] Bloqueado,
            [Description("Desconto")] Desconto,
            [Description("Controle de Lote")] ControleLote,
            [Description("Imprimir Etiqueta")] ImprimirEtiqueta,
            [Description("E-commerce")] ECommerce,
            [Description("Destaque no E-commerce")] ECommerceDestaque,
            [Description("WhatsApp E-commerce")] WhatsAppEcommerce,
            [Description("Visível apenas no Omnibus")] VisivelApenasOmnibus,
            [Description("Kit Benefício")] KitBeneficio,
            [Description("Perguntar no PDV")] PerguntarNoPDV,
            [Description("Vasilhame")] Vasilhame,
            [Description("Produto Vasilhame")] ProdutoVasilhame,
            [Description("Quantidade de Vasilhame")] QuantidadeVasilhame,
            [Description("Composição")] Composicao,
            [Description("Controlar Estoque")] ControlarEstoque,
            [Description("Rateio de Despesa")] RateioDespesa,
            [Description("Grade")] GRADE,
            [Description("Filiais para atualizar")] FILIAIS_PARA_ATUALIZAR,
            [Description("Área de Impressão")] AREADEIMPRESSAO = AREA_IMPRESSAO,
            [Description("Área de Impressão")] AreaImpressao = AREA_IMPRESSAO,
            [Description("Classe de Imposto")] CLASSEIMPOSTO = CLASSE_IMPOSTO,
            [Description("Classe de Imposto")] ClasseImposto = CLASSE_IMPOSTO,
            [Description("Classificação Mercadológica")] CLASSIFICACAOMERCADOLOGICA = CLASSIFICACAO,
            [Description("Classificação Mercadológica")] ClassificacaoMercadologica = CLASSIFICACAO,
            [Description("Classe")] Classe = CLASSE,
            [Description("Subclasse")] Subclasse = SUBCLASSE,
            [Description("Familia")] Familia = FAMILIA,
            [Description("Grupo")] Grupo = GRUPO,
            [Description("Marca")] Marca = MARCA,
            [Description("Nome")] Nome = NOME,
            [Description("Preço")] Preco = PRECO,
            [Description("Unidade de Venda")] UNIDADE = UNIDADE_VENDA,
            [Description("Unidade de Venda")] UNIDADEVENDA = UNIDADE_VENDA,
            [Description("Unidade de Venda")] UnidadeVenda = UNIDADE_VENDA,
            [Description("Balança")] EXPORTAR_BALANCA = BALANCA,
            [Description("Fracionado")] FRACIONADO_E_QTD_DECIMAIS = FRACIONADO,
            [Description("Fracionado")] VendaFracionada = FRACIONADO,
            [Description("")] INVALIDO = NONE,
            [Description("")] Selecione = NONE,
            [Description("")] NENHUM = NONE, [Description("Classificação Mercadológica")] CLASSIFICACAO_MERCADOLOGICA = CLASSIFICACAO
        }

        /// <summary>
        /// SincronizarIfood holds these as int, starting at FAZER_NADA (0).
        /// </summary>
        public enum SINCRONIZAR_IFOOD
        {
            FAZER_NADA = 0,
            INCLUIR = 1,
            APAGAR = 2,
            // States of the iFood sync: nothing in the code or the update scripts fixes their
            // numbers, so each takes the next unused one.
            ATUALIZADO = 3,
            SINCRONIZANDO = 4,
            ATIVAR_PRODUTO = 5,
            // Other spellings: NAO is off, SIM / SINCRONIZAR / EnviarAlteracoes mark the product
            // to be sent. The sync list also takes AprovadoIfood, the products flagged as updated,
            // which updateSyncIfood then moves to SINCRONIZANDO.
            NAO = FAZER_NADA,
            SIM = INCLUIR,
            SINCRONIZAR = INCLUIR,
            EnviarAlteracoes = INCLUIR,
            AprovadoIfood = ATUALIZADO
        }

        /// <summary>
        /// Produto_Especifico holds these as int; the constructor leaves it at NAO_APLICA.
        /// </summary>
        public enum PRODUTO_ESPECIFICO
        {
            NAO_APLICA = 0,
            COMBUSTIVEL = 1,
            Combustivel = COMBUSTIVEL,
        }

        /// <summary>
        /// The values 0 and 1 are enumeration indices, not digit counts; getVersaoCodigoEan returns
        /// the actual code length instead.
        /// </summary>
        public enum TIPO_CODIGO_EAN
        {
            [Description("EAN 8")] EAN8 = 0,
            [Description("EAN 13")] EAN13 = 1,
            [Description("EAN 13")] EAN_13 = EAN13,
            [Description("EAN 8")] EAN_8 = EAN8
        }

        /// <summary>
        /// The Descriptions spell property names of this class, the same strings
        /// getCodigo_PadraoFilial and getCodigo_PadraoFilialOrdenado compare PriorizarCodigo
        /// against. A PriorizarCodigo of "All" or "Codigo" takes their default branch and yields
        /// the product Codigo.
        /// </summary>
        public enum TIPO_CODIGO_PRODUTO
        {
            [Description("Codigo")] CODIGO = 0,
            [Description("Codigo_Fabricante1")] CODIGO_FABRICANTE1 = 1,
            [Description("Codigo_Fabricante2")] CODIGO_FABRICANTE2 = 2,
            [Description("Codigo_EAN")] EAN = 3,
            [Description("All")] TODOS = 4,
            [Description("Codigo")] Codigo = CODIGO,
            [Description("Codigo_Fabricante1")] Fabricante1 = CODIGO_FABRICANTE1,
            [Description("Codigo_Fabricante2")] Fabricante2 = CODIGO_FABRICANTE2,
            [Description("All")] Outro = TODOS
        }

        /// <summary>
        /// Date filters for price readjustment. Each alias shares its target's value and
        /// Description, so NAO_FILTRA, ATUAL and NAO_FILTRAR are interchangeable.
        /// </summary>
        public enum TIPO_DATA_REAJUSTE
        {
            [Description("Não filtrar")] NAO_FILTRAR = 0,
            [Description("Comprados a partir de...")] COMPRADOS_A_PARTIR = 1,
            [Description("Cadastrados a partir de...")] CADASTRADOS_A_PARTIR = 2,
            [Description("Sem alteração de preço desde...")] SEM_ALTERACAO_PRECO_DESDE = 3,
            [Description("Com alteração de preço desde...")] ComAlteracaoPrecoDesde = 4,
            [Description("Não filtrar")] ATUAL = NAO_FILTRAR,
            [Description("Cadastrados a partir de...")] DATACADASTRO = CADASTRADOS_A_PARTIR,
            [Description("Comprados a partir de...")] ENTRADA = COMPRADOS_A_PARTIR,
            [Description("Sem alteração de preço desde...")] DATAALTERACAO = SEM_ALTERACAO_PRECO_DESDE,
            [Description("Com alteração de preço desde...")] ELTALTERACAO = ComAlteracaoPrecoDesde,
            [Description("Não filtrar")] NAO_FILTRA = NAO_FILTRAR
        }


        /// <summary>
        /// Gives every reference property a value, so the wrappers that lack null checks can be
        /// read and written right away. Order matters in places: each object is created before the
        /// Guid or code wrapper over it is assigned. The sort keys are computed from the empty
        /// codes, giving 30 '+' characters each.
        /// </summary>
        public Produto()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.Codigo = string.Empty;
            this.Codigo_Ordenacao = Codigo.TrimStart('0').PadLeft(30, '+');
            this.Nome = string.Empty;
            // Tipo starts as "T", the Description of TIPO.NONE.
            this.Tipo = Util.Extensions.EnumExtension.toStringDescription(TIPO.NONE);
            this.objClasse = new Classe();
            this.objSubclasse = new Subclasse();
            this.objGrupo = new Grupo();
            this.objFamilia = new Familia();
            this.ClasseImposto = new ClasseImposto();
            this.Classificacao_Mercadologica = new Classificacao_Mercadologica();
            this.NCM = string.Empty;
            this.Controlar_Estoque = true;
            this.Fracionado = false;
            this.Inativo = false;
            this.Complemento = false;
            this.Obs = string.Empty;
            this.Codigo_Fabricante1 = string.Empty;
            this.Codigo_Fabricante2 = string.Empty;
            this.Custo1 = 0;
            this.Preco1 = 0.00M;
            this.Preco2 = 0.00M;
            this.Preco3 = 0.00M;
            this.Preco4 = 0.00M;
            this.Preco5 = 0.00M;
            this.Preco6 = 0.00M;
            this.Preco1_Promocao = 0.00M;
            this.Qtde1_Promocao = 0;
            this.Preco2_Promocao = 0.00M;
            this.Qtde2_Promocao = 0;
            this.Preco3_Promocao = 0.00M;
            this.Qtde3_Promocao = 0;
            this.Preco4_Promocao = 0.00M;
            this.Qtde4_Promocao = 0;
            this.Preco5_Promocao = 0.00M;
            this.Qtde5_Promocao = 0;
            this.Preco6_Promocao = 0.00M;
            this.Qtde6_Promocao = 0;
            this.Data_Cadastro = System.DateTime.Now;
            this.Ultima_Alteracao = System.DateTime.Now;
            this.Comissao_Sobrepoe = false;
            this.Comissao_Perc = 0.00M;
            this.Comissao_Valor = 0.00M;
            this.Precos = new List<ProdutoPreco>();
            this.Comissoes = new List<Entity.Produto_Comissao>();
            this.Exportar_Balanca = false;
            this.Departamento = 0;
            this.Margem = 0.00M;
            this.Localizacao = string.Empty;
            this.CESTobj = new CEST();
            this.Insumo = false;
            this.Fabricado = false;
            this.Venda_Por_Preco = false;
            // These assignments go through the code wrappers and land in the objects created
            // above, setting their Codigo to 0.
            this.Classe = 0;
            this.Subclasse = 0;
            this.Familia = 0;
            this.Grupo = 0;
            Classificacao_Mercadologica__Ide = Guid.Empty;
            // The CEST setter writes into CESTobj without creating it, so CESTobj must be assigned
            // first, as it is above; new Guid() equals Guid.Empty.
            this.CEST = new Guid();
            this.objMarca = new Marca();
            this.Codigo_EAN = "";
            this.Codigo_Fabricante1_Ordenacao = Codigo_Fabricante1.TrimStart('0').PadLeft(30, '+');
            this.Codigo_Fabricante2_Ordenacao = Codigo_Fabricante2.TrimStart('0').PadLeft(30, '+');
            this.Codigo_EAN_Ordenacao = Codigo_EAN.TrimStart('0').PadLeft(30, '+');
            this.CProdANP = "";
            this.UFCons = "";
            this.Produto_Especifico = 0;
            // With a non-null SelectedGrade, grade-type products take the grade branch of
            // getCodigo_PadraoFilialOrdenado, which only checks for null. getCodigo and
            // getCodigo_PadraoFilial also require a non-empty grade Ide.
            SelectedGrade = new ProdutoGrade();
            SelectedTabela_Preco = new TabelaPreco();
            ProdutoComposicao = new HashSet<ProdutoComposicao>();
            Unidade = new Unidades();
            Unidade_Venda__Ide = Guid.Empty;
            Tipo_Comissao = 0;
            Comissoes = new List<Produto_Comissao>();
            Utiliza_Mais_De_2_Casas_Decimais = false;
            Qtde_Decimal = 0;
            Preco_Decimal = 2;
            Fornecedores = new List<Produto_Fornecedores>();
            this.Area_Impressao = new Area_Impressao();
            Area_Impressao__Ide = Guid.Empty;
            Relacionado_Ide = Guid.Empty;
            Relacionados = new List<Produto>();
            Produto_Couvert = false;
            Adicionais = new List<Adicional>();
            Tipo_Promocao = 0;
            Promocao = new List<ProdutoPromocao>();
            Adicional_Max = 0;
            Fator = 0.00M;
            Fator_Unidade = new Unidades();
            Fator_Unidade__Ide = Guid.Empty;
            Indicador_Escala = "";
            CNPJ_Fabricante = "";
            Beneficio_UF = "";
            Validade_Dias = 0;
            Bloqueado = false;
            Desc_ANP = string.Empty;
            PercentualGlp = 0;
            PercentualGasNaturalNacional = 0;
            PercentualGasNaturalImportado = 0;
            vPart = 0;
            Peso_Liquido = 0;
            Peso_Bruto = 0;
            Origem_Mercadoria = 0;
            Desconto_Maximo_Perc = 0;
            CEST_XML = string.Empty;
            Unidade_XML = string.Empty;
            CodigoPedidoXml = string.Empty;
            nItemPed = string.Empty;
            QtdeColetada = 0.00M;
            // Status starts as the integer of Registro.Status.Ativo, so the record counts as
            // active from creation.
            Status = Registro.Status.Ativo.toInt();
            UtilizaKit = false;
            PermiteAlterarKit = false;
            MedAbc = string.Empty;
            MedNegPos = string.Empty;
            MedCodigoAnvisa = string.Empty;
            MedPrincipioAtivo = string.Empty;
            MedPrecoMaximoConsumidor = 0.00M;
            ImprimeDataEmbalagem = false;
            NomeApelido = "";
            NomeNF = "";
            Desagregado = false;
            BloqueadoParaVenda = false;
            EditarFator = false;
            IdMercos = 0;
            NatRecPisCofins = string.Empty;
            Custo = new ProdutoPreco();
            Produto_Preco1 = new ProdutoPreco();
            Produto_Preco2 = new ProdutoPreco();
            Produto_Preco3 = new ProdutoPreco();
            Produto_Preco4 = new ProdutoPreco();
            Produto_Preco5 = new ProdutoPreco();
            Produto_Preco6 = new ProdutoPreco();
            SincronizarIfood = 0;
            SincronizaWeb = false;
            SelectedGrades = new List<ProdutoGrade>();
            IdIfood = Guid.Empty;
            ConfirmarPeso = false;
            // Chained assignment: all four service and ISS strings start empty.
            NomeServico = CodigoServico = IssCnae = IssCodTributacao = string.Empty;
            CodigoAdicional = new List<ProdutoCodigoAdicional>();
            ProdutoValidade = new List<ProdutoValidade>();
            ConfirmarPeso = false;
            PermiteAlterarImposto = false;
            InformacaoNutricional = new InformacaoNutricional();
            // default(decimal) is 0, so all three dimensions start at zero.
            Comprimento = Largura = Altura = default(decimal);
            PreCadastro = false;
            AnexoSimplesNacional = 0;
            UnidadeTributavel = new Unidades();
            UnidadeTributavelFator = 0;
            ImpressaoIndividual = false;
            VendaPorDimensao = (int)VENDA_POR_DIMENSAO.SIMPLES;
            NomeAlterarTag = NomeAlterar = string.Empty;
            ExibirObsVenda = false;
            AlteradoPor = new Funcionario();
            Foto__RelacionadoIde = Guid.Empty;
            Fotos = new List<Foto>();
            SincronizarNuvemShop = false;
            // Both NuvemShop identifiers start at 0 through the chained assignment.
            IdNuvemShop = IdVariantNuvemShop = 0;
            ProdutoImendes = new ProdutoImendes();
            Variavel = false;
            TipoVariacao1 = new TipoVariacao();
            TipoVariacao2 = new TipoVariacao();
            TipoVariacao3 = new TipoVariacao();
        }

        /// <summary>
        /// Returns the first photo flagged Principal, scanning every photo including removed ones.
        /// When none is flagged it returns a new empty Foto, so callers never get null. Each read
        /// reruns the query.
        /// </summary>
        public Foto FotoPrincipal
        {
            get
            {
                return Fotos.Where(i => i.Principal).FirstOrDefault() ?? new Foto();
            }
        }

        public List<ProdutoCodigoAdicional> CodigoAdicional { get; set; }
        /// <summary>
        /// Each *OnlyAtivo member builds a fresh list of the items whose Status is not apagado.
        /// Editing the returned list leaves the source untouched, though the items are the same
        /// objects.
        /// </summary>
        public  List<ProdutoCodigoAdicional> CodigoAdicionalOnlyAtivo => CodigoAdicional.Where(i => i.Status.isNotApagado()).ToList();
        public List<Foto> FotosOnlyAtivo() => Fotos.Where(i => i.Status.isNotApagado()).ToList();
        public List<ProdutoGrade> SelectedGrades { get; set; }
        public List<ProdutoValidade> ProdutoValidade { get; set; }
        public List<ProdutoValidade> ProdutoValidadeOnlyAtivo => this.ProdutoValidade.Where(i => i.Status.isNotApagado()).ToList();
        public InformacaoNutricional InformacaoNutricional { get; set; }
        /// <summary>
        /// Neither accessor creates InformacaoNutricional, so both rely on the instance the
        /// constructor assigns.
        /// </summary>
        public Guid InformacaoNutricional__Ide
        {
            get => this.InformacaoNutricional.Ide;
            set => this.InformacaoNutricional.Ide = value;
        }
        public decimal Estoque_Atual_Composicao { get; set; }
        public bool EstoqueAtualOrdemProducao { get; set; }
        /// <summary>
        /// For fabricated products whose stock is not taken from production orders, this truncates
        /// Estoque_Atual_Composicao down to Qtde_Decimal places before formatting: 3.4567 with
        /// Qtde_Decimal 2 becomes floor(345.67) / 100 = 3.45. Math.Floor rounds toward negative
        /// infinity, so -1.234 becomes -1.24. All other products fall back to getStrEstoque.
        /// </summary>
        public string getStrEstoqueComposicao
        {
            get
            {
                if (Fabricado && !EstoqueAtualOrdemProducao)
                    return (Math.Floor(Estoque_Atual_Composicao * Convert.ToDecimal(Math.Pow(10, Qtde_Decimal))) / Convert.ToDecimal(Math.Pow(10, Qtde_Decimal))).ToString(getMaskQtde); 
                else 
                    return getStrEstoque; 
            }
        }

        public string CEST_XML { get; set; }
        public string Unidade_XML { get; set; }
        public decimal QtdeColetada { get; set; }
        public List<ProdutoPreco> Precos { get; set; }
        /// <summary>
        /// Keeps prices whose Status differs from Registro_Removido; getPrecoTabela filters with
        /// isNotApagado on each price instead.
        /// </summary>
        public List<ProdutoPreco> PrecosOnlyAtivo => Precos.Where(i => !i.Status.Equals(Registro.Status.Registro_Removido.toInt())).ToList();
        public List<Produto_Comissao> Comissoes { get; set; }
        public ProdutoComposicao ProdutosComposicao { get; set; }
        public ProdutoGrade SelectedGrade { get; set; }
        public TabelaPreco SelectedTabela_Preco { get; set; }
        public decimal SelectedPreco { get; set; }
        public List<ProdutoPromocao> Promocao { get; set; }
        public List<Produto> Relacionados { get; set; }
        public List<Adicional> Adicionais { get; set; }
        public string NomeAlterar { get; set; }
        public string NomeAlterarTag { get; set; }
        public string CodigoEnvioImendes { get; set; }
        public List<Produto_Fornecedores> Fornecedores { get; set; }
        public virtual HashSet<ProdutoComposicao> ProdutoComposicao { get; set; }


        /// <summary> 
        /// Método para montagem é utilizado para definir se um produto é do tipo Grade ou não
        /// </summary> 
        public bool isGrade() =>  Tipo.Equals(Util.Extensions.EnumExtension.toStringDescription(TIPO.GRADE));
        /// <summary>
        /// isGrade compares Tipo with the "G" Description. Every alias of GRADE carries that same
        /// Description, so the test does not depend on which spelling was used. The isNot* helpers
        /// simply negate their positive check.
        /// </summary>
        public bool isNotGrade() => !isGrade();
        /// <summary>
        /// Services are the "R" type code, shared by SERVICO, Servico and SERVIÇO.
        /// </summary>
        public bool isServico() => Tipo.Equals(Util.Extensions.EnumExtension.toStringDescription(TIPO.SERVICO));
        public bool isNotServico() => !isServico();    
        /// <summary>
        /// True for any VendaPorDimensao other than SIMPLES (0), including values outside the enum.
        /// </summary>
        public bool isVendaPorDimensao() => !this.VendaPorDimensao.Equals(Util.Extensions.EnumExtension.toInt(VENDA_POR_DIMENSAO.SIMPLES));
        /// <summary>
        /// Variants carry the "V" type code.
        /// </summary>
        public bool isVariante() => this.Tipo.Equals(Util.Extensions.EnumExtension.toStringDescription(TIPO.Variante));
        public bool isNotVariante() => !this.isVariante();

        public int Sequencia__Etiqueta { get; set; }
        public decimal Estoque_Atual { get; set; }
        /// <summary>
        /// Método de acesso a quantidade disponivel formatada
        /// </summary>
        public string getStrEstoque
        {
            // Formats Estoque_Atual with getMaskQtde. The empty private setter discards
            // assignments, so the text always comes from Estoque_Atual.
            get => this.Estoque_Atual.ToString(this.getMaskQtde);
            private set { }
        }
        public decimal EstoqueTotal { get; set; }
        /// <summary>
        /// Total stock formatted with the same quantity mask as getStrEstoque.
        /// </summary>
        public string getStrEstoqueTotal { get => EstoqueTotal.ToString(getMaskQtde); }
        public decimal Preco1 { get; set; }

        /// <summary>
        /// Método de acesso a preco 1 em formato de moeda
        /// </summary>
        public string getPreco1
        {
            // Zero or negative prices give an empty string. Otherwise the result is "R$ " plus the
            // number with Preco_Decimal places in the current culture's separators, e.g. 12.5 with
            // Preco_Decimal 2 becomes "R$ " followed by 12.50. The other price and promotion price
            // getters follow the same rule.
            get { return Preco1 > 0 ? "R$ " + Preco1.ToString(getMaskValor) : string.Empty; }
        }


        public decimal Preco2 { get; set; }

        /// <summary>
        /// Método de acesso a preco 2 em formato de moeda
        /// </summary>
        public string getPreco2
        {
            get { return Preco2 > 0 ? "R$ " + Preco2.ToString(getMaskValor) : string.Empty; }
        }

        public decimal Preco3 { get; set; }

        /// <summary>
        /// Método de acesso a preco 3 em formato de moeda
        /// </summary>
        public string getPreco3
        {
            get { return Preco3 > 0 ? "R$ " + Preco3.ToString(getMaskValor) : string.Empty; }
        }


        public decimal Preco4 { get; set; }

        /// <summary>
        /// Método de acesso a preco 4 em formato de moeda
        /// </summary>
        public string getPreco4
        {
            get { return Preco4 > 0 ? "R$ " + Preco4.ToString(getMaskValor) : string.Empty; }
        }

        public decimal Preco5 { get; set; }

        /// <summary>
        /// Método de acesso a preco 5 em formato de moeda
        /// </summary>
        public string getPreco5
        {
            get { return Preco5 > 0 ? "R$ " + Preco5.ToString(getMaskValor) : string.Empty; }
        }


        public decimal Preco6 { get; set; }

        /// <summary>
        /// Método de acesso a preco 6 em formato de moeda
        /// </summary>
        public string getPreco6
        {
            get { return Preco6 > 0 ? "R$ " + Preco6.ToString(getMaskValor) : string.Empty; }
        }


        public decimal Preco1_Promocao { get; set; }
        /// <summary>
        /// Método de acesso a preco 1 promocao em formato de moeda
        /// </summary>
        public string getPreco1_Promocao
        {
            get { return Preco1_Promocao > 0 ? "R$ " + Preco1_Promocao.ToString(getMaskValor) : string.Empty; }
        }

        public decimal Qtde1_Promocao { get; set; }
        /// <summary>
        /// Método de acesso a qtde 1 formatada
        /// </summary>
        public string getQtde1_Promocao
        {
            // Promotion quantities use the quantity mask, so a non-fractional product shows 3.6 as
            // "4" because "f0" rounds. Zero or negative quantities show as empty; the other
            // quantity getters match.
            get { return Qtde1_Promocao > 0 ? Qtde1_Promocao.ToString(getMaskQtde) : string.Empty; }
        }

        public decimal Preco2_Promocao { get; set; }

        /// <summary>
        /// Método de acesso a preco 2 promocao em formato de moeda
        /// </summary>
        public string getPreco2_Promocao
        {
            get { return Preco2_Promocao > 0 ? "R$ " + Preco2_Promocao.ToString(getMaskValor) : string.Empty; }
        }
        public decimal Qtde2_Promocao { get; set; }
        /// <summary>
        /// Método de acesso a qtde 2 formatada
        /// </summary>
        public string getQtde2_Promocao
        {
            get { return Qtde2_Promocao > 0 ? Qtde2_Promocao.ToString(getMaskQtde) : string.Empty; }
        }
        public decimal Preco3_Promocao { get; set; }

        /// <summary>
        /// Método de acesso a preco 3 promocao em formato de moeda
        /// </summary>
        public string getPreco3_Promocao
        {
            get { return Preco3_Promocao > 0 ? "R$ " + Preco3_Promocao.ToString(getMaskValor) : string.Empty; }
        }

        public decimal Qtde3_Promocao { get; set; }
        /// <summary>
        /// Método de acesso a qtde 3 formatada
        /// </summary>
        public string getQtde3_Promocao
        {
            get { return Qtde3_Promocao > 0 ? Qtde3_Promocao.ToString(getMaskQtde) : string.Empty; }
        }
        public decimal Preco4_Promocao { get; set; }

        /// <summary>
        /// Método de acesso a preco 4 promocao em formato de moeda
        /// </summary>
        public string getPreco4_Promocao
        {
            get { return Preco4_Promocao > 0 ? "R$ " + Preco4_Promocao.ToString(getMaskValor) : string.Empty; }
        }

        public decimal Qtde4_Promocao { get; set; }
        /// <summary>
        /// Método de acesso a qtde 4 formatada
        /// </summary>
        public string getQtde4_Promocao
        {
            get { return Qtde4_Promocao > 0 ? Qtde4_Promocao.ToString(getMaskQtde) : string.Empty; }
        }
        public decimal Preco5_Promocao { get; set; }

        /// <summary>
        /// Método de acesso a preco 5 promocao em formato de moeda
        /// </summary>
        public string getPreco5_Promocao
        {
            get { return Preco5_Promocao > 0 ? "R$ " + Preco5_Promocao.ToString(getMaskValor) : string.Empty; }
        }
        public decimal Qtde5_Promocao { get; set; }
        /// <summary>
        /// Método de acesso a qtde 5 formatada
        /// </summary>
        public string getQtde5_Promocao
        {
            get { return Qtde5_Promocao > 0 ? Qtde5_Promocao.ToString(getMaskQtde) : string.Empty; }
        }

        public decimal Preco6_Promocao { get; set; }

        /// <summary>
        /// Método de acesso a preco 6 promocao em formato de moeda
        /// </summary>
        public string getPreco6_Promocao
        {
            get { return Preco6_Promocao > 0 ? "R$ " + Preco6_Promocao.ToString(getMaskValor) : string.Empty; }
        }
        public decimal Qtde6_Promocao { get; set; }

        /// <summary>
        /// Método de acesso a qtde 6 formatada
        /// </summary>
        public string getQtde6_Promocao
        {
            get { return Qtde6_Promocao > 0 ? Qtde6_Promocao.ToString(getMaskQtde) : string.Empty; }
        }
        /// <summary>
        /// Empty text for a zero or negative sequence number, otherwise the number as plain text.
        /// </summary>
        public string getSequencia
        {
            get { return Sequencia__Etiqueta > 0 ? Sequencia__Etiqueta.ToString() : ""; }
        }
        /// <summary>
        /// The constructor creates Custo and Produto_Preco1 to Produto_Preco6 but not CustoMedio,
        /// which stays null until assigned. PrecosParaRemarcar scans only the six sale prices and
        /// keeps those with a price table Guid and a changed price.
        /// </summary>
        public ProdutoPreco Custo { get; set; }
        public ProdutoPreco CustoMedio { get; set; }
        public ProdutoPreco Produto_Preco1 { get; set; }
        public ProdutoPreco Produto_Preco2 { get; set; }
        public ProdutoPreco Produto_Preco3 { get; set; }
        public ProdutoPreco Produto_Preco4 { get; set; }
        public ProdutoPreco Produto_Preco5 { get; set; }
        public ProdutoPreco Produto_Preco6 { get; set; }
       
        /// <summary> 
        /// Método para obter os preços alterados que possuem tabela de preço definida, utilizados para remarcar os preços
        /// </summary> 
        /// <returns>Lista dos preços alterados</returns>
        public List<ProdutoPreco> PrecosParaRemarcar() => new List<ProdutoPreco>() { Produto_Preco1, Produto_Preco2, Produto_Preco3, Produto_Preco4, Produto_Preco5, Produto_Preco6 }.Where(i => i.TabelaPreco.Ide.isNotEmpty() && i.isPrecoAlterado()).ToList();
        
        /// <summary> 
        /// Método de acesso a propriedade código
        /// </summary> 
        /// <remarks> 
        /// Quando o produto é do tipo grade e a grade é diferente de null retorna o código da referente a grade setada caso contrário retorna o código do produto
        /// </remarks>
        public string getCodigo
        {
            // Uses the grade's own code only when a grade product has a selected grade with size,
            // colour and a non-empty Ide; any missing piece falls back to the product Codigo.
            get
            {
                if (isGrade() && SelectedGrade != null && SelectedGrade.Tamanho != null && SelectedGrade.Cor != null && SelectedGrade.Ide.isNotEmpty())
                    return SelectedGrade.Codigo;
                else
                    return Codigo;
            }
            private set {}
        }

        /// <summary>
        /// Método de acesso a propriedade custo1
        /// </summary>
        public string getStrCusto1
        {
            get => Custo1.ToString(getMaskValor);
        }

        /// <summary> 
        /// Método de acesso a propriedade código padrao filial
        /// </summary> 
        /// <remarks> 
        /// Verifica a filial de prioridade de código e retorna o código referente ao campo em questão
        /// </remarks>
        public string getCodigo_PadraoFilial
        {
            get
            {
                // Grade products with a selected grade Ide delegate to getCodigo, which may still
                // return Codigo if the size or colour is missing.
                if (isGrade() && this.SelectedGrade != null && this.SelectedGrade.Ide.isNotEmpty())
                    return this.getCodigo;

                // Reads the logged-in branch's PriorizarCodigo through the static Login.get, so
                // the result depends on the session as well as on this product. Each preferred
                // code falls back to Codigo when it is empty, and any other setting takes the
                // default.
                switch (Login.get.Filial.PriorizarCodigo)
                {
                    case "Codigo_Fabricante1":
                        return string.IsNullOrEmpty(Codigo_Fabricante1) ? Codigo : Codigo_Fabricante1;
                    case "Codigo_Fabricante2":
                        return string.IsNullOrEmpty(Codigo_Fabricante2) ? Codigo : Codigo_Fabricante2;
                    case "Codigo_EAN":
                        return string.IsNullOrEmpty(Codigo_EAN) ? Codigo : Codigo_EAN;
                    default:
                        return Codigo;
                }                
            }
            private set {}
        }

        /// <summary> 
        /// Método de acesso a propriedade código padrao filial formatado para consultar no banco e ordenar em ordem alfabetica ou numerica
        /// </summary> 
        /// <remarks> 
        /// Verifica a filial de prioridade de código e retorna o código referente ao campo em questão
        /// </remarks>
        public string getCodigo_PadraoFilialOrdenado
        {
            get
            {
                // Checks only that SelectedGrade is not null, unlike getCodigo_PadraoFilial.
                // Products built by the constructor always have one, so grade products here return
                // getCodigo, which is an unpadded code.
                if (isGrade() && this.SelectedGrade != null)
                    return this.getCodigo;

                switch (Login.get.Filial.PriorizarCodigo)
                {
                    case "Codigo_Fabricante1":
                        // A key ending in '+' comes from an empty or all-zero source code (or one
                        // ending in '+'). For example, with PriorizarCodigo "Codigo_EAN" and an
                        // empty EAN, the 30-'+' key falls back to Codigo_Ordenacao.
                        return this.Codigo_Fabricante1_Ordenacao.EndsWith("+") ? Codigo_Ordenacao : Codigo_Fabricante1_Ordenacao;
                    case "Codigo_Fabricante2":
                        return this.Codigo_Fabricante2_Ordenacao.EndsWith("+") ? Codigo_Ordenacao : Codigo_Fabricante2_Ordenacao;
                    case "Codigo_EAN":
                        return this.Codigo_EAN_Ordenacao.EndsWith("+") ? Codigo_Ordenacao : Codigo_EAN_Ordenacao;
                    default:
                        return Codigo_Ordenacao;
                }
            }
            private set { }
        }

        /// <summary>
        /// With no selected grade, or one whose Codigo is empty, a non-empty EAN wins; otherwise
        /// the branch-preferred code is used. A grade product with an empty grade code and a filled
        /// EAN returns the EAN, and a product without an EAN returns getCodigo_PadraoFilial.
        /// </summary>
        public string getCodigoForSintegra => (SelectedGrade?.Codigo.isEmpty() ?? true) && Codigo_EAN.isNotEmpty() ? Codigo_EAN : getCodigo_PadraoFilial;
        
        /// <summary> 
        /// Método para obter a versão do codigo ean define se é um ean8 ou ean13
        /// </summary> 
        public int getVersaoCodigoEan => this.Codigo_EAN.isNotEmpty() ? this.Codigo_EAN.Length : 0;
      
        /// <summary> 
        /// Método de acesso a propriedade getApelido
        /// </summary> 
        /// <remarks> 
        /// Caso o propriedade apelido estiver vazia retorna a propriedade getNome caso contrário retorna o apelido
        /// </remarks>
        public string getApelido
        {
            // The nickname gets the same size and colour suffix as the name; an empty nickname
            // falls back to getNome.
            get => NomeApelido.isNotEmpty() ? getNomeWithGrade(NomeApelido) : getNome;
        }
    
        /// <summary> 
        /// Método de acesso a propriedade getNomeNota
        /// </summary> 
        /// <remarks> 
        /// Caso a propriedade Nome da NF estiver vazia retorna a propriedade getNome caso contrário retorna a propriedade Nome da NF
        /// </remarks>
        public string getNomeNota
        {
            // Same choice for the invoice name: NomeNF with the grade suffix when it is set,
            // otherwise getNome.
            get => NomeNF.isNotEmpty() ? getNomeWithGrade(NomeNF) : getNome;
        }
       
        /// <summary> 
        /// Método de acesso a propriedade getNome
        /// </summary> 
        public string getNome
        {
            // Nome with the grade suffix that getNomeWithGrade adds.
            get => getNomeWithGrade(Nome);
        }

        /// <summary> 
        /// Métodos de acesso para os tipo de variação do produto
        /// </summary> 
        public string getNomeTipoVariacao1 => TipoVariacao1.Nome;
        /// <summary>
        /// The variation names read TipoVariacao1 to TipoVariacao3 directly; the constructor
        /// creates all three, and their Guid wrappers likewise assume they exist.
        /// </summary>
        public string getNomeTipoVariacao2 => TipoVariacao2.Nome;
        public string getNomeTipoVariacao3 => TipoVariacao3.Nome;

        /// <summary> 
        /// Método para obter o nome com o concatenada com nome base atribuido a variável nomeBase.
        /// </summary> 
        /// <remarks> 
        /// Método é utilizado quando se está trabalhando com o produto do tipo grade da qual pode ser concatenada nas propriedades getNome e getApelido
        /// </remarks>
        /// <returns>string</returns>
        private string getNomeWithGrade(string nomeBase)
        {
            // Appends the size name and then the colour name, each after a space, when present:
            // "Camiseta" with size "M" and colour "Azul" becomes "Camiseta M Azul". A missing part
            // is skipped, and non-grade products get nomeBase unchanged.
            if (isGrade() && SelectedGrade != null)
            {
                if (SelectedGrade.Tamanho != null)
                    nomeBase += " " + SelectedGrade.Tamanho.Nome;
                if (SelectedGrade.Cor != null)
                    nomeBase += " " + SelectedGrade.Cor.Nome;
                return nomeBase;
            }
            else
                return nomeBase;
        }

        /// <summary> 
        /// Método para verificar se o medicamento possui código anvisa e preço máximo ao consumidor.
        /// </summary> 
        public bool isValidMed() => this.MedCodigoAnvisa.isNotEmpty() && this.MedPrecoMaximoConsumidor > 0;

        /// <summary> 
        /// Método de acesso a propriedade getStrCodigoENome
        /// </summary> 
        public string getCodigoENome
        {
            // Branch-preferred code plus the grade-aware name, e.g. "123 - Camiseta M Azul".
            get => this.getCodigo_PadraoFilial + " - " + this.getNome;
        }

        [DataMember]
        public string getNomeToGourmet
        {
            // Cuts Nome, without the grade suffix, to its first 26 characters; shorter names pass
            // through. The empty private setter drops values written during deserialization, so
            // the serialized value is only ever produced, never read back.
            get => this.Nome.Length > 26 ? this.Nome.Substring(0, 26) : this.Nome;
            private set { }
        }

        /// <summary> 
        /// Método para efetuar a consulta das promoções ativas
        /// </summary> 
        public List<ProdutoPromocao> Promocao_OnlyActive
        {
            // Keeps promotions whose Status is not Registro_Removido, as a new list; the empty
            // private setter ignores writes.
            get => this.Promocao.Where(i => !i.Status.Equals(Registro.Status.Registro_Removido.toInt())).ToList();
            private set { }
        }

        /// <summary> 
        /// Método para busca as informações do imposto isntanciada no produto através da operação e uf passados por parametro
        /// </summary> 
        public ClasseImpostoOperacao getClasse_Imposto_Operacao(int operacao, string uf)
        {
            // Starts from an empty ClasseImpostoOperacao, so when nothing matches the result is an
            // empty object rather than null.
            ClasseImpostoOperacao obj = new ClasseImpostoOperacao();

            // Scans operations in list order and stops at the first whose operation code matches
            // and whose UF list contains the given UF. UFs are compared case-insensitively through
            // ToUpper, so "sp" matches an entry "SP".
            foreach (var item in this.ClasseImposto.Operacoes)
            {
                if (item.Operacao.Codigo == operacao)
                {
                    if (item.Ufs.Exists(x => x.Uf.ToUpper().Equals(uf.ToUpper())))
                    {
                        obj = item;
                        break;
                    }
                }
            }

            return obj;
        }

        /// <summary> 
        /// Método para busca os adicinonais que estão ativos no produto.
        /// </summary> 
        public List<Adicional> AdicionaisAtivos => Adicionais.Where(i => !i.Status.Equals(Registro.Status.Registro_Removido.toInt())).ToList();

        /// <summary> 
        /// Método para remover adicionais, se ordem igual a zero remove todos do contrario remove por ordem passada no parametro
        /// </summary> 
        public void removeAdicionais(int ordem)
        {
            // The guard counts every add-on, removed ones included, so an ordem above that total
            // returns without changing anything.
            if (ordem > this.Adicionais.Count)
                return;

            // Zero marks every add-on removed; any other ordem marks the one add-on with that
            // Ordem, and First throws InvalidOperationException when none has it. Renumbering
            // follows: orders 1, 2, 3 with ordem 2 removed become 1, 0, 2.
            if (ordem.isZero())
            {
                foreach (var item in Adicionais)
                    item.Status = Registro.Status.Registro_Removido.toInt();
            }
            else
                Adicionais.First(i => i.Ordem.Equals(ordem)).Status = Registro.Status.Registro_Removido.toInt();

            recalculeOrdemAdicionais();

        }

        /// <summary> 
        /// Método de acesso a propriedade getLocalizacaoCurta
        /// </summary> 
        /// <remarks> 
        /// Retorna apenas as 13 primeiras casas da localização
        /// </remarks>
        public string getLocalizacaoCurta
        {
            get
            {
                // Null or empty gives an empty string; longer values keep their first 13
                // characters.
                if (!string.IsNullOrEmpty(Localizacao))
                {
                    if (Localizacao.Length > 13)
                        return Localizacao.Substring(0, 13);
                    else
                        return Localizacao;
                }
                else
                    return string.Empty;
            }
            private set { }
        }

        /// <summary> 
        /// Método de acesso a máscara a utilizar confome o tipo de preenchimento possivel no produto
        /// </summary> 
        public string getMaskQtde
        {
            // Fractional products use "n" plus Qtde_Decimal, e.g. "n3", which shows 1.5 with three
            // decimals and group separators. Others use "f0", which rounds to a whole number. The
            // empty setter ignores writes.
            get => this.Fracionado ? "n" + Qtde_Decimal.ToString() : "f0";
            set { }
        }

        /// <summary> 
        /// Método de acesso a máscara por limite de caracteres
        /// </summary> 
        public string getMaskQtdeLimitCasas
        {
            // Digit-placeholder pattern: Fracionado with Qtde_Decimal 3 gives nine '#', a dot and
            // three '#' ("#########.###"); otherwise it is nine '#' with no decimals.
            get => this.Fracionado ? new string('#', 9)+"."+new string('#', this.Qtde_Decimal) : new string('#', 9);
            set { }
        }

        /// <summary> 
        /// Método de acesso a máscara de preço conforme as casas decimais de preço do produto
        /// </summary> 
        public string getMaskValor
        {
            // "n" plus Preco_Decimal, e.g. "n2"; the setter ignores writes.
            get => "n" + Preco_Decimal.ToString();
            set { }
        }


        /// <summary> 
        /// Método de acesso a máscara do preço unitário na nota fiscal do devido produto.
        /// </summary>
        public string getMaskValorCompra
        {
            // Built from the static Movimento_Produto.CasasDecimaisValorUnit rather than from this
            // product's Preco_Decimal, so every product gets the same mask.
            get => "n" + Movimento_Produto.CasasDecimaisValorUnit.ToString();
            set { }
        }

        /// <summary> 
        /// Método de acesso para o código e nome do produto formatado utilizado para imprimir na NF-e
        /// </summary> 
        /// <remarks> 
        /// Retorna Codigo + " - " + getNome
        /// </remarks>
        public string Nome_XML
        {
            // Joins the raw Codigo, not the grade or branch-preferred code, with the grade-aware
            // name.
            get => this.Codigo + " - " + this.getNome;
            private set { }
        }

        /// <summary>
        /// Método de acesso para retornar o preço do tabela de preço selecionado
        /// </summary>
        public decimal getPrecoTabela(TabelaPreco tabela) => this.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(tabela.Ide) && i.isNotApagado())?.Preco ?? 0;

        /// <summary>
        /// Método de acesso para retornar o preço do tabela de preço selecionado
        /// </summary>
        public decimal getPrecoTabela(Guid tabelaIde) => this.Precos.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(tabelaIde) && i.isNotApagado())?.Preco ?? 0;


        /// <summary> 
        /// Método de acesso a propriedade observação referente as informações da NFe 
        /// </summary> 
        /// <remarks> 
        /// Substitui as quebras de linha da observação por espaços
        /// </remarks>
        public string getObs 
        { 
            // Only the exact Environment.NewLine sequence becomes a space, so on Windows a lone
            // "\n" survives. The setter writes Obs unchanged.
            get => this.Obs.Replace(Environment.NewLine," "); 
            set => Obs = value;
        }

        /// <summary>
        /// Método de acesso para retornar o preço do tabela de preço selecionado
        /// </summary>
        public decimal getPrecoTabela()
        {
            // With no selected table (an empty Ide) this returns 0 without scanning. Otherwise it
            // returns the first non-removed price for that table, or 0 when there is none.
            if (this.SelectedTabela_Preco.Ide.Equals(Guid.Empty))
                return 0;
            else
            {
                return getPrecoTabela(this.SelectedTabela_Preco);
            }
        }

        /// <summary>
        /// Método de acesso para conversão de byte pra bitmapImage, esse método se faz necessário para imprimir a imagem do produto na etiqueta de produto
        /// </summary>
        public BitmapImage getBitmap
        {
            get
            {
                // FotoPrincipal is never null, so the check that matters is for missing or empty
                // image bytes, which yields null.
                if (FotoPrincipal == null || FotoPrincipal.Imagem == null || FotoPrincipal.Imagem.Length == 0)
                    return null;

                BitmapImage bitmapImage = new BitmapImage();
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(FotoPrincipal.Imagem))
                {
                    ms.Position = 0;
                    bitmapImage.BeginInit();
                    bitmapImage.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                    // OnLoad makes EndInit read the whole stream, so the image stays usable after
                    // the using block disposes the MemoryStream.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = null;
                    bitmapImage.StreamSource = ms;
                    bitmapImage.EndInit();
                }
                // Freezing makes the bitmap read-only and usable from threads other than the one
                // that built it.
                bitmapImage.Freeze();

                return bitmapImage;
            }
        }
        
        /// <summary>
        /// Método para retornar o código ean pra a tag codigoEAN da NF-e
        /// </summary>
        public string getCodigo_EAN__NF
        {
            get
            {
                // For grade products the selected grade's EAN wins when present, which requires
                // SelectedGrade to be non-null. Otherwise an empty product EAN yields SEM_GETIN
                // and a filled one is returned as is.
                if (isGrade() && SelectedGrade.CodigoEan.isNotEmpty())
                    return this.SelectedGrade.CodigoEan;
                else if (Codigo_EAN.isEmpty())
                    return SEM_GETIN;
                else
                    return Codigo_EAN;
            }
        }


        /// <summary>
        /// Método para validar o produto que esta em relacionado
        /// </summary>
        private void isValid_Relacionado(Produto selProdutoRelacionado)
        {
            // Casting TIPO.GRADE to char gives "G", the same letter as the Description that
            // isGrade compares with.
            string G = ((char)TIPO.GRADE).ToString();

            // Rules are checked in order, each throwing ExceptionFP on failure: both codes
            // present, neither product of grade type, not the same code, and the selected product
            // not already in a group.
            if (string.IsNullOrEmpty(Codigo) || string.IsNullOrEmpty(selProdutoRelacionado.Codigo))
                throw new ExceptionFP("Informe os produtos para relacionar.");

            if (Tipo.Equals(G) || selProdutoRelacionado.Tipo.Equals(G))
                throw new ExceptionFP("Não é possível relacionar produtos de Grade");

            if (Codigo.Equals(selProdutoRelacionado.Codigo))
                throw new ExceptionFP("Não é possível relacionar um produto a si mesmo.");

            if (!selProdutoRelacionado.Relacionado_Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Produto já possui relacionamento com outros produtos, tente adicionar o relacionamento a partir dele.");

            if (!Relacionado_Ide.Equals(Guid.Empty) && !selProdutoRelacionado.Relacionado_Ide.Equals(Guid.Empty) && !Relacionado_Ide.Equals(selProdutoRelacionado.Relacionado_Ide))
                throw new ExceptionFP("Ambos os protudos estão em diferentes grupos de relacionamento.");
        }

        /// <summary>
        /// Método para preencher o identificador do grupo de relacionamento entre os produtos
        /// </summary>
        private void fillRelacionado_Ide(Produto selProdutoRelacionado)
        {
            // There are three cases. If only this product has a group, the selected one joins it.
            // If the selected one has a group, this product adopts its Guid and its Relacionados
            // list object, so both then share one list. If neither has one, a new Guid is created
            // and given to both.
            if (selProdutoRelacionado.Relacionado_Ide.Equals(Guid.Empty) && !Relacionado_Ide.Equals(Guid.Empty))
                selProdutoRelacionado.Relacionado_Ide = Relacionado_Ide;
            else if (!selProdutoRelacionado.Relacionado_Ide.Equals(Guid.Empty))
            {
                Relacionado_Ide = selProdutoRelacionado.Relacionado_Ide;
                Relacionados = selProdutoRelacionado.Relacionados;
            }
            else
            {
                Relacionado_Ide = Guid.NewGuid();
                selProdutoRelacionado.Relacionado_Ide = Relacionado_Ide;
            }
        }
       
        /// <summary>
        /// The exact negation of isExportaBalancaOuVendaPorPreco: scale-exported and sold-by-price
        /// products fail it.
        /// </summary>
        public bool isValidForAlterarValorTotal() => !this.Exportar_Balanca && !this.Venda_Por_Preco;
     
        /// <summary>
        /// Método para adicionar ou atualizar a lista de produtos relacionados 
        /// </summary>
        /// <param name="selProdutoRelacoinado">Produto que será adicionado ao relacionamento</param>
        public void addOrUpdate_Relacionado(Produto selProdutoRelacoinado)
        {
            // Validation runs first, so nothing is changed when it throws; then the group Guid is
            // settled, and only then is the list updated by code.
            isValid_Relacionado(selProdutoRelacoinado);
            fillRelacionado_Ide(selProdutoRelacoinado);

            // An entry with the same Codigo is kept and only its group Guid is refreshed;
            // otherwise the selected product is appended, so no second entry with that code is
            // added.
            if (Relacionados.Any(i => i.Codigo.Equals(selProdutoRelacoinado.Codigo)))
                Relacionados.FirstOrDefault(i => i.Codigo.Equals(selProdutoRelacoinado.Codigo)).Relacionado_Ide = selProdutoRelacoinado.Relacionado_Ide;
            else
                Relacionados.Add(selProdutoRelacoinado);
        }

        /// <summary>
        /// Método para remover um produto da lista de  relacionados 
        /// </summary>
        /// <param name="codigo">Código do produto que será removido</param>
        public void delRelacionado(string codigo)
        {
            // The code must be in Relacionados, since FirstOrDefault returns null otherwise and
            // the member access then throws. The entry stays in the list with an empty group.
            Relacionados.FirstOrDefault(i => i.Codigo.Equals(codigo)).Relacionado_Ide = Guid.Empty;

            // When no listed product keeps a group Guid, this product leaves the group too.
            if (!Relacionados.Any(i => !i.Relacionado_Ide.Equals(Guid.Empty)))
                Relacionado_Ide = Guid.Empty;
        }

        /// <summary>
        /// Método para limpar o relacionamento de todos os produtos da lista do produto em questão
        /// </summary>
        public void clearRelacionamento()
        {
            // Clears this product's group. With exactly one related product, that one is cleared
            // and kept. Otherwise the list is replaced by a new empty one, and the products that
            // were listed keep their own Guids.
            this.Relacionado_Ide = Guid.Empty;
            if (Relacionados.Count == 1)
                Relacionados.FirstOrDefault().Relacionado_Ide = Guid.Empty;
            else
                Relacionados = new List<Produto>();
        }

        ///<summary>
        /// Método utilizado para verificar se o produto é exportado para a balança ou vendido por preço
        /// </summary>
        public bool isExportaBalancaOuVendaPorPreco() => this.Exportar_Balanca || this.Venda_Por_Preco;

        /// <summary>
        /// Método para verificar se é do tipo kit ou combinado
        /// </summary>
        public bool isCombinadoOuKit() => this.Combinado || this.UtilizaKit;

        /// <summary>
        /// Método para obter a próxima ordem para ser atribuída ao adicional a ser inserido ao produto
        /// </summary>
        public int getNextOrdemParaAdicional()
        {
            // Counts only active add-ons, matching the 1..n numbering that
            // recalculeOrdemAdicionais gives them, so three active add-ons yield 4.
            return AdicionaisAtivos.Count + 1;
        }

        /// <summary>
        /// Método para recalcular a ordem de exibição dos adicionais ativos de acordo com a ordem da lista
        /// </summary>
        public void recalculeOrdemAdicionais()
        {
            // Walks the list in order, giving removed add-ons 0 and active ones consecutive
            // numbers: active, removed, active becomes 1, 0, 2.
            int contador = 0;
            foreach (var item in Adicionais)
            {
                if (item.Status.Equals(Registro.Status.Registro_Removido.toInt()))
                    item.Ordem = 0;
                else
                {
                    contador++;
                    item.Ordem = contador;
                }

            }
        }        
        /// <summary>
        /// Adds Fator until the total reaches qtde, rounding up to a whole number of packs: Fator 6
        /// and qtde 14 give 6, 12, 18, so 18. A qtde of zero or less returns 0. A positive qtde
        /// needs a positive Fator for the loop to end.
        /// </summary>
        public decimal getQtdeConvertidaViaFator(decimal qtde)
        {
            decimal total = 0;

            while (total < qtde)
                total += this.Fator;

            return total;
        }
        /// <summary>
        /// Plain ratio, e.g. 12 over 18 gives about 0.667; a zero qtdeConvertida throws
        /// DivideByZeroException.
        /// </summary>
        public decimal getFatorViaQtdeConvertida(decimal qtde, decimal qtdeConvertida) => qtde / qtdeConvertida;      
        /// <summary>
        /// Number of packs needed, rounded up: qtde 14 with Fator 6 leaves remainder 2, so the
        /// result is 2 + 1 = 3, while qtde 12 gives exactly 2. Fator must be non-zero, since
        /// decimal division and remainder by zero throw.
        /// </summary>
        public decimal getQtdeFator(decimal qtde) => (qtde % Fator).isZero() ? ((int)(qtde / Fator)) : ((int)(qtde / Fator))+1; 
        /// <summary>
        /// Scales a sale quantity by UnidadeTributavelFator, e.g. 3 units with factor 12 give 36; a
        /// zero factor gives 0.
        /// </summary>
        public decimal getQtdeTributavel(decimal qtde) => qtde * this.UnidadeTributavelFator;
        /// <summary>
        /// A positive Fator switches both the unit code and the description to Fator_Unidade;
        /// otherwise the sale unit is used.
        /// </summary>
        public string getUnidade_Venda_Ou_Fator_Unidade => (this.Fator > 0 ? this.Fator_Unidade.Unidade : this.Unidade.Unidade);
       
        public string getUnidade_Venda_Ou_Fator_Descricao => (this.Fator > 0 ? this.Fator_Unidade.Descricao : this.Unidade.Descricao);
        public string getFator_Unidade => this.Fator > 0 ? this.Fator_Unidade.Unidade : string.Empty;
        public string getFator_Descricao => this.Fator > 0 ? this.Fator_Unidade.Descricao : string.Empty;
        /// <summary>
        /// A positive UnidadeTributavelFator switches the reported unit to UnidadeTributavel;
        /// otherwise the sale unit applies.
        /// </summary>
        public string getUnidadeVendaOuTributavel__Unidade => Util.Extensions.DecimalExtensions.isGreaterThanZero(UnidadeTributavelFator) ? UnidadeTributavel.Unidade : Unidade.Unidade;
       
        public string getUnidadeVendaOuTributavel__Descricao => Util.Extensions.DecimalExtensions.isGreaterThanZero(UnidadeTributavelFator) ? UnidadeTributavel.Descricao : Unidade.Descricao;
        public string getUnidadeTributavel__Unidade => this.UnidadeTributavel.Unidade;
        public string getUnidadeTributavel__Descricao => this.UnidadeTributavel.Descricao;

        /// <summary>
        /// Flat projections of the related objects. They read those objects without creating them,
        /// so they rely on the constructor's instances.
        /// </summary>
        public string CEST__Codigo => CESTobj.Codigo;
        public string CEST__Nome => CESTobj.Nome;
        public int Classe__Codigo => objClasse.Codigo;
        public string Classe__Nome => objClasse.Nome;
        public int Familia__Codigo => objFamilia.Codigo;
        public string Familia__Nome => objFamilia.Nome;
        public int Grupo__Codigo => objGrupo.Codigo;
        public string Grupo__Nome => objGrupo.Nome;
        public int Marca__Codigo => objMarca.Codigo;
        public string Marca__Nome => objMarca.Nome;
        public int Subclasse__Codigo => objSubclasse.Codigo;
        public string Subclasse__Nome => objSubclasse.Nome;
        public string Unidade_Venda__Descricao => Unidade.Descricao;
        public string Unidade_Venda__Unidade => Unidade.Unidade;
        public string Fator_Unidade__Descricao => Fator_Unidade.Descricao;
        public string Fator_Unidade__Unidade => Fator_Unidade.Unidade;
        public int ClasseImposto__Codigo => this.ClasseImposto.Codigo;
        public string ClasseImposto__Nome => this.ClasseImposto.Nome;
        /// <summary>
        /// The dates come out as text through toStringDateOrEmpty.
        /// </summary>
        public string ProdutoImendes__DataDevolucao => this.ProdutoImendes.DataDevolucao.toStringDateOrEmpty();
        public string ProdutoImendes__DataEnvio => this.ProdutoImendes.DataEnvio.toStringDateOrEmpty();

        public bool ConfirmarPeso { get; set; }
        public string NomeServico { get; set; }
        public string CodigoServico { get; set; }
        public string IssCodTributacao { get; set; }
        public string IssCnae { get; set; }
        public bool PermiteAlterarImposto { get; set; }
        public decimal Comprimento { get; set; }
        public decimal Largura { get; set; }
        public decimal Altura { get; set; }
        public bool PreCadastro { get; set; }
        public int AnexoSimplesNacional { get; set; }
        /// <summary>
        /// Neither accessor creates UnidadeTributavel; the constructor assigns it.
        /// </summary>
        public Guid UnidadeTributavel__Ide { get => UnidadeTributavel.Ide; set => UnidadeTributavel.Ide = value; }
        public Unidades UnidadeTributavel { get; set; }
        public decimal UnidadeTributavelFator { get; set; }
        public bool ImpressaoIndividual { get; set; }
        public int VendaPorDimensao { get; set; }
        public bool ExibirObsVenda { get; set; }
        public Funcionario AlteradoPor { get; set; }
        /// <summary>
        /// AlteradoPor must be set before either accessor runs; the constructor assigns an empty
        /// Funcionario.
        /// </summary>
        public Guid AlteradoPor__Ide { get => AlteradoPor.Ide; set => AlteradoPor.Ide = value; }
        /// <summary>
        /// Empty for a zero or negative first price. Otherwise the price is formatted with the
        /// price mask, but without the "R$ " prefix that getPreco1 adds.
        /// </summary>
        public string getStrProdutoPreco1 => Produto_Preco1.Preco.isGreaterThanZero() ? Produto_Preco1.Preco.ToString(getMaskValor) : string.Empty;



        public Guid Foto__RelacionadoIde { get; set; }
        public List<Foto> Fotos { get; set; }

        public bool SincronizarNuvemShop { get; set; }
        public int IdNuvemShop { get; set; }
        public int IdVariantNuvemShop { get; set; }
       
        public ProdutoImendes ProdutoImendes { get; set; }

        public Guid TipoVariacao1__Ide { get => TipoVariacao1.Ide; set => TipoVariacao1.Ide = value; }
        public Guid TipoVariacao2__Ide { get => TipoVariacao2.Ide; set => TipoVariacao2.Ide = value; }
        public Guid TipoVariacao3__Ide { get => TipoVariacao3.Ide; set => TipoVariacao3.Ide = value; }
        public bool Variavel { get; set; }
        public TipoVariacao TipoVariacao1 { get; set; }
        public TipoVariacao TipoVariacao2 { get; set; }
        public TipoVariacao TipoVariacao3 { get; set; }


        /// <summary>
        /// Métodos para verificar o tipo de promoção do produto
        /// </summary>
        public bool isPromocaoAtacarejoAPartir() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_PARTIR.toInt());
        /// <summary>
        /// Each check compares Tipo_Promocao with a single ProdutoPromocao.TIPO value converted
        /// with toInt.
        /// </summary>
        public bool isPromocaoAtacarejoACada() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_CADA.toInt());
        public bool isPromocaoTempo() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.PROMOCAO_TEMPO.toInt());
        public bool isPromocaoTempoEQtde() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.PROMOCAO_QTDE.toInt());
        public bool isPromocaoAtacarejoAPartirPorTempo() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_PARTIR_POR_TEMPO.toInt());
        public bool isPromocaoAtacarejoACadaPorTempo() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.ATACAREJO_A_CADA_POR_TEMPO.toInt());
        public bool isPromocaoLevePague() => Tipo_Promocao.Equals(ProdutoPromocao.TIPO.LEVE_PAGUE.toInt());

        /// <summary>
        /// Returns the "G" and "N" letters, grade first, as a new list on each call.
        /// </summary>
        public static List<string> getTipoProduto() => new List<string> { Util.Extensions.EnumExtension.toStringDescription(TIPO.GRADE),Util.Extensions.EnumExtension.toStringDescription(TIPO.NORMAL) };
    }
}
