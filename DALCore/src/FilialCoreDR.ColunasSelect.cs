/*
 * Supplies the Filial column list for SELECT statements, along with the table name, its alias and
 * two nested column maps for related records. allFields concatenates one SqlField.get result per
 * column and passes the optional alias through, so a caller can qualify every column at once.
 * Adding a Filial column means adding a matching line to that list, with a comma after every entry
 * except the last. The nested CidadesCoreDR and Filial_FotoCoreDR maps are created by field
 * initializers.
 */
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
    public partial class FilialCoreDR : DataRecord<Filial>
    {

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
        /// <summary>
        /// This field is public and writable, so other code may swap in a different
        /// Filial_FotoCoreDR; the initializer only guarantees a non-null map at construction.
        /// </summary>
        public Filial_FotoCoreDR Filial_FotoDR = new Filial_FotoCoreDR();
    }
}
