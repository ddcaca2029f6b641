/*
 * Fills the index members of FilialCoreDR, a DataRecord<Filial>, from a SqlDataReader: buildIndex
 * makes one SqlFunction.getIndex<int> call per member and stores the returned value in that
 * member, passing the same reader and alias to every call. buildIndexJoin runs that same step
 * first and then has CidadesDR build its own indexes from the same reader, so one result set
 * serves both records. This part only assigns the members, so a new member needs its own line in
 * buildIndex or it keeps the value it held before.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using DALCore;

namespace DALCore.DataRecords 
{
	public partial class FilialCoreDR : DataRecord<Filial>
	{
		/// <summary>
		/// Overrides the DataRecord&lt;Filial&gt; version. The optional alias defaults to null and
		/// is forwarded unchanged to every lookup, so buildIndex(dr, "f") hands "f" to all of them
		/// while buildIndex(dr) hands null. Calling it again with another reader overwrites every
		/// member listed, because each line assigns a fresh result rather than merging with the old
		/// one.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			// Codigo is the first of 142 independent assignments. Each lambda only reads its own
			// member, and the call runs before the assignment, so any read of the member inside
			// getIndex yields the value left by the previous build.
			Codigo = SqlFunction.getIndex<int>(() => Codigo, dr, alias);
			Nome = SqlFunction.getIndex<int>(() => Nome, dr, alias);
			Sequencia = SqlFunction.getIndex<int>(() => Sequencia, dr, alias);
			Fantasia = SqlFunction.getIndex<int>(() => Fantasia, dr, alias);
			Razao = SqlFunction.getIndex<int>(() => Razao, dr, alias);
			CNPJ = SqlFunction.getIndex<int>(() => CNPJ, dr, alias);
			Tipo_IE = SqlFunction.getIndex<int>(() => Tipo_IE, dr, alias);
			Inscricao_Estadual = SqlFunction.getIndex<int>(() => Inscricao_Estadual, dr, alias);
			Inscricao_Municipal = SqlFunction.getIndex<int>(() => Inscricao_Municipal, dr, alias);
			Integracao = SqlFunction.getIndex<int>(() => Integracao, dr, alias);
			Endereco = SqlFunction.getIndex<int>(() => Endereco, dr, alias);
			Num = SqlFunction.getIndex<int>(() => Num, dr, alias);
			Comp = SqlFunction.getIndex<int>(() => Comp, dr, alias);
			Bairro = SqlFunction.getIndex<int>(() => Bairro, dr, alias);
			Cidade = SqlFunction.getIndex<int>(() => Cidade, dr, alias);
			UF = SqlFunction.getIndex<int>(() => UF, dr, alias);
			CEP = SqlFunction.getIndex<int>(() => CEP, dr, alias);
			Contato = SqlFunction.getIndex<int>(() => Contato, dr, alias);
			Telefone = SqlFunction.getIndex<int>(() => Telefone, dr, alias);
			Liberacao_Data = SqlFunction.getIndex<int>(() => Liberacao_Data, dr, alias);
			Simples_Perc_Aprov = SqlFunction.getIndex<int>(() => Simples_Perc_Aprov, dr, alias);
			Carencia = SqlFunction.getIndex<int>(() => Carencia, dr, alias);
			Juros = SqlFunction.getIndex<int>(() => Juros, dr, alias);
			Multa = SqlFunction.getIndex<int>(() => Multa, dr, alias);
			Desconto = SqlFunction.getIndex<int>(() => Desconto, dr, alias);
			// No statement reads a member set by another, so reordering these lines changes no
			// result unless getIndex itself depends on the order of its calls.
			NFe_Cert_Nome = SqlFunction.getIndex<int>(() => NFe_Cert_Nome, dr, alias);
			NFe_Cert_Serie = SqlFunction.getIndex<int>(() => NFe_Cert_Serie, dr, alias);
			NFe_Cert_Validade = SqlFunction.getIndex<int>(() => NFe_Cert_Validade, dr, alias);
			NFe_Serie = SqlFunction.getIndex<int>(() => NFe_Serie, dr, alias);
			NFe_Modelo = SqlFunction.getIndex<int>(() => NFe_Modelo, dr, alias);
			NFe_Numero = SqlFunction.getIndex<int>(() => NFe_Numero, dr, alias);
			NFe_Ambiente = SqlFunction.getIndex<int>(() => NFe_Ambiente, dr, alias);
			NFCe_Serie = SqlFunction.getIndex<int>(() => NFCe_Serie, dr, alias);
			NFCe_Modelo = SqlFunction.getIndex<int>(() => NFCe_Modelo, dr, alias);
			NFCe_Numero = SqlFunction.getIndex<int>(() => NFCe_Numero, dr, alias);
			NFCe_Ambiente = SqlFunction.getIndex<int>(() => NFCe_Ambiente, dr, alias);
			NFCe_Cod_Seq = SqlFunction.getIndex<int>(() => NFCe_Cod_Seq, dr, alias);
			NFCe_Token = SqlFunction.getIndex<int>(() => NFCe_Token, dr, alias);
			NFCe_Tam_QrCode = SqlFunction.getIndex<int>(() => NFCe_Tam_QrCode, dr, alias);
			PriorizarCodigo = SqlFunction.getIndex<int>(() => PriorizarCodigo, dr, alias);
			NFCe_ModeloImpressao = SqlFunction.getIndex<int>(() => NFCe_ModeloImpressao, dr, alias);
			Email = SqlFunction.getIndex<int>(() => Email, dr, alias);
			Contador_Nome = SqlFunction.getIndex<int>(() => Contador_Nome, dr, alias);
			Contador_Email = SqlFunction.getIndex<int>(() => Contador_Email, dr, alias);
			Contador_Email2 = SqlFunction.getIndex<int>(() => Contador_Email2, dr, alias);
			Senha_Bridge = SqlFunction.getIndex<int>(() => Senha_Bridge, dr, alias);
			Data_Alteracao = SqlFunction.getIndex<int>(() => Data_Alteracao, dr, alias);
			Bot_Ativo = SqlFunction.getIndex<int>(() => Bot_Ativo, dr, alias);
			Bot_Periodo = SqlFunction.getIndex<int>(() => Bot_Periodo, dr, alias);
			Bot_Comportamento = SqlFunction.getIndex<int>(() => Bot_Comportamento, dr, alias);
			Email_CC = SqlFunction.getIndex<int>(() => Email_CC, dr, alias);
			Contador_Email3 = SqlFunction.getIndex<int>(() => Contador_Email3, dr, alias);
			Contador_Email4 = SqlFunction.getIndex<int>(() => Contador_Email4, dr, alias);
			Calculo_Custo = SqlFunction.getIndex<int>(() => Calculo_Custo, dr, alias);
			Ativar_TEF = SqlFunction.getIndex<int>(() => Ativar_TEF, dr, alias);
			Caminho_TEF = SqlFunction.getIndex<int>(() => Caminho_TEF, dr, alias);
			Registro_Certificacao = SqlFunction.getIndex<int>(() => Registro_Certificacao, dr, alias);
			NFe_SSL = SqlFunction.getIndex<int>(() => NFe_SSL, dr, alias);
			Nome_Contador = SqlFunction.getIndex<int>(() => Nome_Contador, dr, alias);
			CPF_Contador = SqlFunction.getIndex<int>(() => CPF_Contador, dr, alias);
			CNPJ_Contador = SqlFunction.getIndex<int>(() => CNPJ_Contador, dr, alias);
			CRC_Contador = SqlFunction.getIndex<int>(() => CRC_Contador, dr, alias);
			CEP_Contador = SqlFunction.getIndex<int>(() => CEP_Contador, dr, alias);
			Endereco_Contador = SqlFunction.getIndex<int>(() => Endereco_Contador, dr, alias);
			Numero_Contador = SqlFunction.getIndex<int>(() => Numero_Contador, dr, alias);
			Complemento_Contador = SqlFunction.getIndex<int>(() => Complemento_Contador, dr, alias);
			Bairro_Contador = SqlFunction.getIndex<int>(() => Bairro_Contador, dr, alias);
			Telefone_Contador = SqlFunction.getIndex<int>(() => Telefone_Contador, dr, alias);
			Email_Contador = SqlFunction.getIndex<int>(() => Email_Contador, dr, alias);
			Cidade_Contador = SqlFunction.getIndex<int>(() => Cidade_Contador, dr, alias);
			UF_Contador = SqlFunction.getIndex<int>(() => UF_Contador, dr, alias);
			Fuso_Horario = SqlFunction.getIndex<int>(() => Fuso_Horario, dr, alias);
			NFeTSL12 = SqlFunction.getIndex<int>(() => NFeTSL12, dr, alias);
			Ind_Perfil = SqlFunction.getIndex<int>(() => Ind_Perfil, dr, alias);
			Ind_Atividade = SqlFunction.getIndex<int>(() => Ind_Atividade, dr, alias);
			CodIncidenciaTrib = SqlFunction.getIndex<int>(() => CodIncidenciaTrib, dr, alias);
			NaturezaPessoaJuridica = SqlFunction.getIndex<int>(() => NaturezaPessoaJuridica, dr, alias);
			TipoContribuicaoApurada = SqlFunction.getIndex<int>(() => TipoContribuicaoApurada, dr, alias);
			// Each result is stored exactly as returned, with no check in this method, so whatever
			// getIndex returns for a column the reader lacks is what the member holds afterwards.
			MDFe_Serie = SqlFunction.getIndex<int>(() => MDFe_Serie, dr, alias);
			MDFe_Modelo = SqlFunction.getIndex<int>(() => MDFe_Modelo, dr, alias);
			MDFe_Numero = SqlFunction.getIndex<int>(() => MDFe_Numero, dr, alias);
			MDFe_Ambiente = SqlFunction.getIndex<int>(() => MDFe_Ambiente, dr, alias);
			TipoEmitente = SqlFunction.getIndex<int>(() => TipoEmitente, dr, alias);
			TipoTransportador = SqlFunction.getIndex<int>(() => TipoTransportador, dr, alias);
			ModeloTEF = SqlFunction.getIndex<int>(() => ModeloTEF, dr, alias);
			XmlBackupUrl = SqlFunction.getIndex<int>(() => XmlBackupUrl, dr, alias);
			XmlPathBackup = SqlFunction.getIndex<int>(() => XmlPathBackup, dr, alias);
			ForcarEnvioLink = SqlFunction.getIndex<int>(() => ForcarEnvioLink, dr, alias);
			CFeModeloEquipamento = SqlFunction.getIndex<int>(() => CFeModeloEquipamento, dr, alias);
			CFeNumeroSessaoSat = SqlFunction.getIndex<int>(() => CFeNumeroSessaoSat, dr, alias);
			CFeCodigoAtivacao = SqlFunction.getIndex<int>(() => CFeCodigoAtivacao, dr, alias);
			CFeNumero = SqlFunction.getIndex<int>(() => CFeNumero, dr, alias);
			CFeSerie = SqlFunction.getIndex<int>(() => CFeSerie, dr, alias);
			CFeCodigoVinculacaoSat = SqlFunction.getIndex<int>(() => CFeCodigoVinculacaoSat, dr, alias);
			CFeTamQrCode = SqlFunction.getIndex<int>(() => CFeTamQrCode, dr, alias);
			CFeModeloImpressao = SqlFunction.getIndex<int>(() => CFeModeloImpressao, dr, alias);
			ResponsavelTipo = SqlFunction.getIndex<int>(() => ResponsavelTipo, dr, alias);
			ResponsavelCnpj = SqlFunction.getIndex<int>(() => ResponsavelCnpj, dr, alias);
			ResponsavelNome = SqlFunction.getIndex<int>(() => ResponsavelNome, dr, alias);
			ResponsavelEmail = SqlFunction.getIndex<int>(() => ResponsavelEmail, dr, alias);
			ResponsavelFone = SqlFunction.getIndex<int>(() => ResponsavelFone, dr, alias);
			ResponsavelIdCsrt = SqlFunction.getIndex<int>(() => ResponsavelIdCsrt, dr, alias);
			ResponsavelCsrt = SqlFunction.getIndex<int>(() => ResponsavelCsrt, dr, alias);
			TimeoutEnvioNota = SqlFunction.getIndex<int>(() => TimeoutEnvioNota, dr, alias);
			ModoEnvioNfe = SqlFunction.getIndex<int>(() => ModoEnvioNfe, dr, alias);
			ModoEnvioMdfe = SqlFunction.getIndex<int>(() => ModoEnvioMdfe, dr, alias);
			Ultimo_Codigo_OS = SqlFunction.getIndex<int>(() => Ultimo_Codigo_OS, dr, alias);
			CfeVersaoLayout = SqlFunction.getIndex<int>(() => CfeVersaoLayout, dr, alias);
			CnpjSoftwareHouse = SqlFunction.getIndex<int>(() => CnpjSoftwareHouse, dr, alias);
			RegimeTributario = SqlFunction.getIndex<int>(() => RegimeTributario, dr, alias);
			NfeUltimoNsu = SqlFunction.getIndex<int>(() => NfeUltimoNsu, dr, alias);
			TokenConsultaClienteApi = SqlFunction.getIndex<int>(() => TokenConsultaClienteApi, dr, alias);
			// Members with double-underscore names follow the same pattern, and nothing here
			// treats them differently; any special handling of such names would have to come from
			// getIndex.
			LayoutImpressaoNfce__Ide = SqlFunction.getIndex<int>(() => LayoutImpressaoNfce__Ide, dr, alias);
			LayoutImpressaoCfe__Ide = SqlFunction.getIndex<int>(() => LayoutImpressaoCfe__Ide, dr, alias);
			TokenApiStock = SqlFunction.getIndex<int>(() => TokenApiStock, dr, alias);
			SincronizarMoedaCotacao = SqlFunction.getIndex<int>(() => SincronizarMoedaCotacao, dr, alias);
			CompanyTokenMercos = SqlFunction.getIndex<int>(() => CompanyTokenMercos, dr, alias);
			LayoutImpressaoRecebivel__Ide = SqlFunction.getIndex<int>(() => LayoutImpressaoRecebivel__Ide, dr, alias);
			ValorMinimoDescontoVenda = SqlFunction.getIndex<int>(() => ValorMinimoDescontoVenda, dr, alias);
			BotZiparArquivos = SqlFunction.getIndex<int>(() => BotZiparArquivos, dr, alias);
			BotVerificaPendencias = SqlFunction.getIndex<int>(() => BotVerificaPendencias, dr, alias);
			IdLocalScanntech = SqlFunction.getIndex<int>(() => IdLocalScanntech, dr, alias);
			OperacaoMercos__Codigo = SqlFunction.getIndex<int>(() => OperacaoMercos__Codigo, dr, alias);
			NfseUsuario = SqlFunction.getIndex<int>(() => NfseUsuario, dr, alias);
			NfseSenha = SqlFunction.getIndex<int>(() => NfseSenha, dr, alias);
			NfseIdCertificado = SqlFunction.getIndex<int>(() => NfseIdCertificado, dr, alias);
			NfseRpsSerie = SqlFunction.getIndex<int>(() => NfseRpsSerie, dr, alias);
			NfseRpsNumero = SqlFunction.getIndex<int>(() => NfseRpsNumero, dr, alias);
			NfseRpsLote = SqlFunction.getIndex<int>(() => NfseRpsLote, dr, alias);
			NfseTipoIntegracao = SqlFunction.getIndex<int>(() => NfseTipoIntegracao, dr, alias);
			NfseTokenTerceiro = SqlFunction.getIndex<int>(() => NfseTokenTerceiro, dr, alias);
			Telefone2 = SqlFunction.getIndex<int>(() => Telefone2, dr, alias);
			EmailComercial = SqlFunction.getIndex<int>(() => EmailComercial, dr, alias);
			Site = SqlFunction.getIndex<int>(() => Site, dr, alias);
			AutorizadoDefaultDownloadXmlNfe = SqlFunction.getIndex<int>(() => AutorizadoDefaultDownloadXmlNfe, dr, alias);
			Inicializar = SqlFunction.getIndex<int>(() => Inicializar, dr, alias);
			TipoDataRelatorio = SqlFunction.getIndex<int>(() => TipoDataRelatorio, dr, alias);
			AvisoDiasValidadeCertificado = SqlFunction.getIndex<int>(() => AvisoDiasValidadeCertificado, dr, alias);
			RegimeEspecial = SqlFunction.getIndex<int>(() => RegimeEspecial, dr, alias);
			Cnae = SqlFunction.getIndex<int>(() => Cnae, dr, alias);
			Faixa = SqlFunction.getIndex<int>(() => Faixa, dr, alias);
			// This is the last lookup. A member added to the record must get a line like this one,
			// or buildIndex leaves it holding whatever value it had before the call.
			AtivaContingenciaFSDA = SqlFunction.getIndex<int>(() => AtivaContingenciaFSDA, dr, alias);
		}

		/// <summary>
		/// Builds indexes for this record and for CidadesDR from one reader. If buildIndex throws,
		/// CidadesDR is left untouched, because the second call never runs.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null) 
		{
			// Reuses buildIndex unchanged, so any member added there is picked up by the join path
			// as well.
			buildIndex(dr, alias);
			// No alias is passed here, so buildIndexJoin(dr, "f") gives "f" only to the 142
			// lookups above and not to CidadesDR.
			CidadesDR.buildIndex(dr);
		}
	}
}
