/*
 * Builds one comma-separated text fragment that lists every column of the Filial record for an
 * update, by asking SqlFilter for one entry per property of this partial FilialCoreDR class. Each
 * property is passed as a parameterless lambda such as ()=>Codigo rather than as a value or a name
 * string, so SqlFilter receives the property reference itself and decides what text to produce for
 * it. This part of the class holds no state; it only overrides allUpdateValues from
 * DataRecord<Filial>, and the base class or its callers decide when the fragment is requested and
 * where it is placed.
 */
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data.Common;

using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;

namespace DALCore.DataRecords
{
    using Entity;
    public partial class FilialCoreDR : DataRecord<Filial>
    {
	    /// <summary>
	    /// Rebuilds the whole fragment on every call by string concatenation, with no caching, so
	    /// the text reflects whatever SqlFilter.equalOnlyField returns at that moment for each
	    /// property. Entries appear in exactly the order written below, one per property, and
	    /// nothing is skipped or filtered here, so every listed property contributes an entry on
	    /// every call. A property that exists on the class but is not named in this list never
	    /// appears in the result.
	    /// </summary>
	    public override string allUpdateValues() {
	// Each verbatim piece @"..." carries a line break, the indentation and, except for the last
	// one, a trailing comma, so the result starts with a newline and ends with a newline plus
	// spaces after the final entry. For example, with only Codigo and Nome listed, the text would
	// be a newline, the indentation, the Codigo entry, a comma, a newline, the indentation, the
	// Nome entry, a newline and spaces. When adding a property after AtivaContingenciaFSDA, put a
	// comma after that entry, because the final entry has none and a missing or extra comma
	// changes the list.
	return @"
                    "+SqlFilter.equalOnlyField(()=>Codigo)+@",
                    "+SqlFilter.equalOnlyField(()=>Nome)+@",
                    "+SqlFilter.equalOnlyField(()=>Sequencia)+@",
                    "+SqlFilter.equalOnlyField(()=>Fantasia)+@",
                    "+SqlFilter.equalOnlyField(()=>Razao)+@",
                    "+SqlFilter.equalOnlyField(()=>CNPJ)+@",
                    "+SqlFilter.equalOnlyField(()=>Tipo_IE)+@",
                    "+SqlFilter.equalOnlyField(()=>Inscricao_Estadual)+@",
                    "+SqlFilter.equalOnlyField(()=>Inscricao_Municipal)+@",
                    "+SqlFilter.equalOnlyField(()=>Integracao)+@",
                    "+SqlFilter.equalOnlyField(()=>Endereco)+@",
                    "+SqlFilter.equalOnlyField(()=>Num)+@",
                    "+SqlFilter.equalOnlyField(()=>Comp)+@",
                    "+SqlFilter.equalOnlyField(()=>Bairro)+@",
                    "+SqlFilter.equalOnlyField(()=>Cidade)+@",
                    "+SqlFilter.equalOnlyField(()=>UF)+@",
                    "+SqlFilter.equalOnlyField(()=>CEP)+@",
                    "+SqlFilter.equalOnlyField(()=>Contato)+@",
                    "+SqlFilter.equalOnlyField(()=>Telefone)+@",
                    "+SqlFilter.equalOnlyField(()=>Liberacao_Data)+@",
                    "+SqlFilter.equalOnlyField(()=>Simples_Perc_Aprov)+@",
                    "+SqlFilter.equalOnlyField(()=>Carencia)+@",
                    "+SqlFilter.equalOnlyField(()=>Juros)+@",
                    "+SqlFilter.equalOnlyField(()=>Multa)+@",
                    "+SqlFilter.equalOnlyField(()=>Desconto)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Cert_Nome)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Cert_Serie)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Cert_Validade)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Serie)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Modelo)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Numero)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_Ambiente)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Serie)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Modelo)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Numero)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Ambiente)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Cod_Seq)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Token)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_Tam_QrCode)+@",
                    "+SqlFilter.equalOnlyField(()=>PriorizarCodigo)+@",
                    "+SqlFilter.equalOnlyField(()=>NFCe_ModeloImpressao)+@",
                    "+SqlFilter.equalOnlyField(()=>Email)+@",
                    "+SqlFilter.equalOnlyField(()=>Contador_Nome)+@",
                    "+SqlFilter.equalOnlyField(()=>Contador_Email)+@",
                    "+SqlFilter.equalOnlyField(()=>Contador_Email2)+@",
                    "+SqlFilter.equalOnlyField(()=>Senha_Bridge)+@",
                    "+SqlFilter.equalOnlyField(()=>Data_Alteracao)+@",
                    "+SqlFilter.equalOnlyField(()=>Bot_Ativo)+@",
                    "+SqlFilter.equalOnlyField(()=>Bot_Periodo)+@",
                    "+SqlFilter.equalOnlyField(()=>Bot_Comportamento)+@",
                    "+SqlFilter.equalOnlyField(()=>Email_CC)+@",
                    "+SqlFilter.equalOnlyField(()=>Contador_Email3)+@",
                    "+SqlFilter.equalOnlyField(()=>Contador_Email4)+@",
                    "+SqlFilter.equalOnlyField(()=>Calculo_Custo)+@",
                    "+SqlFilter.equalOnlyField(()=>Ativar_TEF)+@",
                    "+SqlFilter.equalOnlyField(()=>Caminho_TEF)+@",
                    "+SqlFilter.equalOnlyField(()=>Registro_Certificacao)+@",
                    "+SqlFilter.equalOnlyField(()=>NFe_SSL)+@",
                    "+SqlFilter.equalOnlyField(()=>Nome_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>CPF_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>CNPJ_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>CRC_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>CEP_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Endereco_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Numero_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Complemento_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Bairro_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Telefone_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Email_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Cidade_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>UF_Contador)+@",
                    "+SqlFilter.equalOnlyField(()=>Fuso_Horario)+@",
                    "+SqlFilter.equalOnlyField(()=>NFeTSL12)+@",
                    "+SqlFilter.equalOnlyField(()=>Ind_Atividade)+@",
                    "+SqlFilter.equalOnlyField(()=>Ind_Perfil)+@",
                    "+SqlFilter.equalOnlyField(()=>CodIncidenciaTrib)+@",
                    "+SqlFilter.equalOnlyField(()=>NaturezaPessoaJuridica)+@",
                    "+SqlFilter.equalOnlyField(()=>TipoContribuicaoApurada)+@",
                    "+SqlFilter.equalOnlyField(()=>MDFe_Serie)+@",
                    "+SqlFilter.equalOnlyField(()=>MDFe_Modelo)+@",
                    "+SqlFilter.equalOnlyField(()=>MDFe_Numero)+@",
                    "+SqlFilter.equalOnlyField(()=>MDFe_Ambiente)+@",
                    "+SqlFilter.equalOnlyField(()=>TipoEmitente)+@",
                    "+SqlFilter.equalOnlyField(()=>TipoTransportador)+@",
                    "+SqlFilter.equalOnlyField(()=>ModeloTEF)+@",
                    "+SqlFilter.equalOnlyField(()=>XmlBackupUrl)+@",
                    "+SqlFilter.equalOnlyField(()=>XmlPathBackup)+@",
                    "+SqlFilter.equalOnlyField(()=>ForcarEnvioLink)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeModeloEquipamento)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeNumeroSessaoSat)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeCodigoAtivacao)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeNumero)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeSerie)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeCodigoVinculacaoSat)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeTamQrCode)+@",
                    "+SqlFilter.equalOnlyField(()=>CFeModeloImpressao)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelTipo)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelCnpj)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelNome)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelEmail)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelFone)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelIdCsrt)+@",
                    "+SqlFilter.equalOnlyField(()=>ResponsavelCsrt)+@",
                    "+SqlFilter.equalOnlyField(()=>TimeoutEnvioNota)+@",
                    "+SqlFilter.equalOnlyField(()=>ModoEnvioNfe)+@",
                    "+SqlFilter.equalOnlyField(()=>ModoEnvioMdfe)+@",
                    "+SqlFilter.equalOnlyField(()=>Ultimo_Codigo_OS)+@",
                    "+SqlFilter.equalOnlyField(()=>CfeVersaoLayout)+@",
                    "+SqlFilter.equalOnlyField(()=>CnpjSoftwareHouse)+@",
                    "+SqlFilter.equalOnlyField(()=>RegimeTributario)+@",
                    "+SqlFilter.equalOnlyField(()=>NfeUltimoNsu)+@",
                    "+SqlFilter.equalOnlyField(()=>TokenConsultaClienteApi)+@",
                    "+SqlFilter.equalOnlyField(()=>LayoutImpressaoNfce__Ide)+@",
                    "+SqlFilter.equalOnlyField(()=>LayoutImpressaoCfe__Ide)+@",
                    "+SqlFilter.equalOnlyField(()=>TokenApiStock)+@",
                    "+SqlFilter.equalOnlyField(()=>SincronizarMoedaCotacao)+@",
                    "+SqlFilter.equalOnlyField(()=>CompanyTokenMercos)+@",
                    "+SqlFilter.equalOnlyField(()=>LayoutImpressaoRecebivel__Ide)+@",
                    "+SqlFilter.equalOnlyField(()=>ValorMinimoDescontoVenda)+@",
                    "+SqlFilter.equalOnlyField(()=>BotZiparArquivos)+@",
                    "+SqlFilter.equalOnlyField(()=>BotVerificaPendencias)+@",
                    "+SqlFilter.equalOnlyField(()=>IdLocalScanntech)+@",
                    "+SqlFilter.equalOnlyField(()=>OperacaoMercos__Codigo)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseUsuario)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseSenha)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseIdCertificado)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseRpsSerie)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseRpsNumero)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseRpsLote)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseTipoIntegracao)+@",
                    "+SqlFilter.equalOnlyField(()=>NfseTokenTerceiro)+@",
                    "+SqlFilter.equalOnlyField(()=>Telefone2)+@",
                    "+SqlFilter.equalOnlyField(()=>EmailComercial)+@",
                    "+SqlFilter.equalOnlyField(()=>Site)+@",
                    "+SqlFilter.equalOnlyField(()=>AutorizadoDefaultDownloadXmlNfe)+@",
                    "+SqlFilter.equalOnlyField(()=>Inicializar)+@",
                    "+SqlFilter.equalOnlyField(()=>TipoDataRelatorio)+@",
                    "+SqlFilter.equalOnlyField(()=>AvisoDiasValidadeCertificado)+@",
                    "+SqlFilter.equalOnlyField(()=>RegimeEspecial)+@",
                    "+SqlFilter.equalOnlyField(()=>Cnae)+@",
                    "+SqlFilter.equalOnlyField(()=>Faixa)+@",
                    "+SqlFilter.equalOnlyField(()=>AtivaContingenciaFSDA)+@"
                    ";
	    }
    }
}
