/*
 * Holds one person record (customer, supplier, carrier, commissioned seller or partner), told
 * apart by the one-letter Tipo string. It also declares the enums whose Description letters are
 * what Tipo, Tipo_IE and FisicaJuridica store. Most address properties forward to
 * EnderecoPrincipal, and the __Ide and code properties forward to related objects, creating them
 * on demand, so the constructor must build EnderecoPrincipal before it assigns Cidades. Read-only
 * get… properties turn the stored fields into export and display text. isValid_NFe throws
 * ExceptionFP at the first failed check of document, state registration, address or phone.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Util;
using Util.Enumerators;
using System.Linq;
using Util.Extensions;
using Util.Exceptions;
using System.Collections.Generic;

namespace Entity
{

    /// <summary>
    /// Under DataContractSerializer only the three [DataMember] properties (Ide, Nome and CNPJ) are
    /// written; [Serializable] serves serializers that walk the fields instead, so every backing
    /// field goes along there.
    /// </summary>
    [DataContract]
    [Serializable]
    public class Cli_For
    {
        /// <summary>
        /// Fills strings, lists and related objects with empty values so the forwarding properties
        /// below can dereference them straight after construction; field initializers run before
        /// this body, so Funcionario_Cadastro and Funcionario_Alteracao already exist when
        /// CadastradoPor and AlteradoPor are set.
        /// </summary>
        public Cli_For()
        {
            Codigo = 0;
            Ide = Guid.Empty;
            // Tipo stores the enum's Description letter, not its number, so the default is
            // CLIENTE's description string.
            Tipo = TIPO.CLIENTE.toStringDescription();
            Nome = string.Empty;
            Fantasia = string.Empty;
            // Must stay ahead of the Cidades assignment below, because the Cidades setter writes
            // into EnderecoPrincipal.Cidades and would find no address object otherwise.
            EnderecoPrincipal = new EnderecoPessoa();
            FisicaJuridica = FISICA_JURIDICA.FISICA.toStringDescription();
            CNPJ = string.Empty;
            Inscricao = string.Empty;
            Obs = string.Empty;
            Fone1 = string.Empty;
            Fone2 = string.Empty;
            Fax = string.Empty;
            Email = string.Empty;
            EmailNFe = string.Empty;
            Contato = string.Empty;
            // The 1900-01-01 dates act as "not filled" values for this record.
            Nascimento = new DateTime(1900, 01, 01);
            Inativo = false;
            Bloqueado = false;
            DataCadastro = new DateTime(1900, 01, 01);
            DataLembrete = new DateTime(1900, 01, 01);
            CadastradoPor = 0;
            DataAlteracao = new DateTime(1900, 01, 01);
            AlteradoPor = 0;
            Cidades = new Cidades();
            // "N" matches the Description of TIPO_IE.NAO_CONTRIBUINTE, so a new record starts as a
            // non-contributor.
            Tipo_IE = "N";
            Nao_Mala_Direta = false;
            Limite_Credito = 0.00M;
            Dia_Base = 0;
            Contatos = new List<Cli_For_Contato>();
            Grupos = new List<Cli_For_Grupo_Mala_Direta>();
            Grupos_Remover = new List<Cli_For_Grupo_Mala_Direta>();
            pessoaReceituarios = new List<PessoaReceituario>();
            NomeContador = string.Empty;
            EmailContador = string.Empty;
            Tabela_Obrigatoria = new TabelaPreco();
            Passaporte = string.Empty;
            // Veiculo is created first because the Veiculo__Ide setter on the next line writes
            // into it.
            Veiculo = new Veiculo();
            Veiculo__Ide = Guid.Empty;
            Codigo = 0;

            Funcionario_Cadastro = new Funcionario();
            Funcionario_Alteracao = new Funcionario();
            Desc_Percentual = decimal.Zero;

            // Created before Vendedor_Obrigatorio__Ide is assigned, which stores the Guid inside
            // this object.
            Vendedor_Obrigatorio = new Funcionario();
            Vendedor_Obrigatorio__Ide = Guid.Empty;


            // Frete_Conta holds the int form of Movimento.TIPO_FRETE; isSemFrete compares against
            // this same value, so a new record counts as having no freight.
            Frete_Conta = Movimento.TIPO_FRETE.SEM_FRETE.toInt();
            Frete_Valor = decimal.Zero;
            Frete_Perc = decimal.Zero;
            Status = 0;

            // The personal-data enums all use 0 (None) for "not informed", and these ints hold
            // that value.
            Raca = Cli_For.TipoRaca.None.toInt();
            GrauInstrucao = Cli_For.TipoGrauInstrucao.None.toInt();
            SituacaoEstadoCivil = Cli_For.TipoSituacaoEstadoCivil.None.toInt();
            RegimeComunhao = Cli_For.TipoRegimeComunhao.None.toInt();
            NumeroDependentes = 0;
            RgOrgaoExpeditor = string.Empty;
            RgUfExpeditor = string.Empty;
            RgEmissao = Tool.getDefaultDateTime();
            CnhNumero = string.Empty;
            CnhOrgaoExpeditor = string.Empty;
            CnhEmissao = Tool.getDefaultDateTime();
            CnhValidade = Tool.getDefaultDateTime();
            CnhCategoria = string.Empty;
            CtpsSerie = string.Empty;
            CtpsNumero = string.Empty;
            CtpsUf = string.Empty;

            ClasseObj = new Classe();
            SubclasseObj = new Subclasse();
            GrupoObj = new Grupo();
            FamiliaObj = new Familia();
            MarcaObj = new Marca();
            Area_ImpressaoObj = new Area_Impressao();
            Classificacao_MercadologicaObj = new Classificacao_Mercadologica();
            Classe_ImpostoObj = new ClasseImposto();

            Indicador_Escala = String.Empty;
            TabelaPrecoPadrao = new List<CliForTabelaPrecoPadrao>();

            SituacaoSpc = SITUACAO_SPC.NAO_CONSULTADO.toInt();
            CodigoConsultaSpc = string.Empty;
            DataConsultaSpc = new DateTime(1900, 01, 01);
            DataValidadeConsultaSpc = new DateTime(1900, 01, 01);
            Salario = decimal.Zero;
            InscricaoEstadualPf = string.Empty;
            ObsFinanceiro = string.Empty;
            CreditoDisponivel = 0.00M;
            IdIfood = Guid.Empty;
            // Chained assignment: both IdMercos and CodigoCcmPedido become 0.
            IdMercos = CodigoCcmPedido = 0;
            InscricaoMunicipal = string.Empty;
            Comissao = 0.00M;
            FiliacaoPai = FiliacaoMae = OsIdentificador1 = string.Empty;
            // Foto__RelacionadoIde reads and writes through this object, so it has to be non-null
            // before that property is used.
            Foto = new Foto();
            Enderecos = new List<EnderecoPessoa>();
            // Fully qualified so that Sexo names the enum type rather than this class's int
            // property of the same name.
            Sexo = (int)Util.Enumerators.Sexo.NaoInformado;
            Profissao = string.Empty;
            EmpresaTrabalho = string.Empty;
            Cargo = string.Empty;
            Admissao = Tool.getDefaultDateTime();
            OsIdentificador2 = string.Empty;
            OsIdentificador3 = string.Empty;
            OsIdentificador4 = string.Empty;
            OsIdentificador5 = string.Empty;
            OsIdentificador6 = string.Empty;
            OsIdentificador7 = string.Empty;
            OsIdentificador8 = string.Empty;
            OsIdentificador9 = string.Empty;
            OsIdentificador10 = string.Empty;
            AcrescimoPercentual = decimal.Zero;
            IdNuvemShop = 0;
            // Funcao__Ide forwards to this object without creating it, so it must stay non-null.
            Funcao = new FuncionarioFuncao();
        }

        /// <summary>
        /// Each underlying number is tied to the Description letter that Tipo stores. The aliases
        /// below share values with the main members, so at run time an alias and its target are the
        /// same value, and each alias repeats the target's Description so the stored letter does
        /// not depend on which name a lookup lands on.
        /// </summary>
        public enum TIPO
        {
            [Description("S")]
            TODOS = 83,
            [Description("C")]
            CLIENTE = 67,
            [Description("F")]
            FORNECEDOR = 70,
            [Description("T")]
            TRANSPORTADORA = 84,
            [Description("A")]
            COMISSIONADO = 65,
            [Description("O")]
            SOCIO = 79,
            // Cli_ForBLL names the types by their stored letter (the value is that letter's code).
            [Description("N")] N = 'N',
            [Description("D")] D = 'D',
            [Description("G")] G = 'G',
            [Description("F")] F = FORNECEDOR,
            [Description("S")] S = TODOS,
            [Description("T")] T = TRANSPORTADORA,
            [Description("C")] C = CLIENTE,
            [Description("C")] cliente = CLIENTE,
            [Description("T")] transportadora = TRANSPORTADORA,
            // MibeVio's searches: the quick-sale consumer is N, as Cli_ForBLL.createCliForByCpf saves it; "both"/"any" is TODOS (no type filter).
            [Description("N")] CONSUMIDOR = N,
            [Description("C")] Cliente = CLIENTE, [Description("C")] CLIENTES = CLIENTE, [Description("C")] Cli = CLIENTE, [Description("C")] COMUM = CLIENTE,
            [Description("C")] CAD = CLIENTE, [Description("C")] PESSOA_COMERCIAL = CLIENTE,
            [Description("F")] Fornecedor = FORNECEDOR, [Description("T")] Transportadora = TRANSPORTADORA, [Description("O")] Socio = SOCIO,
            [Description("A")] Comissionado = COMISSIONADO, [Description("A")] Vendedor = COMISSIONADO, [Description("A")] CAIXA = COMISSIONADO,
            [Description("S")] Todos = TODOS, [Description("S")] AMBOS = TODOS, [Description("S")] Ambos = TODOS, [Description("S")] AMBAS = TODOS,
            [Description("S")] CLIENTE_FORNECEDOR = TODOS, [Description("S")] CLIENTE_FORNECEDOR_TRANSPORTADOR = TODOS, [Description("S")] NaoDefinido = TODOS,
            [Description("S")] ADMIN = TODOS,
            // The PDV's consumer registered by CPF/CNPJ at the till, saved as createCliForByCpf saves it.
            [Description("N")] DIVERSOS = N
        }

        /// <summary>
        /// Tipo_IE is compared with these members in two ways: getInscricaoEstadualForSintegra and
        /// isValid_NFe use the Description letter, while getTipo_IE and getTipo_IE__NFe cast the
        /// value to char and call ToString.
        /// </summary>
        public enum TIPO_IE
        {
            [Description("C")]
            CONTRIBUINTE = 67,
            [Description("I")]
            ISENTO = 73,
            [Description("N")]
            NAO_CONTRIBUINTE = 78,
            [Description("N")] NAO_INFORMADO = NAO_CONTRIBUINTE,
            [Description("I")] Isento = ISENTO, [Description("N")] Não_Contribuinte = NAO_CONTRIBUINTE,
            // The customer import names them by their letters.
            [Description("N")] N = NAO_CONTRIBUINTE, [Description("I")] I = ISENTO, [Description("C")] C = CONTRIBUINTE
        }

        public enum FILTRO_BLOQUEADO
        {
            TODOS,
            SOMENTE_BLOQUEADOS,
            SOMENTE_DESBLOQUEADOS,
            BLOQUEADOS = SOMENTE_BLOQUEADOS,
            Todos = TODOS, DESBLOQUEADO = SOMENTE_DESBLOQUEADOS,
            MOSTRAR_BLOQUEADO = TODOS
        }

        /// <summary>
        /// Same shape as FILTRO_BLOQUEADO: 0 shows every record, 1 only inactive ones and 2 only
        /// active ones; NAO_MOSTRAR_INATIVO maps to the active-only value.
        /// </summary>
        public enum FILTRO_INATIVO
        {
            TODOS,
            SOMENTE_INATIVOS,
            SOMENTE_ATIVOS,
            INATIVOS = SOMENTE_INATIVOS,
            Todos = TODOS, Ativos = SOMENTE_ATIVOS, ATIVO = SOMENTE_ATIVOS,
            NAO_MOSTRAR_INATIVO = SOMENTE_ATIVOS
        }

        /// <summary>
        /// The numbers start at 1 and the Description holds the label text; FONE is an alias of
        /// TELEFONE (14), so both pick the same search field.
        /// </summary>
        public enum FIELDS_FOR_SEARCH
        {
            [Description("Código")]
            CODIGO = 1,
            [Description("Nome")]
            NOME = 2,
            [Description("Fantasia")]
            FANTASIA = 3,
            [Description("CPF/CNPJ")]
            CNPJ = 4,
            [Description("Endereço")]
            ENDERECO = 5,
            [Description("Inscrição estadual")]
            INSCRICAO = 6,
            [Description("Bairro")]
            BAIRRO = 7,
            [Description("UF")]
            UF = 8,
            [Description("Cidade")]
            CIDADE = 9,
            [Description("RG")]
            RG = 10,
            [Description("CEP")]
            CEP = 11,
            [Description("Contato")]
            CONTATO = 12,
            [Description("Email")]
            EMAIL = 13,
            [Description("Telefone")]
            TELEFONE = 14,
            [Description("Telefone")]
            FONE = TELEFONE
        }

        /// <summary>
        /// SituacaoSpc stores these numbers, and Situacao_Spc turns the stored number back into the
        /// Description text; the constructor's default is NAO_CONSULTADO (0).
        /// </summary>
        public enum SITUACAO_SPC
        {
            [Description("Não consultado")]
            NAO_CONSULTADO = 0,
            [Description("Nada consta")]
            NADA_CONSTA = 1,
            [Description("Passagem")]
            PASSAGEM = 2,
            [Description("Registro no SPC")]
            REGISTRO_NO_SPC = 3,
            [Description("Ocorrência no Banco Central")]
            OCORRENCIA_BANCO_CENTRAL = 4
        }

        /// <summary>
        /// BASICA through DELIVERY_GOURMET take 0 to 8 implicitly, and every later name without its
        /// own number is an alias of one of them.
        /// </summary>
        public enum VALIDACAO_CADASTRO_CLIENTE
        {
            BASICA,
            SIMPLES,
            COMPLETA,
            PDV,
            GOURMET,
            OBRIGA_SOMENTE_CNPJ,
            PDV_OBRIGA_CNPJ,
            GOURMET_OBRIGA_CNPJ,
            DELIVERY_GOURMET,
            // Cli_ForBLL.isValid's spellings: the basic mode requires no further information, the
            // soft one CPF/CNPJ only, the gourmet sale the delivery address.
            VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO = BASICA, NAO = BASICA, SEM_VALIDACAO = BASICA,
            VALIDACAO_SOFT = OBRIGA_SOMENTE_CNPJ,
            VALIDACAO_COMPLETA = COMPLETA,
            VALIDACAO_COMPLETA_VENDAGOURMET = DELIVERY_GOURMET,
            // Gourmet's spellings: a plain registration asks nothing more, a table opening that
            // requires the CNPJ asks only CPF/CNPJ, a delivery asks the address.
            NENHUMA = BASICA, SOMENTE_CADASTRO = BASICA, APENAS_FISICA_JURIDICA = BASICA,
            ADICIONAR_MESA = OBRIGA_SOMENTE_CNPJ, NOME_CPF_CNPJ = OBRIGA_SOMENTE_CNPJ,
            DEFINIR_DELIVERY = DELIVERY_GOURMET, OBRIGA_NOME_ENDERECO = DELIVERY_GOURMET,
            // The PDV's consumer registered by CPF/CNPJ: only the document is required, as in createCliForByCpf.
            SEMPRE = OBRIGA_SOMENTE_CNPJ,
            // The customer import saves each row without asking for further information.
            NAO_VALIDAR = VALIDACAO_SEM_OBRIGATORIEDADE_INFORMACAO,
            // MibeVio's quick-sale customer: the consumer asks only CPF/CNPJ, the minimal registration nothing more.
            HABILITAR_CONSUMIDOR = OBRIGA_SOMENTE_CNPJ, CAMPOS_OBG_MINIMO = BASICA,
            CLIENTEOBSOLETED = BASICA, RECEITUARIO = BASICA,
            /// <summary>
            /// The explicit 9 is needed because an unnumbered member takes the previous member's
            /// value plus one; after RECEITUARIO (0) it would become 1 and collide with SIMPLES.
            /// From here the next three members take 10, 11 and 12.
            /// </summary>
            VALIDACAO_COMPLETA_IMPORTACAO = 9,
            VALIDACAO_COMPLETA_FORNECEDOR,
            VALIDACAO_COMPLETA_TRANSPORTADORA,
            VALIDACAO_COMPLETA_FORNECEDOR_IMPORTACAO,
            // A supplier is registered with the basic checks.
            FORNECEDOR = BASICA
        }

        /// <summary>
        /// FisicaJuridica stores the Description letter of these members, and isTipoJuridica,
        /// getTipo_IE__NFe and the Sintegra helpers compare against that letter.
        /// </summary>
        public enum FISICA_JURIDICA
        {

            [Description("")]
            NONE = 0,

            [Description("F")]
            FISICA = 1,

            [Description("J")]
            JURIDICA = 2,

            [Description("F")] F = FISICA,
            [Description("J")] J = JURIDICA,

            [Description("F")] Física = FISICA,
            [Description("J")] Juridica = JURIDICA,
            [Description("F")] CPF = FISICA,
            [Description("")] VAZIO = NONE
        }

        public enum TipoRegimeComunhao
        {
            [Description("")]
            None = 0,
            [Description("Comunhão parcial de bens")]
            ComunhaoParcial = 1,
            /// <summary>
            /// The member name ComunhaoTota is used as it stands; callers refer to it by this exact
            /// spelling.
            /// </summary>
            [Description("Comunhão total de bens")]
            ComunhaoTota = 2,
            [Description("Separação total de bens")]
            SeparacaoTotal = 3,
            [Description("")] NaoInformado = None
        }

        public enum TipoSituacaoEstadoCivil
        {
            [Description("")]
            None = 0,
            [Description("Casado")]
            Casado = 1,
            [Description("Solteiro")]
            Solteiro = 2,
            [Description("Viúvo")]
            Viuvo = 3,
            [Description("União estável")]
            UniaoEstavel = 4,
            [Description("Outros")]
            Outros = 5,
            [Description("")] NaoInformado = None
        }
        public enum TipoRaca
        {
            [Description("")]
            None = 0,
            [Description("Amarela")]
            Amarela = 1,
            [Description("Branca")]
            Branca = 2,
            [Description("Indígena")]
            Indigena = 3,
            [Description("Parda")]
            Parda = 4,
            [Description("Preta")]
            Preta = 5,
            [Description("")] NaoInformado = None
        }

        /// <summary>
        /// The member names and their Descriptions do not line up word for word (Primario is
        /// described as "Fundamental"), so show the Description text and keep the stored number.
        /// </summary>
        public enum TipoGrauInstrucao
        {
            [Description("")]
            None = 0,
            [Description("Sem instrução")]
            Analfabeto = 1,
            [Description("Fundamental")]
            Primario = 2,
            [Description("Médio")]
            Ginasio = 3,
            [Description("Superior incompleto")]
            Colegial = 4,
            [Description("Superior completo")]
            Superior = 5,
            [Description("")] NaoInformado = None
        }

        [DataMember]
        public Guid Ide { get; set; }
        /// <summary>
        /// Id and Codigo sit beside the Guid Ide; the constructor sets Codigo to 0 and leaves Id at
        /// the int default of 0.
        /// </summary>
        public int Id { get; set; }
        public Int64 Codigo { get; set; }
        [DataMember]
        public string Nome { get; set; }
        /// <summary>
        /// Holds a single Description letter of TIPO; the is…() checks and getStrTipoDescricao
        /// compare this string, not an enum value.
        /// </summary>
        public string Tipo { get; set; }
        public string Fantasia { get; set; }

        /// <summary>
        /// Unlike the __Ide wrappers further down, the address properties that forward here never
        /// recreate this object, so assigning null makes Endereco, Numero, Cidade, UF and the
        /// others throw.
        /// </summary>
        public EnderecoPessoa EnderecoPrincipal { get; set; }
        public string Endereco { get => EnderecoPrincipal.Logradouro; set => EnderecoPrincipal.Logradouro = value; }
        public string Numero { get => EnderecoPrincipal.Numero; set => EnderecoPrincipal.Numero = value; }
        public string Complemento { get => EnderecoPrincipal.Complemento; set => EnderecoPrincipal.Complemento = value; }
        public string Bairro { get => EnderecoPrincipal.Bairro; set => EnderecoPrincipal.Bairro = value; }
        /// <summary>
        /// String.Equals is called on FisicaJuridica itself, so the field must not be null; the
        /// constructor sets it to FISICA's letter.
        /// </summary>
        public bool isTipoJuridica() => this.FisicaJuridica.Equals(FISICA_JURIDICA.JURIDICA.toStringDescription());
       
        
        #region EnderecosCOLLECTION
        public List<EnderecoPessoa> Enderecos { get; set; }
        /// <summary>
        /// Builds a new list on every call, keeping only entries whose Status passes isNotApagado;
        /// changes to the returned list do not touch Enderecos.
        /// </summary>
        public List<EnderecoPessoa> EnderecosOnlyAtivo() => Enderecos.Where(i => i.Status.isNotApagado()).ToList();
        /// <summary>
        /// True if any one of street, number or district is filled; city, UF and CEP are not
        /// considered, so an address holding only a city counts as empty.
        /// </summary>
        public bool hasEnderecoPrincipalPreenchido() => (EnderecoPrincipal.Logradouro.isNotEmpty() || EnderecoPrincipal.Numero.isNotEmpty()) || EnderecoPrincipal.Bairro.isNotEmpty();
        /// <summary>
        /// Starts from the active addresses and also drops those that are of the billing type.
        /// </summary>
        public List<EnderecoPessoa> EnderecosOnlyEntrega() => EnderecosOnlyAtivo().Where(i => i.isNotTipoCobranca()).ToList();
        /// <summary>
        /// Same filter as EnderecosOnlyAtivo, applied to Contatos.
        /// </summary>
        public List<Cli_For_Contato> ContatosOnlyAtivo() => Contatos.Where(i => i.Status.isNotApagado()).ToList();
        #endregion

        public string Cidade { get => EnderecoPrincipal.Cidade; set => EnderecoPrincipal.Cidade = value; }
        public string UF { get => EnderecoPrincipal.Uf; set => EnderecoPrincipal.Uf = value; }
        public string CEP { get => EnderecoPrincipal.Cep; set => EnderecoPrincipal.Cep = value; }
        public string PontoReferencia { get => EnderecoPrincipal.PontoReferencia; set => EnderecoPrincipal.PontoReferencia = value; }

        /// <summary>
        /// Holds FISICA_JURIDICA's Description letter; several properties compare it with that
        /// letter through Equals, so a null value throws.
        /// </summary>
        public string FisicaJuridica { get; set; }
        [DataMember]
        public string CNPJ { get; set; }
        public string Inscricao { get; set; }
        public string Obs { get; set; }
        public string Fone1 { get; set; }
        public string Fone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string EmailNFe { get; set; }
        public string Contato { get; set; }
        public DateTime Nascimento { get; set; }
        public bool Inativo { get; set; }
        public bool Bloqueado { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string Tipo_IE { get; set; }
        public bool Nao_Mala_Direta { get; set; }
        public DateTime DataLembrete { get; set; }
        public decimal Limite_Credito { get; set; }
        public int Dia_Base { get; set; }
        public decimal Desc_Percentual { get; set; }
        public List<Cli_For_Contato> Contatos { get; set; }
        public List<Cli_For_Grupo_Mala_Direta> Grupos { get; set; }
        /// <summary>
        /// Kept apart from Grupos so that groups marked for removal can be carried alongside the
        /// current ones.
        /// </summary>
        public List<Cli_For_Grupo_Mala_Direta> Grupos_Remover { get; set; }
        public List<PessoaReceituario> pessoaReceituarios { get; set; }
        public string NomeContador { get; set; }
        public string EmailContador { get; set; }
        public TabelaPreco Tabela_Obrigatoria { get; set; }
        public string Passaporte { get; set; }
        public int Frete_Conta { get; set; }
        public decimal Frete_Valor { get; set; }
        public decimal Frete_Perc { get; set; }
        public int Status { get; set; }
        #region Endereco

        #region Pais
        /// <summary>
        /// Pais__Ide goes through EnderecoPrincipal.Pais, so both must be non-null when it is read
        /// or written.
        /// </summary>
        public Pais Pais { get => EnderecoPrincipal.Pais; set => EnderecoPrincipal.Pais = value; }
        public Guid Pais__Ide { get => EnderecoPrincipal.Pais.Ide; set => EnderecoPrincipal.Pais.Ide = value; }
        #endregion

        public Cidades Cidades { get => EnderecoPrincipal.Cidades; set => EnderecoPrincipal.Cidades = value; }

        #endregion

        #region Veiculo
        public Veiculo Veiculo { get; set; }

        /// <summary>
        /// Recreates Veiculo on both get and set when it is null, so reading the Guid never throws
        /// and writing it always lands in a Veiculo object.
        /// </summary>
        public Guid Veiculo__Ide
        {
            get
            {
                if (this.Veiculo == null)
                    this.Veiculo = new Veiculo();

                return this.Veiculo.Ide;
            }
            set
            {
                if (this.Veiculo == null)
                    this.Veiculo = new Veiculo();

                this.Veiculo.Ide = value;
            }
        }
        #endregion
        #region TabelaPreco

        /// <summary>
        /// Same lazy creation as Veiculo__Ide, storing the Guid inside Tabela_Obrigatoria.
        /// </summary>
        public Guid Tabela_Obrigatoria__Ide
        {
            get
            {
                if (Tabela_Obrigatoria == null)
                    Tabela_Obrigatoria = new TabelaPreco();

                return Tabela_Obrigatoria.Ide;
            }
            set
            {
                if (Tabela_Obrigatoria == null)
                    Tabela_Obrigatoria = new TabelaPreco();

                Tabela_Obrigatoria.Ide = value;
            }
        }
        #endregion

        #region Funcionario
        /// <summary>
        /// The int code lives in Funcionario_Cadastro.Codigo; Cadastrado_Por__Ide below uses the
        /// same object, so the code and the Guid describe one employee.
        /// </summary>
        public int CadastradoPor
        {
            get
            {
                if (Funcionario_Cadastro == null)
                    Funcionario_Cadastro = new Funcionario();

                return Funcionario_Cadastro.Codigo;
            }
            set
            {
                if (Funcionario_Cadastro == null)
                    Funcionario_Cadastro = new Funcionario();

                Funcionario_Cadastro.Codigo = value;
            }
        }
        public Guid Cadastrado_Por__Ide
        {
            get
            {
                if (Funcionario_Cadastro == null)
                    Funcionario_Cadastro = new Funcionario();

                return Funcionario_Cadastro.Ide;
            }
            set
            {
                if (Funcionario_Cadastro == null)
                    Funcionario_Cadastro = new Funcionario();

                Funcionario_Cadastro.Ide = value;
            }
        }
        /// <summary>
        /// Mirrors CadastradoPor for the employee who last changed the record, stored in
        /// Funcionario_Alteracao.
        /// </summary>
        public int AlteradoPor
        {
            get
            {
                if (Funcionario_Alteracao == null)
                    Funcionario_Alteracao = new Funcionario();

                return Funcionario_Alteracao.Codigo;
            }
            set
            {
                if (Funcionario_Alteracao == null)
                    Funcionario_Alteracao = new Funcionario();

                Funcionario_Alteracao.Codigo = value;
            }
        }
        public Guid Alterado_Por__Ide
        {
            get
            {
                if (Funcionario_Alteracao == null)
                    Funcionario_Alteracao = new Funcionario();

                return Funcionario_Alteracao.Ide;
            }
            set
            {
                if (Funcionario_Alteracao == null)
                    Funcionario_Alteracao = new Funcionario();

                Funcionario_Alteracao.Ide = value;
            }
        }

        public Funcionario Vendedor_Obrigatorio { get; set; }
        /// <summary>
        /// Same lazy creation as the other __Ide wrappers, storing the Guid inside
        /// Vendedor_Obrigatorio.
        /// </summary>
        public Guid Vendedor_Obrigatorio__Ide
        {
            get
            {
                if (Vendedor_Obrigatorio == null)
                    Vendedor_Obrigatorio = new Funcionario();

                return Vendedor_Obrigatorio.Ide;
            }
            set
            {
                if (Vendedor_Obrigatorio == null)
                    Vendedor_Obrigatorio = new Funcionario();

                Vendedor_Obrigatorio.Ide = value;
            }
        }

        /// <summary>
        /// Public fields rather than properties; the constructor replaces both with fresh
        /// instances, and the four wrappers above recreate them if they are set to null.
        /// </summary>
        public Funcionario Funcionario_Cadastro = new Funcionario();
        public Funcionario Funcionario_Alteracao = new Funcionario();
       
        /// <summary>
        /// Adds " - " only when something is already present, so empty parts leave no stray
        /// separators. For example, street "Rua A", number "10", district "Centro", no city and UF
        /// "SP" gives "Rua A, 10 - Centro - SP".
        /// </summary>
        public string getEnderecoWithCidadeAndUf
        {
            get
            {
                string retorno = string.Empty;
                if (getEndereco_Completo.isNotEmpty())
                    retorno += getEndereco_Completo;

                if (Bairro.isNotEmpty())
                    retorno += (retorno.isEmpty() ? "" : " - ") + Bairro;

                if (Cidade.isNotEmpty())
                    retorno += (retorno.isEmpty() ? "" : " - ") + Cidade;

                if (UF.isNotEmpty())
                    retorno += (retorno.isEmpty() ? "" : " - ") + UF;
                
                return retorno;
            }
        }
        /// <summary>
        /// Joins Fone1, Fone2 and Fax with " / " and skips any empty one; for example, Fone1 empty
        /// and Fone2 "1234" with Fax "5678" gives "1234 / 5678".
        /// </summary>
        public string getTelefones
        {
            get
            {
                string retorno = string.Empty;
                if (Fone1.isNotEmpty())
                    retorno += Fone1;

                if (Fone2.isNotEmpty())
                    retorno += (retorno.isEmpty() ? "" : " / ") + Fone2;

                if (Fax.isNotEmpty())
                    retorno += (retorno.isEmpty() ? "" : " / ") + Fax;


                return retorno;
            }
        }
        #endregion

        #region TabelaPreco
        public System.Collections.Generic.List<CliForTabelaPrecoPadrao> TabelaPrecoPadrao { get; set; }
        #endregion

        /// <summary>
        /// Finds the next due date on day Dia_Base. If today's day has reached Dia_Base, it moves
        /// one month ahead, then shifts by Dia_Base minus today's day. For example, on the 10th
        /// with Dia_Base 5 it goes to the 10th of next month minus 5 days, which is the 5th; with
        /// Dia_Base 20 it stays in this month and adds 10 days, giving the 20th. With Dia_Base 0
        /// the result is the last day of the current month.
        /// </summary>
        public DateTime getDataVencimentoBase
        {
            get
            {
                DateTime dataVenda = DateTime.Today;

                dataVenda = DateTime.Today.Day >= this.Dia_Base ? DateTime.Today.AddMonths(1) : DateTime.Today;

                return dataVenda.AddDays((this.Dia_Base - DateTime.Today.Day));
            }
        }

        /// <summary>
        /// True only when a PDV is logged in, this record is not that PDV's default customer, the
        /// PDV has SPC alerts turned on, and the consultation was never made (default date) or its
        /// validity has passed. consultaSPCVencida below checks only the last condition.
        /// </summary>
        public bool isValidConsultaSpc
        {
            get
            {
                return (
                    (Login.get.PDV != null && (
                        !this.Ide.Equals(Login.get.PDV.ClientePadrao) &&
                        Login.get.PDV.ExibirAlertaSpc
                    )) &&
                    (
                        this.DataConsultaSpc.isDefaultDate() || this.DataValidadeConsultaSpc < DateTime.Today
                    )
                );
            }
        }

        #region Enumerador

        #region Classificacao
        public Classe ClasseObj { get; set; }
        /// <summary>
        /// The int view of ClasseObj.Codigo; it creates ClasseObj on demand, so reading it never
        /// throws even after ClasseObj was set to null. Subclasse, Grupo, Familia and
        /// Classe_Imposto follow the same pattern.
        /// </summary>
        public int Classe
        {
            get
            {
                if (ClasseObj == null)
                    ClasseObj = new Classe();
                return ClasseObj.Codigo;
            }
            set
            {
                if (ClasseObj == null)
                    ClasseObj = new Classe();

                ClasseObj.Codigo = value;
            }
        }
        public Subclasse SubclasseObj { get; set; }

        public int Subclasse
        {
            get
            {
                if (SubclasseObj == null)
                    SubclasseObj = new Subclasse();

                return SubclasseObj.Codigo;
            }
            set
            {
                if (SubclasseObj == null)
                    SubclasseObj = new Subclasse();

                SubclasseObj.Codigo = value;
            }
        }
        public Grupo GrupoObj { get; set; }
        public int Grupo
        {
            get
            {
                if (GrupoObj == null)
                    GrupoObj = new Grupo();

                return GrupoObj.Codigo;
            }
            set
            {
                if (GrupoObj == null)
                    GrupoObj = new Grupo();

                GrupoObj.Codigo = value;
            }
        }
        public Familia FamiliaObj { get; set; }
        public int Familia
        {
            get
            {
                if (FamiliaObj == null)
                    FamiliaObj = new Familia();

                return FamiliaObj.Codigo;
            }
            set
            {
                if (FamiliaObj == null)
                    FamiliaObj = new Familia();

                FamiliaObj.Codigo = value;
            }
        }
        #endregion

        #region Marca
        public Marca MarcaObj { get; set; }
        /// <summary>
        /// The same on-demand pattern, but these wrappers expose the related object's Guid Ide
        /// instead of an int code; Area_Impressao and Classificacao_Mercadologica below work the
        /// same way.
        /// </summary>
        public Guid Marca
        {
            get
            {
                if (MarcaObj == null)
                    MarcaObj = new Marca();

                return MarcaObj.Ide;
            }
            set
            {
                if (MarcaObj == null)
                    MarcaObj = new Marca();

                MarcaObj.Ide = value;
            }
        }
        #endregion
        #region Area_Impressao
        public Area_Impressao Area_ImpressaoObj { get; set; }
        public Guid Area_Impressao
        {
            get
            {
                if (Area_ImpressaoObj == null)
                    Area_ImpressaoObj = new Area_Impressao();


                return Area_ImpressaoObj.Ide;
            }
            set
            {
                if (Area_ImpressaoObj == null)
                    Area_ImpressaoObj = new Area_Impressao();

                Area_ImpressaoObj.Ide = value;
            }
        }
        #endregion
        #region Classificacao_Mercadologica
        public Classificacao_Mercadologica Classificacao_MercadologicaObj { get; set; }
        public Guid Classificacao_Mercadologica
        {
            get
            {
                if (Classificacao_MercadologicaObj == null)
                    Classificacao_MercadologicaObj = new Classificacao_Mercadologica();


                return Classificacao_MercadologicaObj.Ide;
            }
            set
            {
                if (Classificacao_MercadologicaObj == null)
                    Classificacao_MercadologicaObj = new Classificacao_Mercadologica();

                Classificacao_MercadologicaObj.Ide = value;
            }
        }
        #endregion
        #region Classe_Imposto
        public ClasseImposto Classe_ImpostoObj { get; set; }
        public int Classe_Imposto
        {
            get
            {
                if (Classe_ImpostoObj == null)
                    Classe_ImpostoObj = new ClasseImposto();


                return Classe_ImpostoObj.Codigo;
            }
            set
            {
                if (Classe_ImpostoObj == null)
                    Classe_ImpostoObj = new ClasseImposto();

                Classe_ImpostoObj.Codigo = value;
            }
        }
        #endregion


        #endregion

        #region Enumerator

        #region Indicador_Escala
        public String Indicador_Escala { get; set; }
        #endregion

        #region Arredondamento
        public int TipoArredondamento { get; set; }
        public int ValorArredondamento { get; set; }

        public int SituacaoSpc { get; set; }
        public string CodigoConsultaSpc { get; set; }
        public DateTime DataConsultaSpc { get; set; }
        public DateTime DataValidadeConsultaSpc { get; set; }

        /// <summary>
        /// Casts the stored int to SITUACAO_SPC and returns that member's Description text, for
        /// example 1 gives "Nada consta".
        /// </summary>
        public string Situacao_Spc => ((SITUACAO_SPC)this.SituacaoSpc).toStringDescription();
        #endregion

        #endregion

        #region DadosComplementares
        public decimal Salario { get; set; }
        public string InscricaoEstadualPf { get; set; }
        public string ObsFinanceiro { get; set; }
        public decimal CreditoDisponivel { get; set; }
        public int IdMercos { get; set; }

        public Guid IdIfood { get; set; }
        public int CodigoCcmPedido { get; set; }
        public string InscricaoMunicipal { get; set; }
        public decimal Comissao { get; set; }
        public string FiliacaoPai { get; set; }
        public string FiliacaoMae { get; set; }
        public string OsIdentificador1 { get; set; }
        /// <summary>
        /// Forwards to Foto with no null check, so Foto must be set first.
        /// </summary>
        public Guid Foto__RelacionadoIde { get => Foto.RelacionadoIde; set => Foto.RelacionadoIde = value; }
        public Foto Foto { get; set; }
        public int Sexo { get; set; }
        public string Profissao { get; set; }
        public string EmpresaTrabalho { get; set; }
        public string Cargo { get; set; }
        public DateTime Admissao { get; set; }
        public int Raca { get; set; }
        public int GrauInstrucao { get; set; }
        public int SituacaoEstadoCivil { get; set; }
        public int RegimeComunhao { get; set; }
        public int NumeroDependentes { get; set; }
        public string RgOrgaoExpeditor { get; set; }
        public string RgUfExpeditor { get; set; }
        public DateTime RgEmissao { get; set; }
        public string CnhNumero { get; set; }
        public string CnhOrgaoExpeditor { get; set; }
        public DateTime CnhEmissao { get; set; }
        public DateTime CnhValidade { get; set; }
        public string CnhCategoria { get; set; }
        public string CtpsNumero { get; set; }
        public string CtpsSerie { get; set; }
        public string CtpsUf { get; set; }
        public string OsIdentificador2 { get; set; }
        public string OsIdentificador3 { get; set; }
        public string OsIdentificador4 { get; set; }
        public string OsIdentificador5 { get; set; }
        public string OsIdentificador6 { get; set; }
        public string OsIdentificador7 { get; set; }
        public string OsIdentificador8 { get; set; }
        public string OsIdentificador9 { get; set; }
        public string OsIdentificador10 { get; set; }
        public decimal AcrescimoPercentual { get; set; }
        #endregion


        #region GetSet Obj
        /// <summary>
        /// Order matters: a physical person with InscricaoEstadualPf filled is a contributor
        /// whatever Tipo_IE says. Otherwise Tipo_IE is compared with each TIPO_IE value cast to
        /// char, and any value that matches none of them also falls back to CONTRIBUINTE_ICMS.
        /// </summary>
        public int getTipo_IE__NFe
        {
            get
            {
                if (this.FisicaJuridica.Equals(FISICA_JURIDICA.FISICA.toStringDescription()) && this.InscricaoEstadualPf.isNotEmpty())
                    return (int)Movimento.INDICADOR_IE.CONTRIBUINTE_ICMS;
                else if (this.Tipo_IE.Equals(((char)TIPO_IE.CONTRIBUINTE).ToString()))
                    return (int)Movimento.INDICADOR_IE.CONTRIBUINTE_ICMS;
                else if (this.Tipo_IE.Equals(((char)TIPO_IE.ISENTO).ToString()))
                    return (int)Movimento.INDICADOR_IE.CONTRIBUINTE_ISENTO;
                else if (this.Tipo_IE.Equals(((char)TIPO_IE.NAO_CONTRIBUINTE).ToString()))
                    return (int)Movimento.INDICADOR_IE.NAO_CONTRIBUINTE;
                else
                    return (int)Movimento.INDICADOR_IE.CONTRIBUINTE_ICMS;
            }
        }

        /// <summary>
        /// Passes CNPJ through removeCaracteresExcetoOnlyNumero for use where a bare document
        /// number is expected.
        /// </summary>
        public string getFormatCNPJ => this.CNPJ.removeCaracteresExcetoOnlyNumero();
        /// <summary>
        /// Strips dots, dashes, slashes, commas, underscores and spaces, so "12.345/67-8" becomes
        /// "12345678".
        /// </summary>
        public string getFormatInscricaoMunicipal()
        {
            return
                this.InscricaoMunicipal
                .Replace(".", "")
                .Replace("-", "")
                .Replace("/", "")
                .Replace(",", "")
                .Replace("_", "")
                .Replace(" ", "")
                ;
        }

        /// <summary>
        /// Picks InscricaoEstadualPf for a physical person who has one and Inscricao in every other
        /// case. It strips dots, dashes, commas and underscores but, unlike the municipal version,
        /// keeps slashes and spaces.
        /// </summary>
        public string getFormatInscricaoEstadual
        {
            get
            {
                if (this.FisicaJuridica.Equals(FISICA_JURIDICA.FISICA.toStringDescription()) && this.InscricaoEstadualPf.isNotEmpty())
                    return
                    this.InscricaoEstadualPf
                    .Replace(".", "")
                    .Replace("-", "")
                    .Replace(",", "")
                    .Replace("_", "")
                    ;
                else

                    return
                    this.Inscricao
                    .Replace(".", "")
                    .Replace("-", "")
                    .Replace(",", "")
                    .Replace("_", "")
                    ;
            }
        }

        /// <summary>
        /// Returns the literal "ISENTO" for exempt or non-contributor Tipo_IE and for every
        /// physical person, even one with InscricaoEstadualPf filled, which getTipo_IE__NFe treats
        /// as a contributor; otherwise it returns Inscricao passed through filterChar.
        /// </summary>
        public string getInscricaoEstadualForSintegra
        {
            get
            {
                List<string> listCasosTipoIsencao = new List<string> { TIPO_IE.ISENTO.toStringDescription(), TIPO_IE.NAO_CONTRIBUINTE.toStringDescription() };

                return (listCasosTipoIsencao.Contains(this.Tipo_IE) || this.FisicaJuridica.Equals(FISICA_JURIDICA.FISICA.toStringDescription()))
                    ? "ISENTO"
                    : this.Inscricao.filterChar()
                ;
            }
        }


        /// <summary>
        /// Uses the upper-cased UF when no country is set (Pais.Ide.isEmpty()) or the Codigo__Pais
        /// is "1058", and otherwise the Description of UF.EX.
        /// </summary>
        public string getUfForSintegra
        {
            get => this.Pais.Ide.isEmpty() || this.Pais.Codigo__Pais.Equals("1058") ? this.UF.ToUpper() : Util.Enumerators.UF.EX.toStringDescription();
        }
        /// <summary>
        /// Removes parentheses, spaces, dashes and underscores, so "(11) 9876-5432" becomes
        /// "1198765432"; isValid_NFe checks the length of this value.
        /// </summary>
        public string getFormatFone1
        {
            get
            {
                return
                    this.Fone1
                    .Replace("(", "")
                    .Replace(")", "")
                    .Replace(" ", "")
                    .Replace("-", "")
                    .Replace("_", "")
                    ;
            }
        }
        /// <summary>
        /// Adds the " - Fantasia" part only when Fantasia is filled; for example, Codigo 12 with
        /// Nome "X" and no Fantasia gives "12 - X".
        /// </summary>
        public string getCodigoNomeFantasia => $"{this.Codigo} - {this.Nome}" + (this.Fantasia.isEmpty() ? String.Empty : $" - {this.Fantasia}");
        public string getFormatFone2
        {
            get
            {
                return
                     this.Fone2
                    .Replace("(", "")
                    .Replace(")", "")
                    .Replace(" ", "")
                    .Replace("-", "")
                    .Replace("_", "")
                    ;
            }
        }
        /// <summary>
        /// Removes only dashes and underscores, so a value holding dots or spaces keeps them.
        /// </summary>
        public string getFormatCEP
        {
            get
            {
                return
                    this.CEP
                    .Replace("-", "")
                    .Replace("_", "")
                    ;
            }
        }
        /// <summary>
        /// Appends ", " plus the number and " - " plus the complement only when each is filled; for
        /// example, "Rua A", "10" and "fundos" give "Rua A, 10 - fundos".
        /// </summary>
        public string getEndereco_Completo
        {
            get
            {
                return this.Endereco +
                    (string.IsNullOrEmpty(this.Numero) ? string.Empty : ", " + this.Numero)
                    + (string.IsNullOrEmpty(this.Complemento) ? string.Empty : " - " + Complemento);
            }
        }
        /// <summary>
        /// Falls back from Fone1 to Fone2 and then to the literal "S/N" when both are empty.
        /// </summary>
        public string getFone => this.Fone1.isEmpty() ? this.Fone2.isEmpty() ? "S/N" : this.Fone2 : this.Fone1;
        /// <summary>
        /// Display label for Tipo_IE using the same char comparison as getTipo_IE__NFe; a value
        /// matching none of the three gives an empty string.
        /// </summary>
        public string getTipo_IE
        {
            get
            {
                if (Tipo_IE.Equals(((char)TIPO_IE.CONTRIBUINTE).ToString()))
                    return "Contribuinte";
                else if (Tipo_IE.Equals(((char)TIPO_IE.ISENTO).ToString()))
                    return "ISENTO";
                else if (Tipo_IE.Equals(((char)TIPO_IE.NAO_CONTRIBUINTE).ToString()))
                    return "Não contribuinte";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a stored Tipo letter to its label and returns an empty string for any other letter,
        /// including N; tipoCliente must be non-null because Equals is called on it.
        /// </summary>
        public static string getStrTipoDescricao(string tipoCliente)
        {
            if (tipoCliente.Equals(TIPO.TODOS.toStringDescription())) return "Todos";
            else if (tipoCliente.Equals(TIPO.CLIENTE.toStringDescription())) return "Cliente";
            else if (tipoCliente.Equals(TIPO.COMISSIONADO.toStringDescription())) return "Comissionado";
            else if (tipoCliente.Equals(TIPO.FORNECEDOR.toStringDescription())) return "Fornecedor";
            else if (tipoCliente.Equals(TIPO.TRANSPORTADORA.toStringDescription())) return "Transportadora";
            else if (tipoCliente.Equals(TIPO.SOCIO.toStringDescription())) return "Sócio";
            else return string.Empty;
        }

        public string getSexo { get => ((Sexo)this.Sexo).toStringDescription(); }

        public string getObsTicket => Obs.removeQuebraLinhas();
        public string getCurrentTipo => Cli_For.getStrTipoDescricao(this.Tipo) ?? "";
        /// <summary>
        /// Prefers EmailNFe and falls back to Email; when both are empty the result is an empty
        /// string.
        /// </summary>
        public string getEmailNFe => EmailNFe.isNotEmpty() ? EmailNFe : Email.isNotEmpty() ? Email : string.Empty;

        #endregion
        #region FuncionarioFuncao
        public FuncionarioFuncao Funcao { get; set; }

        public Guid Funcao__Ide { get => Funcao.Ide; set => Funcao.Ide = value; }
        public int IdNuvemShop { get; set; }
        #endregion

        /// <summary>
        /// The checks run in order and stop at the first failure with an ExceptionFP naming objeto.
        /// A physical person needs only a valid CPF. Anyone else needs a valid CNPJ and, for the
        /// NFe model with a contributor Tipo_IE, a filled Inscricao. The address is checked for the
        /// NFe model or when validEndereco is true. Finally, a filled phone must keep at least six
        /// characters after formatting and filterChar.
        /// </summary>
        public void isValid_NFe(string objeto, Movimento_NFe.MODELO modelo, bool validEndereco = false)
        {
            #region CPF_CNPJ
            if (this.FisicaJuridica.Equals("F"))
            {
                if (this.validCPF_CNPJ == false)
                    throw new ExceptionFP("CPF do " + objeto + " inválido");
            }
            else
            {
                if (this.validCPF_CNPJ == false)
                    throw new ExceptionFP("CNPJ do " + objeto + " inválido");

                if (modelo.Equals(Movimento_NFe.MODELO.NFe) && Tipo_IE.Equals(TIPO_IE.CONTRIBUINTE.toStringDescription()))
                {
                    if (string.IsNullOrEmpty(this.Inscricao)) throw new ExceptionFP("Inscrição Estadual do " + objeto + " inválido");
                }
            }

            #endregion
            // The single | evaluates both sides, but the result is the same as ||: the address
            // check runs if either condition is true.
            if (modelo.Equals(Movimento_NFe.MODELO.NFe) | validEndereco)
                validaEnderecoNFe(objeto, modelo);

            if (getFormatFone1.isNotEmpty() && getFormatFone1.filterChar().Length < 6)
                throw new ExceptionFP("O telefone do cliente é inválido!");
        }

        /// <summary>
        /// Delegates the CPF/CNPJ check digits to Tool.valCPF_CNPJ on the raw CNPJ string, which
        /// holds a CPF for physical persons.
        /// </summary>
        public bool validCPF_CNPJ => Tool.valCPF_CNPJ(this.CNPJ);

        public bool isSemFrete() => this.Frete_Conta.Equals(Movimento.TIPO_FRETE.SEM_FRETE.toInt());

        /// <summary>
        /// Requires street, number, district, city and UF in that order, then a non-zero
        /// Cidades.Cod_Cidade unless UF is "EX"; the first missing item decides the message.
        /// </summary>
        private void validaEnderecoNFe(string objeto, Movimento_NFe.MODELO modelo)
        {
            #region Endereco
            if (Endereco.isEmpty())
                throw new ExceptionFP("Endereço do " + objeto + " inválido");

            if (Numero.isEmpty())
                throw new ExceptionFP("Número do endereço do " + objeto + " inválido");

            if (Bairro.isEmpty())
                throw new ExceptionFP("Bairro do " + objeto + " inválido");

            if (Cidade.isEmpty())
                throw new ExceptionFP("Cidade do " + objeto + " inválido");

            if (UF.isEmpty())
                throw new ExceptionFP("UF do " + objeto + " inválido");

            if (this.Cidades.Cod_Cidade == 0 && UF.Equals("EX") == false)
                throw new ExceptionFP("Cidade do " + objeto + " inválido");

            #endregion
        }
        public bool IsSocio() => this.Tipo.Equals(TIPO.SOCIO.toStringDescription());
        public bool IsNotSocio() => IsSocio() == false;
        public bool isCliente() => this.Tipo.Equals(Cli_For.TIPO.CLIENTE.toStringDescription());
        public bool isFornecedor() => this.Tipo.Equals(Cli_For.TIPO.FORNECEDOR.toStringDescription());
        public bool isComissionado() => this.Tipo.Equals(Cli_For.TIPO.COMISSIONADO.toStringDescription());
        public bool isTransportadora() => this.Tipo.Equals(Cli_For.TIPO.TRANSPORTADORA.toStringDescription());

        public Tela getTipoTelaAcessar
        {
            get
            {
                if (this.isCliente())
                    return Tela.NaoPermiteVisualizarCliente;
                else if (this.isComissionado())
                    return Tela.NaoPermiteVisualizarComissionado;
                else if (this.isTransportadora())
                    return Tela.NaoPermiteVisualizarTransportadora;
                else if (this.IsSocio())
                    return Tela.NaoPermiteVisualizarSocio;
                else
                    return Tela.NaoPermiteVisualizarFornecedor;
            }
        }

        /// <summary>
        /// Same type order and the same supplier fallback as getTipoTelaAcessar, but it returns the
        /// record's own screen for saving and deleting.
        /// </summary>
        public Tela getTipoTelaGravarApagar
        {
            get
            {
                if (this.isCliente())
                    return Tela.Cliente;
                else if (this.isComissionado())
                    return Tela.Comissionado;
                else if (this.isTransportadora())
                    return Tela.Transportadora;
                else if (this.IsSocio())
                    return Tela.Socio;
                else
                    return Tela.Fornecedor;
            }
        }

        /// <summary>
        /// Compares only the validity date against today; a record never consulted still carries
        /// the 1900 default and so counts as expired.
        /// </summary>
        public bool consultaSPCVencida => this.DataValidadeConsultaSpc < DateTime.Today;
    }
}
