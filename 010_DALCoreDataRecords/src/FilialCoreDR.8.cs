using System.Linq.Expressions;
using Entity;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using DALCore.Databases;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Column map for the Filial table. Each int field stands for one column of the same name
    /// rather than holding data, so renaming a field renames the column that allFields asks the
    /// database for.
    /// </summary>
    public class FilialCoreDR : DataRecord<Filial>
    {
        /// <summary>
        /// Codigo is the first column in the list and is the one the linked records below can be
        /// joined on.
        /// </summary>
        public int Codigo;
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
        /// <summary>
        /// Liberacao_Data and the rate columns that follow (Simples_Perc_Aprov to Desconto) are
        /// mapped as columns only; no conversion or range check happens here, so callers must
        /// handle null and out-of-range values.
        /// </summary>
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
        /// <summary>
        /// NFCe_Cod_Seq and NFCe_Token sit beside the NFC-e series and number; changing the series
        /// or number here does not touch them.
        /// </summary>
        public int NFCe_Cod_Seq;
        public int NFCe_Token;
        public int NFCe_Tam_QrCode;
        public int PriorizarCodigo;
        public int NFCe_ModeloImpressao;
        public int Email;
        public int Contador_Nome;
        public int Contador_Email;
        public int Contador_Email2;
        /// <summary>
        /// Senha_Bridge, NfseSenha, the token columns and ResponsavelCsrt are selected like any
        /// other column, so every query built from allFields returns them.
        /// </summary>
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
        /// <summary>
        /// Declared before Ind_Perfil but listed after it in allFields; see the note on allFields
        /// about reading columns by position.
        /// </summary>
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
        /// <summary>
        /// XmlBackupUrl and XmlPathBackup are separate columns; mapping one does not fill the
        /// other.
        /// </summary>
        public int XmlBackupUrl;
        public int XmlPathBackup;
        public int ForcarEnvioLink;
        public int CFeModeloEquipamento;
        public int CFeNumeroSessaoSat;
        public int CFeCodigoAtivacao;
        public int CFeNumero;
        /// <summary>
        /// Declared before CFeSerie but listed after it in allFields.
        /// </summary>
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
        /// <summary>
        /// Ultimo_Codigo_OS and NfeUltimoNsu hold running counters on the branch row;
        /// read-then-write updates of them need the caller to prevent two writers overwriting each
        /// other.
        /// </summary>
        public int Ultimo_Codigo_OS;
        public int CfeVersaoLayout;
        public int CnpjSoftwareHouse;
        public int RegimeTributario;
        public int NfeUltimoNsu;
        public int TokenConsultaClienteApi;
        /// <summary>
        /// The double underscore in names such as LayoutImpressaoNfce__Ide and
        /// OperacaoMercos__Codigo is part of the member name, so the column name that SqlField.get
        /// produces keeps it as written.
        /// </summary>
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
        /// <summary>
        /// Last column in allFields, written without a trailing comma; a new field added after it
        /// needs a comma placed before it in the list.
        /// </summary>
        public int AtivaContingenciaFSDA;

        /// <summary>
        /// Builds the comma-separated column list for a SELECT, one entry per field, each resolved
        /// by SqlField.get from the field's lambda so the column name follows the member name.
        /// Every field declared above must appear here exactly once, or queries using this list
        /// will not read that column. The order here differs slightly from the declarations
        /// (Ind_Perfil comes before Ind_Atividade, CFeSerie before CFeCodigoVinculacaoSat), so any
        /// code that reads columns by position must follow this list, not the field order.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // The list starts and ends with whitespace and has no trailing comma, so callers can
            // splice it between SELECT and FROM and append further columns only after adding their
            // own comma.
            return @"
                " + SqlField.get(() => Codigo, alias) + @",
                " + SqlField.get(() => Nome, alias) + @",
                " + SqlField.get(() => Sequencia, alias) + @",
                " + SqlField.get(() => Fantasia, alias) + @",
                " + SqlField.get(() => Razao, alias) + @",
                " + SqlField.get(() => CNPJ, alias) + @",
                " + SqlField.get(() => Tipo_IE, alias) + @",
                " + SqlField.get(() => Inscricao_Estadual, alias) + @",
                " + SqlField.get(() => Inscricao_Municipal, alias) + @",
                " + SqlField.get(() => Integracao, alias) + @",
                " + SqlField.get(() => Endereco, alias) + @",
                " + SqlField.get(() => Num, alias) + @",
                " + SqlField.get(() => Comp, alias) + @",
                " + SqlField.get(() => Bairro, alias) + @",
                " + SqlField.get(() => Cidade, alias) + @",
                " + SqlField.get(() => UF, alias) + @",
                " + SqlField.get(() => CEP, alias) + @",
                " + SqlField.get(() => Contato, alias) + @",
                " + SqlField.get(() => Telefone, alias) + @",
                " + SqlField.get(() => Liberacao_Data, alias) + @",
                " + SqlField.get(() => Simples_Perc_Aprov, alias) + @",
                " + SqlField.get(() => Carencia, alias) + @",
                " + SqlField.get(() => Juros, alias) + @",
                " + SqlField.get(() => Multa, alias) + @",
                " + SqlField.get(() => Desconto, alias) + @",
                " + SqlField.get(() => NFe_Cert_Nome, alias) + @",
                " + SqlField.get(() => NFe_Cert_Serie, alias) + @",
                " + SqlField.get(() => NFe_Cert_Validade, alias) + @",
                " + SqlField.get(() => NFe_Serie, alias) + @",
                " + SqlField.get(() => NFe_Modelo, alias) + @",
                " + SqlField.get(() => NFe_Numero, alias) + @",
                " + SqlField.get(() => NFe_Ambiente, alias) + @",
                " + SqlField.get(() => NFCe_Serie, alias) + @",
                " + SqlField.get(() => NFCe_Modelo, alias) + @",
                " + SqlField.get(() => NFCe_Numero, alias) + @",
                " + SqlField.get(() => NFCe_Ambiente, alias) + @",
                " + SqlField.get(() => NFCe_Cod_Seq, alias) + @",
                " + SqlField.get(() => NFCe_Token, alias) + @",
                " + SqlField.get(() => NFCe_Tam_QrCode, alias) + @",
                " + SqlField.get(() => PriorizarCodigo, alias) + @",
                " + SqlField.get(() => NFCe_ModeloImpressao, alias) + @",
                " + SqlField.get(() => Email, alias) + @",
                " + SqlField.get(() => Contador_Nome, alias) + @",
                " + SqlField.get(() => Contador_Email, alias) + @",
                " + SqlField.get(() => Contador_Email2, alias) + @",
                " + SqlField.get(() => Senha_Bridge, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Bot_Ativo, alias) + @",
                " + SqlField.get(() => Bot_Periodo, alias) + @",
                " + SqlField.get(() => Bot_Comportamento, alias) + @",
                " + SqlField.get(() => Email_CC, alias) + @",
                " + SqlField.get(() => Contador_Email3, alias) + @",
                " + SqlField.get(() => Contador_Email4, alias) + @",
                " + SqlField.get(() => Calculo_Custo, alias) + @",
                " + SqlField.get(() => Ativar_TEF, alias) + @",
                " + SqlField.get(() => Caminho_TEF, alias) + @",
                " + SqlField.get(() => Registro_Certificacao, alias) + @",
                " + SqlField.get(() => NFe_SSL, alias) + @",
                " + SqlField.get(() => Nome_Contador, alias) + @",
                " + SqlField.get(() => CPF_Contador, alias) + @",
                " + SqlField.get(() => CNPJ_Contador, alias) + @",
                " + SqlField.get(() => CRC_Contador, alias) + @",
                " + SqlField.get(() => CEP_Contador, alias) + @",
                " + SqlField.get(() => Endereco_Contador, alias) + @",
                " + SqlField.get(() => Numero_Contador, alias) + @",
                " + SqlField.get(() => Complemento_Contador, alias) + @",
                " + SqlField.get(() => Bairro_Contador, alias) + @",
                " + SqlField.get(() => Telefone_Contador, alias) + @",
                " + SqlField.get(() => Email_Contador, alias) + @",
                " + SqlField.get(() => Cidade_Contador, alias) + @",
                " + SqlField.get(() => UF_Contador, alias) + @",
                " + SqlField.get(() => Fuso_Horario, alias) + @",
                " + SqlField.get(() => NFeTSL12, alias) + @",
                " + SqlField.get(() => Ind_Perfil, alias) + @",
                " + SqlField.get(() => Ind_Atividade, alias) + @",
                " + SqlField.get(() => CodIncidenciaTrib, alias) + @",
                " + SqlField.get(() => NaturezaPessoaJuridica, alias) + @",
                " + SqlField.get(() => TipoContribuicaoApurada, alias) + @",
                " + SqlField.get(() => MDFe_Serie, alias) + @",
                " + SqlField.get(() => MDFe_Modelo, alias) + @",
                " + SqlField.get(() => MDFe_Numero, alias) + @",
                " + SqlField.get(() => MDFe_Ambiente, alias) + @",
                " + SqlField.get(() => TipoEmitente, alias) + @",
                " + SqlField.get(() => TipoTransportador, alias) + @",
                " + SqlField.get(() => ModeloTEF, alias) + @",
                " + SqlField.get(() => XmlBackupUrl, alias) + @",
                " + SqlField.get(() => XmlPathBackup, alias) + @",
                " + SqlField.get(() => ForcarEnvioLink, alias) + @",
                " + SqlField.get(() => CFeModeloEquipamento, alias) + @",
                " + SqlField.get(() => CFeNumeroSessaoSat, alias) + @",
                " + SqlField.get(() => CFeCodigoAtivacao, alias) + @",
                " + SqlField.get(() => CFeNumero, alias) + @",
                " + SqlField.get(() => CFeSerie, alias) + @",
                " + SqlField.get(() => CFeCodigoVinculacaoSat, alias) + @",
                " + SqlField.get(() => CFeTamQrCode, alias) + @",
                " + SqlField.get(() => CFeModeloImpressao, alias) + @",
                " + SqlField.get(() => ResponsavelTipo, alias) + @",
                " + SqlField.get(() => ResponsavelCnpj, alias) + @",
                " + SqlField.get(() => ResponsavelNome, alias) + @",
                " + SqlField.get(() => ResponsavelEmail, alias) + @",
                " + SqlField.get(() => ResponsavelFone, alias) + @",
                " + SqlField.get(() => ResponsavelIdCsrt, alias) + @",
                " + SqlField.get(() => ResponsavelCsrt, alias) + @",
                " + SqlField.get(() => TimeoutEnvioNota, alias) + @",
                " + SqlField.get(() => ModoEnvioNfe, alias) + @",
                " + SqlField.get(() => ModoEnvioMdfe, alias) + @",
                " + SqlField.get(() => Ultimo_Codigo_OS, alias) + @",
                " + SqlField.get(() => CfeVersaoLayout, alias) + @",
                " + SqlField.get(() => CnpjSoftwareHouse, alias) + @",
                " + SqlField.get(() => RegimeTributario, alias) + @",
                " + SqlField.get(() => NfeUltimoNsu, alias) + @",
                " + SqlField.get(() => TokenConsultaClienteApi, alias) + @",
                " + SqlField.get(() => LayoutImpressaoNfce__Ide, alias) + @",
                " + SqlField.get(() => LayoutImpressaoCfe__Ide, alias) + @",
                " + SqlField.get(() => TokenApiStock, alias) + @",
                " + SqlField.get(() => SincronizarMoedaCotacao, alias) + @",
                " + SqlField.get(() => CompanyTokenMercos, alias) + @",
                " + SqlField.get(() => LayoutImpressaoRecebivel__Ide, alias) + @",
                " + SqlField.get(() => ValorMinimoDescontoVenda, alias) + @",
                " + SqlField.get(() => BotZiparArquivos, alias) + @",
                " + SqlField.get(() => BotVerificaPendencias, alias) + @",
                " + SqlField.get(() => IdLocalScanntech, alias) + @",
                " + SqlField.get(() => OperacaoMercos__Codigo, alias) + @",
                " + SqlField.get(() => NfseUsuario, alias) + @",
                " + SqlField.get(() => NfseSenha, alias) + @",
                " + SqlField.get(() => NfseIdCertificado, alias) + @",
                " + SqlField.get(() => NfseRpsSerie, alias) + @",
                " + SqlField.get(() => NfseRpsNumero, alias) + @",
                " + SqlField.get(() => NfseRpsLote, alias) + @",
                " + SqlField.get(() => NfseTipoIntegracao, alias) + @",
                " + SqlField.get(() => NfseTokenTerceiro, alias) + @",
                " + SqlField.get(() => Telefone2, alias) + @",
                " + SqlField.get(() => EmailComercial, alias) + @",
                " + SqlField.get(() => Site, alias) + @",
                " + SqlField.get(() => AutorizadoDefaultDownloadXmlNfe, alias) + @",
                " + SqlField.get(() => Inicializar, alias) + @",
                " + SqlField.get(() => TipoDataRelatorio, alias) + @",
                " + SqlField.get(() => AvisoDiasValidadeCertificado, alias) + @",
                " + SqlField.get(() => RegimeEspecial, alias) + @",
                " + SqlField.get(() => Cnae, alias) + @",
                " + SqlField.get(() => Faixa, alias) + @",
                " + SqlField.get(() => AtivaContingenciaFSDA, alias) + @"
                ";
        }

        /// <summary>
        /// Unqualified table name, used where no alias is wanted.
        /// </summary>
        public override string TABLE_NAME { get; } = "Filial";
        /// <summary>
        /// Aliases the table as FilialCoreDR, matching the class name, so column lists built with
        /// that alias resolve against this table.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Filial AS FilialCoreDR";

        /// <summary>
        /// Created together with this record so the city and photo column maps are ready for joins;
        /// each instance carries its own copies.
        /// </summary>
        public CidadesCoreDR CidadesDR = new CidadesCoreDR();
        public Filial_FotoCoreDR Filial_FotoDR = new Filial_FotoCoreDR();
    }
}
