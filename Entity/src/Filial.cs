/*
 * Holds the configuration of one company branch: identity and address, fiscal-document numbering
 * and environments, SPED indicators, printing layouts, bot settings, integration tokens and the
 * accountant's contact data. Choices are kept as int properties that hold the values of the nested
 * enums, so callers cast or call toInt to move between them. The constructor gives most properties
 * a non-null default, which the string helpers further down rely on because they call Replace,
 * Split or Equals directly on the stored text. The remaining members derive values on demand from
 * those properties: formatted documents, decrypted passwords, a certificate picked from the user's
 * store, the contingency mode chosen by UF and start-up options parsed from a delimited string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;


using Util;
using Util.Exceptions;
using Util.Extensions;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
using Entity.Enumerators.ConfiguracaoEnumerators;

namespace Entity
{
    /// <summary>
    /// Only Codigo and Nome carry DataMember, so DataContractSerializer writes just those two;
    /// Serializable covers binary-style serialization of all fields, including the two dictionaries
    /// below.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Filial
    {
        /// <summary>
        /// Several names share one value here, so a stored 1 reads back as both INUTILIZAR and its
        /// aliases; a switch over this enum can list only one name per value, and Enum.ToString on
        /// a shared value may return any of the equal names.
        /// </summary>
        public enum BOT_COMPORTAMENTO
        {
            NAO_FAZER_NADA,
            INUTILIZAR,
            AUTORIZAR,
            // Gourmet's XML export names what the bot does with pending documents.
            INATIVO = NAO_FAZER_NADA, INUTILIZAR_PENDENTES = INUTILIZAR, TRANSMITIR_PENDENTES = AUTORIZAR,
            // MibeVio's main window: what the bot does with every pending document.
            NADA = NAO_FAZER_NADA, INUTILIZAR_TODOS = INUTILIZAR, AUTORIZAR_TODOS = AUTORIZAR
        }

        /// <summary>
        /// Only two distinct values exist: INICIO_MES is 0 and A_CADA_X_DIA is 1; every other name
        /// is an alias of 0.
        /// </summary>
        public enum BOT_PERIODO
        {
            INICIO_MES,
            A_CADA_X_DIA,
            todo_inicio_do_mes = INICIO_MES,
            // BotXmlBLL: "Bot_Periodo = 0 então é mensal".
            Mensal = INICIO_MES,
            // The branch window stores this when no day count is chosen.
            MEDIA_DE_VENDA = INICIO_MES
        }

        /// <summary>
        /// Values run 0 to 4 and then jump to OUTROS = 9, so 5 to 8 are not named; casting a stored
        /// 6, for example, yields an unnamed enum value.
        /// </summary>
        public enum INDICADOR_ATIVIDADE_SPED
        {
            [Description("Industrial ou equiparado a industrial")]
            INDUSTRIAL,
            [Description("Prestador de serviços")]
            PRESTADOR_SERVICO,
            [Description("Atividade de comércio")]
            ATIVIDADE_COMERCIO,
            [Description("Pessoa jurídica referida em lei")]
            PESSOA_JURIDICA_REFERIDA_EM_LEI,
            [Description("Atividade imobiliária")]
            ATIVIDADE_IMOBILIARIA,
            [Description("Outros")]
            OUTROS = 9,
            [Description("Industrial ou equiparado a industrial")]
            INDUSTRIAIS_OU_EQUIPARADAS_AO_IND = INDUSTRIAL,
            [Description("Industrial ou equiparado a industrial")]
            Industrial = INDUSTRIAL,
        }

        public enum INDICADOR_NATUREZA_PESSOA_JURIDICA
        {
            [Description("Pessoa jurídica em geral")]
            PESSOA_JURIDICA_EM_GERAL,
            [Description("Sociedade cooperativa")]
            SOCIEDADE_COOPERATIVA,
            [Description("Sujeita ao PIS/Pasep com base na folha de salários")]
            SUJEITA_AO_PISPASEP_PELA_FOLHA_SALARIOS,
            [Description("Pessoa jurídica participante SCP como sócia ostensiva")]
            PESSOA_JURIDICA_SOCIA_OSTENSIVA,
            [Description("Sociedade cooperativa participante SCP como sócia ostensiva")]
            SOCIEDADE_COOPERATIVA_SOCIA_OSTENSIVA,
            [Description("Sociedade em Conta de Participação - SCP")]
            SOCIEDADE_CONTA_PARTICIPACAO
        }

        /// <summary>
        /// Numbering starts at 1, so default(METODO_APROPRIACAO_CREDITO), which is 0, matches no
        /// name.
        /// </summary>
        public enum METODO_APROPRIACAO_CREDITO
        {
            [Description("Apropriação direta")]
            APROPRIACAO_DIRETA = 1,
            [Description("Rateio proporcional (Receita Bruta)")]
            RATEIO_PROPORCIONAL = 2,
            [Description("Apropriação direta")]
            METODO_INDIVIDUAL = APROPRIACAO_DIRETA,
        }

        /// <summary>
        /// COMPLETO is 0, RESUMIDO 1, PERSONALIZADO 2; TICKET, CFE_NORMAL_RESUMIDO_HTML and Menor
        /// only rename those values, and CFeModeloImpressao stores the int.
        /// </summary>
        public enum MODELO_IMPRESSAO_CFE
        {
            COMPLETO,
            RESUMIDO,
            PERSONALIZADO,
            TICKET = PERSONALIZADO,
            // FilialBLL: the model printed from a layout.
            CFE_NORMAL_RESUMIDO_HTML = PERSONALIZADO,
            Menor = RESUMIDO,
        }

        /// <summary>
        /// Aliases repeat the Description of the value they share, so a description lookup gives
        /// the same text whichever name was used.
        /// </summary>
        public enum MODELO_IMPRESSAO_NFCE
        {
            [Description("Padrão")]
            PADRAO,
            [Description("Personalizado")]
            PERSONALIZADO,
            // The standard ticket, or the one laid out by the user with one line per product description.
            [Description("Padrão")] TICKET = PADRAO,
            [Description("Personalizado")] TICKET_PRODUTO_DESCRICAO_MULTIPLA_LINHAS = PERSONALIZADO,
            [Description("Personalizado")] DANFCE_HTML = PERSONALIZADO
        }

        /// <summary>
        /// CFeModeloEquipamento stores this as an int, defaulting to ELGIN (0).
        /// </summary>
        public enum MODELO_SAT
        {
            [Description("Elgin")]
            ELGIN,
            [Description("Outros")]
            OUTROS,
            [Description("Outros")]
            DLL = OUTROS,
        }
        

        /// <summary>
        /// ModoEnvioNfe and ModoEnvioMdfe store these values; the constructor picks SINCRONA for
        /// NF-e and ASSINCRONA for MDF-e.
        /// </summary>
        public enum MODO_DE_ENVIO
        {
            [Description("Síncrona")]
            SINCRONA,
            [Description("Assíncrona")]
            ASSINCRONA,
            [Description("Síncrona")] SYNC = SINCRONA
        }

        /// <summary>
        /// Ind_Perfil stores these as 0 to 2; A and B alias the first two profiles and C has no
        /// short alias.
        /// </summary>
        public enum PERFIL_APRESENTACAO_SPED
        {
            [Description("A")]
            PERFIL_A,
            [Description("B")]
            PERFIL_B,
            [Description("C")]
            PERFIL_C,
            [Description("A")]
            A = PERFIL_A,
            [Description("B")]
            B = PERFIL_B,
        }

        public enum PROCESSO_EMISSAO
        {
            APLICATIVO_CONTRIBUINTE,
            APLICATIVO_FISCO
        }

        /// <summary>
        /// Starts at 1 like the other SPED codes here; CodIncidenciaTrib stores it and defaults to
        /// NAO_CUMULATIVO (1).
        /// </summary>
        public enum REGIME_INCIDENCIA_TRIBUTARIA
        {
            [Description("Não-cumulativo")]
            NAO_CUMULATIVO = 1,
            [Description("Cumulativo")]
            CUMULATIVO = 2,
            [Description("Não-cumulativo e cumulativo")]
            AMBOS = 3,
            [Description("Não-cumulativo")]
            COM_INCIDENCIA_NAO_CUMULATIVA = NAO_CUMULATIVO,
            [Description("Não-cumulativo e cumulativo")]
            INCIDENCIA_MISTA = AMBOS,
        }

        /// <summary>
        /// ResponsavelTipo stores this; NENHUM (0) is the value isResponsavelTecnico treats as no
        /// technical responsible.
        /// </summary>
        public enum RESPONSAVEL_TECNICO
        {
            [Description("")]
            NENHUM,
            [Description("Software House Exemplo")]
            MELLETIA,
            [Description("Partner")]
            PARTNER,
            [Description("Personalizado")]
            PERSONALIZADO,
            [Description("")] NAO_UTILIZAR = NENHUM, [Description("Personalizado")] OUTROS = PERSONALIZADO
        }

        public enum TIPO_CONTRIBUICAO_APURADA
        {
            [Description("Aliquota básica")]
            ALIQUOTA_BASICA = 1,
            [Description("Aliquotas específicas - Diferenciada e/ou por unidade medida de produto")]
            ALIQUOTA_ESPECIFICA
        }

        /// <summary>
        /// Values are 1 and 2; TipoEmitente defaults to CARGA_PROPRIA, which is 2.
        /// </summary>
        public enum TIPO_EMITENTE
        {
            [Description("Prestador de serviço de transporte")]
            PRESTADOR_DE_SERVICO = 1,
            [Description("Transportador de Carga Própria")]
            CARGA_PROPRIA
        }
        
        /// <summary>
        /// WEBSERVICE is 1 and TERCEIRO is 2; NfseTipoIntegracao defaults to TERCEIRO.
        /// </summary>
        public enum TIPO_INTEGRACAO_NFSE
        {
            [Description("Webservice")]
            WEBSERVICE = 1,
            [Description("Terceiro")]
            TERCEIRO = 2,
            // MibeVio's NFS-e windows: a third party (PlugNotas) sends the note.
            [Description("Terceiro")] TERCEIROS = TERCEIRO, [Description("Terceiro")] _PLUGNOTAS = TERCEIRO,
            [Description("Webservice")] SERVICO_NFSE = WEBSERVICE
        }

        /// <summary>
        /// Values are 1, 2 and 9, with nothing named between 3 and 8.
        /// </summary>
        public enum TIPO_REGIME_CUMULATIVO
        {
            [Description("Regime de caixa - Escrituração consolidada")]
            REGIME_CAIXA_CONSOLIDADO = 1,
            [Description("Regime de competência- Escrituração consolidada")]
            REGIME_COMPETENCIA_CONSOLIDADA = 2,
            [Description("Regime de competência - Escrituração detalhada")]
            REGIME_COMPETENCIA_DETALHADA = 9,
            [Description("Regime de competência- Escrituração consolidada")]
            SUSPENSIVO_ALIQ_ZERO_ISENTO_NT_MONO_ST = REGIME_COMPETENCIA_CONSOLIDADA,
        }

        /// <summary>
        /// SIMPLES is 1, SIMPLES_EXCESSO_SUBLIMITE 2 and NORMAL 3; OptanteSimples is true only for
        /// 1.
        /// </summary>
        public enum TIPO_REGIME_TRIBUTARIO
        {
            [Description("Simples Nacional")]
            SIMPLES = 1,
            [Description("Simples Nacional, excesso sublimite de receita bruta")]
            SIMPLES_EXCESSO_SUBLIMITE,
            [Description("Regime Normal")]
            NORMAL,
            [Description("Regime Normal")] REGIME_NORMAL = NORMAL
        }

        public enum TIPO_TRANSPORTADOR
        {
            [Description("")]
            NONE,
            [Description("ETC")]
            ETC,
            [Description("TAC")]
            TAC,
            [Description("CTC")]
            CTC
        }

        /// <summary>
        /// Compile-time constants for the technical-responsible identification; as const strings
        /// they are copied into any caller that reads them.
        /// </summary>
        public const string RT_MELLETIA_APLICACAO = "E-TRADE";
        public const string RT_MELLETIA_NOME = "SOFTWARE HOUSE EXEMPLO LTDA";
        public const string RT_MELLETIA_CNPJ = "00000000000000";
        public const string RT_MELLETIA_EMAIL = "suporte@softwarehouse.example";
        public const string RT_MELLETIA_FONE = "0000000000";
        /// <summary>
        /// A relative folder with a backslash on both sides, shaped to be appended to a base
        /// directory path.
        /// </summary>
        public const string XmlBackupDirectory = @"\XmlBackup\";

        /// <summary>
        /// Instance field keyed by UF, so each Filial carries its own copy; getIdCsrtMelleTiaByUf
        /// reads it with the default case-sensitive comparer, so "rj" does not match "RJ".
        /// </summary>
        public Dictionary<string, int> dictIdCsrtVrSys = new Dictionary<string, int>() { { "RJ", 1 }, { "SP", 2 }, { "MG", 3 } };
        /// <summary>
        /// Same UF keys as the dictionary above, read by getCsrtMelleTiaByUf; the two must be kept
        /// in step when a UF is added.
        /// </summary>
        public Dictionary<string, string> dictCsrtVrSys = new Dictionary<string, string>() { { "RJ", "CSRT_RJ_PLACEHOLDER" }, { "SP", "CSRT_SP_PLACEHOLDER" }, { "MG", "CSRT_MG_PLACEHOLDER" } };

        /// <summary>
        /// Key of the branch; isValid rejects 0, which is also the constructor default.
        /// </summary>
        [DataMember]
        public int Codigo { get; set; }
        [DataMember]
        public string Nome { get; set; }
        public int Sequencia { get; set; }
        public string Fantasia { get; set; }
        public string Razao { get; set; }
        public string CNPJ { get; set; }
        public string Tipo_IE { get; set; }
        public string Inscricao_Estadual { get; set; }
        public string Inscricao_Municipal { get; set; }
        public int Integracao { get; set; }
        public string Endereco { get; set; }
        public string Num { get; set; }
        public string Comp { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        /// <summary>
        /// Two-letter state code used as a key for the CSRT dictionaries, the SVC contingency lists
        /// and isNFe_Assincrona, all by exact, case-sensitive match.
        /// </summary>
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Contato { get; set; }
        public string Telefone { get; set; }
        public bool Liberacao_Data { get; set; }
        public decimal Simples_Perc_Aprov { get; set; }
        public short Carencia { get; set; }
        public decimal Juros { get; set; }
        public decimal Multa { get; set; }
        public decimal Desconto { get; set; }
        public string NFe_Cert_Nome { get; set; }
        public string NFe_Cert_Serie { get; set; }
        /// <summary>
        /// Compared by date only in diferencaValidadeCertificadoAvisoDias; the time of day is
        /// ignored.
        /// </summary>
        public DateTime NFe_Cert_Validade { get; set; }
        public int NFe_Serie { get; set; }
        public int NFe_Modelo { get; set; }
        public int NFe_Numero { get; set; }
        public int NFe_Ambiente { get; set; }
        public int NFCe_Serie { get; set; }
        public int NFCe_Modelo { get; set; }
        public int NFCe_Numero { get; set; }
        public int NFCe_Ambiente { get; set; }
        public int NFCe_Cod_Seq { get; set; }
        /// <summary>
        /// Empty by default; nothing in this class checks it.
        /// </summary>
        public string NFCe_Token { get; set; }
        public int NFCe_Tam_QrCode { get; set; }
        /// <summary>
        /// Expected to hold one of the exact texts tested by the isPriorizar* methods ("Codigo",
        /// "Codigo_EAN", "Codigo_Fabricante1" or "Codigo_Fabricante2"); any other text makes all
        /// four return false.
        /// </summary>
        public string PriorizarCodigo { get; set; }
        public int NFCe_ModeloImpressao { get; set; }
        public string Email { get; set; }
        public string Contador_Nome { get; set; }
        public string Contador_Email { get; set; }
        public string Contador_Email2 { get; set; }
        public Cidades Cidades { get; set; }
        /// <summary>
        /// Raw image bytes; an empty array makes getLogo return a blank bitmap instead of decoding.
        /// </summary>
        public byte[] Logo { get; set; }
        /// <summary>
        /// Holds encrypted text; read and write the plain password through CryptoSenhaBridge.
        /// </summary>
        public string Senha_Bridge { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public bool Bot_Ativo { get; set; }
        /// <summary>
        /// Stores a BOT_PERIODO value as int.
        /// </summary>
        public int Bot_Periodo { get; set; }
        /// <summary>
        /// Stores a BOT_COMPORTAMENTO value as int.
        /// </summary>
        public int Bot_Comportamento { get; set; }
        public string Email_CC { get; set; }
        public string Contador_Email3 { get; set; }
        public string Contador_Email4 { get; set; }
        public int Calculo_Custo { get; set; }
        public bool Ativar_TEF { get; set; }
        public string Caminho_TEF { get; set; }
        public string Registro_Certificacao { get; set; }
        public bool NFe_SSL { get; set; }
        public int Ultimo_Codigo_OS { get; set; }
        public int Ind_Atividade { get; set; }
        public int Ind_Perfil { get; set; }
        public string Nome_Contador { get; set; }
        public string CPF_Contador { get; set; }
        public string CNPJ_Contador { get; set; }
        public string CRC_Contador { get; set; }
        public string CEP_Contador { get; set; }
        public string Endereco_Contador { get; set; }
        public string Numero_Contador { get; set; }
        public string Complemento_Contador { get; set; }
        public string Bairro_Contador { get; set; }
        public string Telefone_Contador { get; set; }
        public string Email_Contador { get; set; }
        public string Cidade_Contador { get; set; }
        public string UF_Contador { get; set; }
        public int Fuso_Horario { get; set; }
        public bool NFeTSL12 { get; set; }
        public int CodIncidenciaTrib { get; set; }
        public int NaturezaPessoaJuridica { get; set; }
        public int TipoContribuicaoApurada { get; set; }
        public int MDFe_Serie { get; set; }
        public int MDFe_Modelo { get; set; }
        public int MDFe_Numero { get; set; }
        public int MDFe_Ambiente { get; set; }
        public int TipoEmitente { get; set; }
        public int TipoTransportador { get; set; }
        public int ModeloTEF { get; set; }
        /// <summary>
        /// XmlPathBackup and XmlBackupUrl both default to empty text in the constructor.
        /// </summary>
        public string XmlPathBackup { get; set; }
        public string XmlBackupUrl { get; set; }
        public bool ForcarEnvioLink { get; set; }
        public int CFeModeloEquipamento { get; set; }
        public int CFeNumeroSessaoSat { get; set; }
        public string CFeCodigoAtivacao { get; set; }
        public int CFeNumero { get; set; }
        public int CFeSerie { get; set; }
        public string CFeCodigoVinculacaoSat { get; set; }
        public int CFeTamQrCode { get; set; }
        public int CFeModeloImpressao { get; set; }
        /// <summary>
        /// Stores a RESPONSAVEL_TECNICO value as int.
        /// </summary>
        public int ResponsavelTipo { get; set; }
        public string ResponsavelCnpj { get; set; }
        public string ResponsavelNome { get; set; }
        public string ResponsavelEmail { get; set; }
        public string ResponsavelFone { get; set; }
        public int ResponsavelIdCsrt { get; set; }
        public string ResponsavelCsrt { get; set; }
        public int TimeoutEnvioNota { get; set; }
        public int ModoEnvioNfe { get; set; }
        public int ModoEnvioMdfe { get; set; }
        public string CfeVersaoLayout { get; set; }
        public string CnpjSoftwareHouse { get; set; }
        public int RegimeTributario { get; set; }
        public int NfeUltimoNsu { get; set; }
        public string TokenConsultaClienteApi { get; set; }
        public string TokenApiStock { get; set; }
        public bool SincronizarMoedaCotacao { get; set; }
        public Guid CompanyTokenMercos { get; set; }
        public LayoutImpressao LayoutImpressaoNfce { get; set; }
        /// <summary>
        /// Pass-through to the layout object, so it throws NullReferenceException if
        /// LayoutImpressaoNfce has been set to null; the constructor creates a fresh
        /// LayoutImpressao so a new Filial is safe to read.
        /// </summary>
        public Guid LayoutImpressaoNfce__Ide { get => LayoutImpressaoNfce.Ide; set => LayoutImpressaoNfce.Ide = value; }
        public LayoutImpressao LayoutImpressaoCfe { get; set; }
        /// <summary>
        /// Same pass-through as above, for the CF-e layout.
        /// </summary>
        public Guid LayoutImpressaoCfe__Ide { get => LayoutImpressaoCfe.Ide; set => LayoutImpressaoCfe.Ide = value; }
        public LayoutImpressao LayoutImpressaoRecebivel { get; set; }
        /// <summary>
        /// Same pass-through as above, for the receivables layout.
        /// </summary>
        public Guid LayoutImpressaoRecebivel__Ide { get => LayoutImpressaoRecebivel.Ide; set => LayoutImpressaoRecebivel.Ide = value; }

        public int IdLocalScanntech { get; set; }

        public bool BotZiparArquivos { get; set; }
        public int BotVerificaPendencias { get; set; }
        public decimal ValorMinimoDescontoVenda { get; set; }
        public int OperacaoMercos__Codigo { get; set; }

        public string NfseUsuario { get; set; }
        /// <summary>
        /// Holds encrypted text; use CryptoSenhaNfse for the plain value.
        /// </summary>
        public string NfseSenha { get; set; }

        public string NfseIdCertificado { get; set; }
        public string NfseRpsSerie { get; set; }
        public int NfseRpsNumero { get; set; }
        public int NfseRpsLote { get; set; }
        public int NfseTipoIntegracao { get; set; }
        public string NfseTokenTerceiro { get; set; }

        public string EmailComercial { get; set; }
        public string Site { get; set; }
        public string Telefone2 { get; set; }

        /// <summary>
        /// Comma-separated list, parsed by getAutorizadoDefaultDownloadXmlNfe.
        /// </summary>
        public string AutorizadoDefaultDownloadXmlNfe { get; set; }

        /// <summary>
        /// Semicolon-separated list of option numbers, parsed by Inicializacoes.
        /// </summary>
        public string Inicializar { get; set; }

        public int TipoDataRelatorio { get; set; }

        public int AvisoDiasValidadeCertificado { get; set; }

        public string RegimeEspecial { get; set; }
        public string Cnae { get; set; }
        public int Faixa { get; set; }

        public bool AtivaContingenciaFSDA { get; set; }
        
        /// <summary>
        /// Sets defaults so a new Filial can be formatted, printed or validated without null
        /// checks; Cidades is left unset, and Codigo stays 0 so isValid fails until a real branch
        /// is loaded.
        /// </summary>
        public Filial()
        {
            this.Codigo = 0;
            this.Nome = string.Empty;
            this.Sequencia = 0;
            this.Fantasia = string.Empty;
            this.Razao = string.Empty;
            this.CNPJ = string.Empty;
            this.Tipo_IE = string.Empty;
            this.Inscricao_Estadual = string.Empty;
            this.Inscricao_Municipal = string.Empty;
            this.Integracao = 0;
            this.Endereco = string.Empty;
            this.Num = string.Empty;
            this.Comp = string.Empty;
            this.Bairro = string.Empty;
            this.Cidade = string.Empty;
            this.UF = string.Empty;
            this.CEP = string.Empty;
            this.Contato = string.Empty;
            this.Telefone = string.Empty;
            this.Liberacao_Data = false;
            this.Simples_Perc_Aprov = 0.00M;
            this.Carencia = 0;
            this.Juros = 0.00M;
            this.Multa = 0.00M;
            this.Desconto = 0.00M;
            this.NFe_Cert_Nome = string.Empty;
            this.NFe_Cert_Serie = string.Empty;
            this.NFe_Cert_Validade = new DateTime(1900, 1, 1);
            this.NFe_Serie = 1;
            this.NFe_Modelo = 55;
            this.NFe_Numero = 0;
            // Every document type starts in the production environment.
            this.NFe_Ambiente = (int)Entity.Movimento_NFe.AMBIENTE.Producao;
            this.NFCe_Serie = 1;
            this.NFCe_Modelo = 65;
            this.NFCe_Numero = 0;
            this.NFCe_Ambiente = (int)Entity.Movimento_NFe.AMBIENTE.Producao;
            this.NFCe_Cod_Seq = 0;
            this.NFCe_Token = string.Empty;
            this.NFCe_Tam_QrCode = 96;
            this.PriorizarCodigo = string.Empty;
            this.NFCe_ModeloImpressao = (int)MODELO_IMPRESSAO_NFCE.PADRAO;
            this.Email = string.Empty;
            this.Contador_Nome = string.Empty;
            this.Contador_Email = string.Empty;
            this.Contador_Email2 = string.Empty;
            this.Senha_Bridge = string.Empty;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Bot_Ativo = false;
            // INICIO_MES is 0, so the bot period starts as monthly.
            this.Bot_Periodo = BOT_PERIODO.INICIO_MES.toInt();
            this.Bot_Comportamento = BOT_COMPORTAMENTO.NAO_FAZER_NADA.toInt();
            this.Email_CC = string.Empty;
            this.Contador_Email3 = string.Empty;
            this.Contador_Email4 = string.Empty;
            this.Calculo_Custo = 0;
            this.Ativar_TEF = false;
            this.Caminho_TEF = string.Empty;
            this.Registro_Certificacao = string.Empty;
            this.NFe_SSL = false;
            this.Ultimo_Codigo_OS = 0;
            this.Ind_Atividade = INDICADOR_ATIVIDADE_SPED.INDUSTRIAL.toInt();
            this.Ind_Perfil = PERFIL_APRESENTACAO_SPED.PERFIL_A.toInt();
            this.CodIncidenciaTrib = REGIME_INCIDENCIA_TRIBUTARIA.NAO_CUMULATIVO.toInt();
            this.Nome_Contador = string.Empty;
            this.CPF_Contador = string.Empty;
            this.CNPJ_Contador = string.Empty;
            this.CRC_Contador = string.Empty;
            this.CEP_Contador = string.Empty;
            this.Endereco_Contador = string.Empty;
            this.Numero_Contador = string.Empty;
            this.Complemento_Contador = string.Empty;
            this.Bairro_Contador = string.Empty;
            this.Telefone_Contador = string.Empty;
            this.Email_Contador = string.Empty;
            this.Cidade_Contador = string.Empty;
            this.UF_Contador = string.Empty;
            this.Fuso_Horario = -3;
            this.NFeTSL12 = false;
            this.TipoContribuicaoApurada = TIPO_CONTRIBUICAO_APURADA.ALIQUOTA_BASICA.toInt();
            this.MDFe_Serie = 1;
            this.MDFe_Modelo = 58;
            this.MDFe_Numero = 0;
            this.MDFe_Ambiente = (int)Entity.Movimento_NFe.AMBIENTE.Producao;
            this.TipoEmitente = TIPO_EMITENTE.CARGA_PROPRIA.toInt();
            this.TipoTransportador = TIPO_TRANSPORTADOR.NONE.toInt();
            this.ModeloTEF = 0;
            this.CFeModeloEquipamento = MODELO_SAT.ELGIN.toInt();
            this.CFeNumeroSessaoSat = 0;
            this.CFeCodigoAtivacao = string.Empty;
            this.CFeNumero = 0;
            this.CFeSerie = 0;
            this.CFeCodigoVinculacaoSat = string.Empty;
            this.CFeTamQrCode = 98;
            this.CFeModeloImpressao = (int)MODELO_IMPRESSAO_CFE.COMPLETO;
            this.Logo = new byte[0];
            this.XmlBackupUrl = string.Empty;
            this.XmlPathBackup = string.Empty;
            this.ResponsavelTipo = (int)RESPONSAVEL_TECNICO.NENHUM;
            this.ResponsavelCnpj = string.Empty;
            this.ResponsavelNome = string.Empty;
            this.ResponsavelEmail = string.Empty;
            this.ResponsavelFone = string.Empty;
            this.ResponsavelIdCsrt = 0;
            this.ResponsavelCsrt = string.Empty;
            this.TimeoutEnvioNota = 9999;
            this.ModoEnvioNfe = MODO_DE_ENVIO.SINCRONA.toInt();
            this.ModoEnvioMdfe = MODO_DE_ENVIO.ASSINCRONA.toInt();
            this.CfeVersaoLayout = string.Empty;
            this.CnpjSoftwareHouse = string.Empty;
            this.RegimeTributario = TIPO_REGIME_TRIBUTARIO.SIMPLES.toInt();
            this.NfeUltimoNsu = 0;
            this.TokenConsultaClienteApi = string.Empty;
            this.LayoutImpressaoNfce = new LayoutImpressao();
            this.LayoutImpressaoCfe = new LayoutImpressao();
            this.TokenApiStock = string.Empty;
            this.SincronizarMoedaCotacao = false;
            this.CompanyTokenMercos = Guid.Empty;
            this.LayoutImpressaoRecebivel = new LayoutImpressao();
            this.ValorMinimoDescontoVenda = 0;
            this.BotZiparArquivos = false;
            this.BotVerificaPendencias = 0;
            this.IdLocalScanntech = 0;
            this.OperacaoMercos__Codigo = 0;
            // Chained assignment: all four NFS-e strings receive the same empty text.
            this.NfseIdCertificado = this.NfseRpsSerie = this.NfseSenha = this.NfseUsuario = string.Empty;
            this.NfseRpsNumero = this.NfseRpsLote = 0;
            this.NfseTipoIntegracao = TIPO_INTEGRACAO_NFSE.TERCEIRO.toInt();
            this.NfseTokenTerceiro = string.Empty;
            this.EmailComercial = string.Empty;
            this.Site = string.Empty;
            this.Telefone2 = string.Empty;
            this.AutorizadoDefaultDownloadXmlNfe = string.Empty;
            this.Inicializar = string.Empty;
            // An empty list rather than null lets FilialSocioOnlyAtivo filter straight away.
            this.FilialSocios = new List<FilialSocio>();
            this.TipoDataRelatorio = Entity.Movimento_NFe.TIPO_DATA_RELATORIO.DATA_AUTORIZACAO.toInt();
            this.AvisoDiasValidadeCertificado = 7;
            this.RegimeEspecial = string.Empty;
            this.Cnae = string.Empty;
            this.Faixa = 0;
            this.AtivaContingenciaFSDA = false;
        }

        /// <summary>
        /// Guard for callers that need a loaded branch; it throws ExceptionFP whenever Codigo is 0.
        /// </summary>
        public void isValid()
        {
            if (this.Codigo.isZero()) throw new ExceptionFP("Filial inválida.");
        }

        /// <summary>
        /// Looks the UF up in dictIdCsrtVrSys and falls back to 0 for any UF missing from it,
        /// including an empty UF.
        /// </summary>
        public int getIdCsrtMelleTiaByUf()
        {
            if (this.dictIdCsrtVrSys.ContainsKey(this.UF)) return this.dictIdCsrtVrSys[this.UF];
            return 0;
        }

        public List<FilialSocio> FilialSocios { get; set; }

        /// <summary>
        /// Filters FilialSocios through onlyAtivos on each call, so changes to the list show up
        /// immediately.
        /// </summary>
        public List<FilialSocio> FilialSocioOnlyAtivo() { return this.FilialSocios.onlyAtivos(); }

        /// <summary>
        /// Same lookup as getIdCsrtMelleTiaByUf, but returns an empty string for UFs not in
        /// dictCsrtVrSys.
        /// </summary>
        public string getCsrtMelleTiaByUf()
        {
            if (dictCsrtVrSys.ContainsKey(this.UF)) return dictCsrtVrSys[this.UF];
            return string.Empty;
        }

        /// <summary>
        /// Splits Inicializar on ';', so "1;3" gives ["1", "3"]; an empty Inicializar gives one
        /// empty entry, not an empty list. The setter joins back with ';', so assigning a list
        /// rewrites the stored text.
        /// </summary>
        public List<string> Inicializacoes
        {
            get => Inicializar.Split(';').ToList();
            set => Inicializar = string.Join(";", value);
        }

        /// <summary>
        /// Each isInicializar* check turns the option's enum value into its decimal text and looks
        /// for an exact list entry, so option 1 is not matched by a stored "10".
        /// </summary>
        public bool isInicializarBot() => Inicializacoes.Contains(Entity.Enumerators.ConfiguracaoEnumerators.FilialEnumerators.OpcaoInicializar.Bot.toInt().ToString());

        public bool isInicializarConfirmarLiberacao() => Inicializacoes.Contains(Entity.Enumerators.ConfiguracaoEnumerators.FilialEnumerators.OpcaoInicializar.ConfirmarLiberacao.toInt().ToString());

        public bool isInicializarNoticia() => Inicializacoes.Contains(Entity.Enumerators.ConfiguracaoEnumerators.FilialEnumerators.OpcaoInicializar.Noticia.toInt().ToString());

        public bool isInicializarPendenciasInicio() => Inicializacoes.Contains(Entity.Enumerators.ConfiguracaoEnumerators.FilialEnumerators.OpcaoInicializar.PendenciasInicio.toInt().ToString());

        public bool isInicializarGraficoComercial() => Inicializacoes.Contains(Entity.Enumerators.ConfiguracaoEnumerators.FilialEnumerators.OpcaoInicializar.GraficoComercial.toInt().ToString());

        /// <summary>
        /// Exact, case-sensitive comparison; throws if PriorizarCodigo is null.
        /// </summary>
        public bool isPriorizarCodigoFabricante1() => PriorizarCodigo.Equals("Codigo_Fabricante1");

        public bool isPriorizarCodigoFabricante2() => PriorizarCodigo.Equals("Codigo_Fabricante2");

        public bool isPriorizarCodigoEan() => PriorizarCodigo.Equals("Codigo_EAN");

        public bool isPriorizarCodigoPrincipal() => PriorizarCodigo.Equals("Codigo");

        /// <summary>
        /// Decrypts Senha_Bridge on every read; empty or null stored text returns "" without
        /// calling Crypto.
        /// </summary>
        public string CryptoSenhaBridge
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(this.Senha_Bridge)) return Crypto.Descriptografar(this.Senha_Bridge);
                    return "";
                }
                catch
                {
                    // Any decryption failure is replaced by a plain Exception with this message,
                    // and the original exception is not attached.
                    throw new Exception("Senha incorreta");
                }

            }
            set
            {
                // The setter always stores Crypto.Criptografar of the value, so a get after a set
                // returns the plain text again.
                this.Senha_Bridge = Crypto.Criptografar(value);
            }
            
        }

        /// <summary>
        /// Looks in the current user's personal store for a certificate whose SerialNumber exactly
        /// equals NFe_Cert_Serie. With no serial, or no match, it returns an empty X509Certificate2
        /// instead of null, so callers must test the result rather than compare with null.
        /// </summary>
        public X509Certificate2 getCertificado()
        {
            X509Certificate2 oCertificado = new X509Certificate2();
            if (!string.IsNullOrEmpty(this.NFe_Cert_Serie))
            {
                X509Store sCertificados = new X509Store("MY", StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open fail rather than create the store if it is absent.
                sCertificados.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection cCertificados = sCertificados.Certificates;
                // FindByTimeValid with validOnly true keeps only certificates valid now that also
                // pass chain validation, so an expired or untrusted certificate with a matching
                // serial is skipped.
                foreach (X509Certificate2 x in cCertificados.Find(X509FindType.FindByTimeValid, DateTime.Now, true))
                {
                    if (this.NFe_Cert_Serie.Equals(x.SerialNumber))
                    {
                        oCertificado = x;
                        break;
                    }
                }
            }
            return oCertificado;
        }

        public string getCodigo_SistemaNF
        {
            get
            {
                // Pads Codigo to at least two digits and appends a fixed suffix: Codigo 5 gives
                // "056664", and Codigo 123 gives "1236664".
                return Codigo.ToString("00") + "6664";
            }

            // The empty private setter means assignments inside the class are silently ignored.
            private set
            {
            }
        }

        /// <summary>
        /// Returns the stored environment for NF-e, NFC-e and MDF-e. For NFS-e nothing is stored:
        /// the value comes from Login.get.DebugMode, giving homologation when debugging and
        /// production otherwise. Any other model returns 0.
        /// </summary>
        public int getNFe_Ambiente(Movimento_NFe.MODELO tipo_doc)
        {
            if (tipo_doc == Movimento_NFe.MODELO.NFe) return this.NFe_Ambiente;
            else if (tipo_doc == Movimento_NFe.MODELO.NFCe) return this.NFCe_Ambiente;
            else if (tipo_doc == Movimento_NFe.MODELO.MDFE) return this.MDFe_Ambiente;
            else if (tipo_doc.Equals(Entity.Movimento_NFe.MODELO.NFSe)) return Login.get.DebugMode ? Movimento_NFe.AMBIENTE.Homologacao.toInt() : Movimento_NFe.AMBIENTE.Producao.toInt();
            return 0;
        }
        public string getNFCe_Ambiente_Desc()
        {
            // Casts the stored int back to AMBIENTE and returns that value's Description text.
            return ((Movimento_NFe.AMBIENTE)this.NFCe_Ambiente).toStringDescription();
        }
        public string getNFe_Ambiente_Desc()
        {
            return ((Movimento_NFe.AMBIENTE)this.NFe_Ambiente).toStringDescription();
        }
        public string getMDFe_Ambiente_Desc()
        {
            return ((Movimento_NFe.AMBIENTE)this.MDFe_Ambiente).toStringDescription();
        }

        public string getFormatCNPJ()
        {
            // Strips mask characters, so "00.000.000/0000-00" becomes "00000000000000"; other
            // characters, spaces included, are kept.
            return this.CNPJ.Replace(".", "").Replace("-", "").Replace("/", "").Replace(",", "");
        }
        
        /// <summary>
        /// Removes the same characters as getFormatCNPJ plus underscores and spaces, which covers a
        /// mask that has not been fully filled.
        /// </summary>
        public string getFormatInscricaoMunicipal() => this.Inscricao_Municipal.Replace(".", "").Replace("-", "").Replace("/", "").Replace(",", "").Replace("_", "").Replace(" ", "");

        public string getFormatInscricaoEstadual()
        {
            // Unlike the CNPJ and municipal versions, '/' is kept here.
            return this.Inscricao_Estadual.Replace(".", "").Replace("-", "").Replace(",", "");
        }

        public string getFormatTelefone()
        {
            // "(00) 0000-0000" becomes "0000000000"; a '+' or '.' would remain.
            return this.Telefone.Replace("(", "").Replace(")", "").Replace(" ", "").Replace("-", "");
        }

        public string getFormatCEP()
        {
            // Only the hyphen is removed, so "00000-000" becomes "00000000".
            return this.CEP.Replace("-", "");
        }

        /// <summary>
        /// Static and mutable, so it is shared by every Filial and any change affects all
        /// instances. getTipoContingenciaSVC tests only this list.
        /// </summary>
        public static List<string> listaUfSVCAN = new List<string>() { "AC", "AL", "AP", "DF", "ES", "MG", "PA",
                                                                      "PB", "RJ", "RN", "RO", "RR", "RS", "SC",
                                                                      "SE", "SP", "TO" };

        /// <summary>
        /// Kept beside listaUfSVCAN, but getTipoContingenciaSVC does not consult it: any UF outside
        /// listaUfSVCAN already yields SVCRS.
        /// </summary>
        public static List<string> listaUfSVCRS = new List<string>() { "AM", "BA", "CE", "GO", "MA", "MS", "MT",
                                                                      "PE", "PI", "PR" };

        /// <summary>
        /// A null or empty Logo gives a new blank 100x90 bitmap on every read; otherwise the bytes
        /// are decoded through toImage.
        /// </summary>
        public Image getLogo => Logo == null || !Logo.Length.isGreaterThanZero() ? new Bitmap(100, 90) : Logo.toImage();
        
        public void setLogo(Image value)
        {
            // Replaces Logo with the image's bytes, so a later getLogo decodes a new Image instead
            // of returning this instance.
            this.Logo = value.toByteArray();
        }

        public string getFormatNome 
        {
            get 
            {
                // Codigo 3 with Nome "Centro" gives "3 - Filial Centro".
                return Codigo.ToString() + " - Filial " + Nome;
            }
            private set
            { 
            } 
        }

        public bool isNFe_Assincrona 
        { 
            get 
            {
                // True only for the exact texts "SP" and "BA", whatever ModoEnvioNfe holds; a new
                // list is built on each read.
                return new List<string>() { "SP", "BA" }.Contains(this.UF);
            }
        }

        /*
         * Até 28/04/2019 ResponsavelTipo poderá estar preenchido opcionalmente    
         * A partir do dia 29/04/2019 ResponsavelTipo deverá ser preechido obrigatoriamente  
         */
        public bool isResponsavelTecnico
        {
            // False whenever ResponsavelTipo is NENHUM. Otherwise true when NFe_Ambiente is 2, or
            // when it is 1 and today's date has reached the cut-off date written in the code. Any
            // other environment value gives false.
            get => !this.ResponsavelTipo.Equals(Filial.RESPONSAVEL_TECNICO.NENHUM.toInt()) && ((this.NFe_Ambiente.Equals(2) || (this.NFe_Ambiente.Equals(1) && DateTime.Now.Date >= new DateTime(2019, 4, 29))));
        }

        /// <summary>
        /// Needs a certificate serial and a non-zero warning window; then it is true when the days
        /// left are at most the window. With a window of 7, 10 days left gives false, 5 gives true,
        /// and an already expired certificate gives a negative count and so true. Setting
        /// AvisoDiasValidadeCertificado to 0 turns the warning off.
        /// </summary>
        public bool isCertificadoNaValidadeComAviso() => NFe_Cert_Serie.isNotEmpty() && AvisoDiasValidadeCertificado.isNotZero() &&  diferencaValidadeCertificadoAvisoDias() <= AvisoDiasValidadeCertificado;
        /// <summary>
        /// Date-only subtraction: a certificate valid until tomorrow gives 1, today gives 0, and
        /// yesterday gives -1.
        /// </summary>
        public int diferencaValidadeCertificadoAvisoDias() => (NFe_Cert_Validade.Date - DateTime.Now.Date).TotalDays.toInt();

        /// <summary>
        /// SIMPLES_EXCESSO_SUBLIMITE counts as not optante, since only value 1 matches.
        /// </summary>
        public bool OptanteSimples { get => RegimeTributario.Equals(TIPO_REGIME_TRIBUTARIO.SIMPLES.toInt()); }

        /// <summary>
        /// Collects the four accountant addresses and then Email_CC, in that order, through
        /// addIfNotEmpty; Email and Email_Contador are not part of it, and no de-duplication is
        /// done here.
        /// </summary>
        public List<string> getDestinatariosForElastic() 
        {
            List<string> toReturn = new List<string>();
            toReturn.addIfNotEmpty(this.Contador_Email);
            toReturn.addIfNotEmpty(this.Contador_Email2);
            toReturn.addIfNotEmpty(this.Contador_Email3);
            toReturn.addIfNotEmpty(this.Contador_Email4);
            toReturn.addIfNotEmpty(this.Email_CC);
            return toReturn;
        }

        /// <summary>
        /// Razao is returned as it is when Fantasia is empty, so the result may still be empty.
        /// </summary>
        public string getFantasiaOrRazao() => this.Fantasia.isEmpty() ? Razao : this.Fantasia;

        /// <summary>
        /// Same pattern as CryptoSenhaBridge over NfseSenha; the error message differs only by its
        /// final period.
        /// </summary>
        public string CryptoSenhaNfse
        {
            get
            {
                try
                {
                    return this.NfseSenha.isNotEmpty() ? Crypto.Descriptografar(this.NfseSenha) : string.Empty;
                }
                catch
                {
                    throw new Exception("Senha incorreta.");
                }

            }
            set
            {
                this.NfseSenha = Crypto.Criptografar(value);
            }

        }

        public List<string> getAutorizadoDefaultDownloadXmlNfe 
        {
            get 
            {
                // Splits on commas without trimming, so "a, b" gives ["a", " b"]; an empty value
                // gives an empty list, unlike Inicializacoes.
                return this.AutorizadoDefaultDownloadXmlNfe.isEmpty() ? new List<string>() : this.AutorizadoDefaultDownloadXmlNfe.Split(',').ToList();
            }
        }


        public string getEndereco_Completo 
        { 
            // Number and complement get a comma prefix only when filled, but the separating spaces
            // are always added: Endereco "Rua A", Num "10", empty Comp gives "Rua A ,  10 ", and
            // all three empty give two spaces.
            get => this.Endereco + " " + (this.Num.isEmpty() ? string.Empty : ",  " + this.Num) + " " + 
                                    (this.Comp.isEmpty() ? string.Empty : ",  " + this.Comp); 
        }

        public string getEnderecoWithCidadeAndUf
        {
            get
            {
                // Each part adds its dash prefix only when filled, while the joining spaces are
                // always present, so the text can contain doubled spaces; Bairro "Centro", Cidade
                // "X" and UF "SP" add "- Centro  - X - SP" after the street part.
                return (this.getEndereco_Completo.isEmpty() ? string.Empty : this.getEndereco_Completo) + " "
                     + (this.Bairro.isEmpty() ? string.Empty : "- " + this.Bairro) + " "
                     + (this.Cidade.isEmpty() ? string.Empty : " - " + this.Cidade) + " "
                     + (this.UF.isEmpty() ? string.Empty : "- " + this.UF);
            }
        }

        /// <summary>
        /// UFs in listaUfSVCAN map to ContingenciaSVCAN; every other UF, including an empty or
        /// lowercase one, falls through to ContingenciaSVCRS.
        /// </summary>
        public int getTipoContingenciaSVC() => listaUfSVCAN.Contains(this.UF) ? Movimento_NFe.TIPO_EMISSAO.ContingenciaSVCAN.toInt() 
                                                                              : Movimento_NFe.TIPO_EMISSAO.ContingenciaSVCRS.toInt();
    }
}
