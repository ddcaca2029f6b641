/*
 * Defines a data-record type for the Filial entity by deriving from DataRecord<Filial>. It holds
 * one public int field per named item and overrides PK. The fields have no initializers, so each
 * is zero until it is assigned. PK builds its filter from Codigo, which is the only field this
 * class reads itself.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DALCore.DataRecords
{
    public partial class FilialCoreDR : DataRecord<Filial>
    {
        /// <summary>
        /// PK refers to this field by a lambda, so renaming or removing Codigo changes the key
        /// filter that PK produces.
        /// </summary>
        public int Codigo;
        /// <summary>
        /// Every field here is an int, even those whose names suggest text, dates or flags, such as
        /// Nome, Liberacao_Data and Bot_Ativo. Nothing in this class converts between them, so they
        /// keep whatever int they are given.
        /// </summary>
        public int Nome;
        public int Sequencia;
        public int Fantasia;
        public int Razao;
        public int CNPJ;
        public int Tipo_IE;
        public int Inscricao_Estadual;
        public int Inscricao_Municipal;
        public int Integracao;
        public int Endereco;
        public int Num;
        public int Comp;
        public int Bairro;
        public int Cidade;
        public int UF;
        public int CEP;
        public int Contato;
        public int Telefone;
        public int Liberacao_Data;
        public int Simples_Perc_Aprov;
        public int Carencia;
        public int Juros;
        public int Multa;
        public int Desconto;
        public int NFe_Cert_Nome;
        public int NFe_Cert_Serie;
        public int NFe_Cert_Validade;
        public int NFe_Serie;
        public int NFe_Modelo;
        public int NFe_Numero;
        public int NFe_Ambiente;
        public int NFCe_Serie;
        public int NFCe_Modelo;
        public int NFCe_Numero;
        public int NFCe_Ambiente;
        public int NFCe_Cod_Seq;
        public int NFCe_Token;
        public int NFCe_Tam_QrCode;
        public int PriorizarCodigo;
        public int NFCe_ModeloImpressao;
        public int Email;
        public int Contador_Nome;
        public int Contador_Email;
        public int Contador_Email2;
        public int Senha_Bridge;
        public int Data_Alteracao;
        public int Bot_Ativo;
        public int Bot_Periodo;
        public int Bot_Comportamento;
        public int Email_CC;
        public int Contador_Email3;
        public int Contador_Email4;
        public int Calculo_Custo;
        public int Ativar_TEF;
        public int Caminho_TEF;
        public int Registro_Certificacao;
        public int NFe_SSL;
        public int Nome_Contador;
        public int CPF_Contador;
        public int CNPJ_Contador;
        public int CRC_Contador;
        public int CEP_Contador;
        public int Endereco_Contador;
        public int Numero_Contador;
        public int Complemento_Contador;
        public int Bairro_Contador;
        public int Telefone_Contador;
        public int Email_Contador;
        public int Cidade_Contador;
        public int UF_Contador;
        public int Fuso_Horario;
        public int NFeTSL12;
        public int Ind_Atividade;
        public int Ind_Perfil;
        public int CodIncidenciaTrib;
        public int NaturezaPessoaJuridica;
        public int TipoContribuicaoApurada;
        public int MDFe_Serie;
        public int MDFe_Modelo;
        public int MDFe_Numero;
        public int MDFe_Ambiente;
        public int TipoEmitente;
        public int TipoTransportador;
        public int ModeloTEF;
        public int XmlBackupUrl;
        public int XmlPathBackup;
        public int ForcarEnvioLink;
        public int CFeModeloEquipamento;
        public int CFeNumeroSessaoSat;
        public int CFeCodigoAtivacao;
        public int CFeNumero;
        public int CFeCodigoVinculacaoSat;
        public int CFeSerie;
        public int CFeTamQrCode;
        public int CFeModeloImpressao;
        public int ResponsavelTipo;
        public int ResponsavelCnpj;
        public int ResponsavelNome;
        public int ResponsavelEmail;
        public int ResponsavelFone;
        public int ResponsavelIdCsrt;
        public int ResponsavelCsrt;
        public int TimeoutEnvioNota;
        public int ModoEnvioNfe;
        public int ModoEnvioMdfe;
        public int Ultimo_Codigo_OS;
        public int CfeVersaoLayout;
        public int CnpjSoftwareHouse;
        public int RegimeTributario;
        public int NfeUltimoNsu;
        public int TokenConsultaClienteApi;
        public int LayoutImpressaoNfce__Ide;
        public int LayoutImpressaoCfe__Ide;
        public int TokenApiStock;
        public int SincronizarMoedaCotacao;
        public int CompanyTokenMercos;
        public int LayoutImpressaoRecebivel__Ide;
        public int ValorMinimoDescontoVenda;
        public int BotZiparArquivos;
        public int BotVerificaPendencias;
        public int IdLocalScanntech;
        public int OperacaoMercos__Codigo;
        public int NfseUsuario;
        public int NfseSenha;
        public int NfseIdCertificado;
        public int NfseRpsSerie;
        public int NfseRpsNumero;
        public int NfseRpsLote;
        public int NfseTipoIntegracao;
        public int NfseTokenTerceiro;
        public int Telefone2;
        public int EmailComercial;
        public int Site;
        public int AutorizadoDefaultDownloadXmlNfe;
        public int Inicializar;
        public int TipoDataRelatorio;
        public int AvisoDiasValidadeCertificado;
        public int RegimeEspecial;
        public int Cnae;
        public int Faixa;
        public int AtivaContingenciaFSDA;


        /// <summary>
        /// The property is expression-bodied, so equalOnlyField runs again on each read of PK
        /// rather than once per instance. The lambda refers to the Codigo field itself instead of
        /// passing a value captured ahead of time, and the second argument is null.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Codigo, null);
    }
}
