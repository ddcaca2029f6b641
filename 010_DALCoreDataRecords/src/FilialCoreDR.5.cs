using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data.Common;

using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;

namespace DALCore.DataRecords
{
    using Entity;
    /// <summary>
    /// Maps the branch settings entity to its table. Each public int field stands for one column
    /// and takes its name from that column. A field only gets written on save if it also appears in
    /// allUpdateValues below.
    /// </summary>
    public class FilialCoreDR : DataRecord<Filial>
    {
	    /// <summary>
	    /// Codigo is part of the update list like every other column, so the generated SET text
	    /// also assigns it. Keep that in mind if the key column ever gets special handling.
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
	    /// <summary>
	    /// NFCe_Token, Senha_Bridge, NfseSenha, ResponsavelCsrt and the Token* fields are passed
	    /// through exactly like plain text columns. No separate handling appears in this class.
	    /// </summary>
	    public int NFCe_Token;
	    public int NFCe_Tam_QrCode;
	    public int PriorizarCodigo;
	    public int NFCe_ModeloImpressao;
	    public int Email;
	    public int Contador_Nome;
	    public int Contador_Email;
	    public int Contador_Email2;
	    public int Senha_Bridge;
	    /// <summary>
	    /// Data_Alteracao is written from the record like any other field. Nothing here sets it
	    /// rallenorlly on save.
	    /// </summary>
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
	    /// <summary>
	    /// This field is declared before CFeSerie, but allUpdateValues lists CFeSerie first. The
	    /// update list follows its own hand-written order, not the declaration order, so do not
	    /// assume the two line up by position.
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
	    public int Ultimo_Codigo_OS;
	    public int CfeVersaoLayout;
	    public int CnpjSoftwareHouse;
	    public int RegimeTributario;
	    public int NfeUltimoNsu;
	    public int TokenConsultaClienteApi;
	    /// <summary>
	    /// A double underscore here, and in LayoutImpressaoCfe__Ide, LayoutImpressaoRecebivel__Ide
	    /// and OperacaoMercos__Codigo, is part of the member name. The helper receives the name as
	    /// written, so the underscores must stay as they are.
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
	    /// New columns go after this one. Each new field also needs a matching entry at the end of
	    /// allUpdateValues.
	    /// </summary>
	    public int AtivaContingenciaFSDA;
	    /// <summary>
	    /// Builds the comma-separated column fragment used when the branch settings are updated.
	    /// The list is maintained by hand: a field declared above but missing here is not saved,
	    /// and an entry here must name a declared field or the file will not compile.
	    /// </summary>
	    public override string allUpdateValues() {
	// Each entry passes a lambda such as ()=>Codigo rather than the field's value, so the helper
	// gets the member itself and can read its name. Renaming a field therefore changes the text
	// produced for it, even though the field's int value is never read here. The verbatim string
	// keeps the line breaks and indentation between entries, which only adds whitespace to the
	// resulting SQL. Every entry ends with a comma except the last one, AtivaContingenciaFSDA.
	// When appending a column, add a comma after that entry and leave none after the new last one;
	// a trailing or missing comma makes the generated statement invalid.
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
