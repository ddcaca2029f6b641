/*
 * Turns the current row of a SqlDataReader into a Filial entity, one property per column, through
 * the typed reader extensions from Util.Extensions. fill does the flat mapping, and fillJoin
 * builds on it, reusing the same row to also attach the related city object through CidadesDR.
 * Neither method calls Read, so the caller must position the reader on a row first and loop over
 * the rows itself. Each call returns a fresh Filial.
 */
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Estrutura da Dr.
    /// </summary>
    public partial class FilialCoreDR : DALCore.Databases.DataRecord<Filial>
    {
        /// <summary>
        /// Overrides the base DataRecord&lt;Filial&gt; mapping hook. It creates a new Filial per
        /// call and never closes or advances dr, so one reader can be passed in repeatedly while
        /// the caller iterates, and the returned object shares no state with earlier calls.
        /// </summary>
        public override Filial fill(SqlDataReader dr)
        {
            // A new instance on every call keeps results collected in a list independent of each
            // other, even though the same reader is reused.
            Filial i = new Filial();


            // Each line pairs a Filial property with the identifier of the same name and picks the
            // converter that matches the property type, for example toInt for Codigo and toString
            // for Nome. Changing a property's type means changing the converter on its line too,
            // or the assignment will no longer compile.
            i.Codigo = dr.toInt(Codigo);
            i.Nome = dr.toString(Nome);
            i.Sequencia = dr.toInt(Sequencia);
            i.Fantasia = dr.toString(Fantasia);
            i.Razao = dr.toString(Razao);
            i.CNPJ = dr.toString(CNPJ);
            i.Tipo_IE = dr.toString(Tipo_IE);
            i.Inscricao_Estadual = dr.toString(Inscricao_Estadual);
            i.Inscricao_Municipal = dr.toString(Inscricao_Municipal);
            i.Integracao = dr.toInt(Integracao);
            i.Endereco = dr.toString(Endereco);
            i.Num = dr.toString(Num);
            i.Comp = dr.toString(Comp);
            i.Bairro = dr.toString(Bairro);
            i.Cidade = dr.toString(Cidade);
            i.UF = dr.toString(UF);
            i.CEP = dr.toString(CEP);
            i.Contato = dr.toString(Contato);
            i.Telefone = dr.toString(Telefone);
            i.Liberacao_Data = dr.toBool(Liberacao_Data);
            // Percentages and money values such as Simples_Perc_Aprov, Juros, Multa and Desconto
            // go through toDecimal, which keeps them as decimal rather than floating point.
            i.Simples_Perc_Aprov = dr.toDecimal(Simples_Perc_Aprov);
            // Carencia is the only value read with toShort, so its property takes a short rather
            // than an int.
            i.Carencia = dr.toShort(Carencia);
            i.Juros = dr.toDecimal(Juros);
            i.Multa = dr.toDecimal(Multa);
            i.Desconto = dr.toDecimal(Desconto);
            i.NFe_Cert_Nome = dr.toString(NFe_Cert_Nome);
            i.NFe_Cert_Serie = dr.toString(NFe_Cert_Serie);
            // toDateTime is used here and for Data_Alteracao. These are the only two date values
            // in this mapping.
            i.NFe_Cert_Validade = dr.toDateTime(NFe_Cert_Validade);
            i.NFe_Serie = dr.toInt(NFe_Serie);
            i.NFe_Modelo = dr.toInt(NFe_Modelo);
            i.NFe_Numero = dr.toInt(NFe_Numero);
            i.NFe_Ambiente = dr.toInt(NFe_Ambiente);
            i.NFCe_Serie = dr.toInt(NFCe_Serie);
            i.NFCe_Modelo = dr.toInt(NFCe_Modelo);
            i.NFCe_Numero = dr.toInt(NFCe_Numero);
            i.NFCe_Ambiente = dr.toInt(NFCe_Ambiente);
            i.NFCe_Cod_Seq = dr.toInt(NFCe_Cod_Seq);
            i.NFCe_Token = dr.toString(NFCe_Token);
            i.NFCe_Tam_QrCode = dr.toInt(NFCe_Tam_QrCode);
            i.PriorizarCodigo = dr.toString(PriorizarCodigo);
            i.NFCe_ModeloImpressao = dr.toInt(NFCe_ModeloImpressao);
            i.Email = dr.toString(Email);
            i.Contador_Nome = dr.toString(Contador_Nome);
            i.Contador_Email = dr.toString(Contador_Email);
            i.Contador_Email2 = dr.toString(Contador_Email2);
            i.Senha_Bridge = dr.toString(Senha_Bridge);
            i.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            i.Bot_Ativo = dr.toBool(Bot_Ativo);
            i.Bot_Periodo = dr.toInt(Bot_Periodo);
            i.Bot_Comportamento = dr.toInt(Bot_Comportamento);
            i.Email_CC = dr.toString(Email_CC);
            i.Contador_Email3 = dr.toString(Contador_Email3);
            i.Contador_Email4 = dr.toString(Contador_Email4);
            i.Calculo_Custo = dr.toInt(Calculo_Custo);
            i.Ativar_TEF = dr.toBool(Ativar_TEF);
            i.Caminho_TEF = dr.toString(Caminho_TEF);
            i.Registro_Certificacao = dr.toString(Registro_Certificacao);
            i.NFe_SSL = dr.toBool(NFe_SSL);
            i.Nome_Contador = dr.toString(Nome_Contador);
            i.CPF_Contador = dr.toString(CPF_Contador);
            i.CNPJ_Contador = dr.toString(CNPJ_Contador);
            i.CRC_Contador = dr.toString(CRC_Contador);
            i.CEP_Contador = dr.toString(CEP_Contador);
            i.Endereco_Contador = dr.toString(Endereco_Contador);
            i.Numero_Contador = dr.toString(Numero_Contador);
            i.Complemento_Contador = dr.toString(Complemento_Contador);
            i.Bairro_Contador = dr.toString(Bairro_Contador);
            i.Telefone_Contador = dr.toString(Telefone_Contador);
            i.Email_Contador = dr.toString(Email_Contador);
            i.Cidade_Contador = dr.toString(Cidade_Contador);
            i.UF_Contador = dr.toString(UF_Contador);
            i.Fuso_Horario = dr.toInt(Fuso_Horario);
            i.NFeTSL12 = dr.toBool(NFeTSL12);
            i.Ind_Atividade = dr.toInt(Ind_Atividade);
            i.Ind_Perfil = dr.toInt(Ind_Perfil);
            i.CodIncidenciaTrib = dr.toInt(CodIncidenciaTrib);
            i.NaturezaPessoaJuridica = dr.toInt(NaturezaPessoaJuridica);
            i.TipoContribuicaoApurada = dr.toInt(TipoContribuicaoApurada);
            i.MDFe_Serie = dr.toInt(MDFe_Serie);
            i.MDFe_Modelo = dr.toInt(MDFe_Modelo);
            i.MDFe_Numero = dr.toInt(MDFe_Numero);
            i.MDFe_Ambiente = dr.toInt(MDFe_Ambiente);
            i.TipoEmitente = dr.toInt(TipoEmitente);
            i.TipoTransportador = dr.toInt(TipoTransportador);
            i.ModeloTEF = dr.toInt(ModeloTEF);
            i.XmlBackupUrl = dr.toString(XmlBackupUrl);
            i.XmlPathBackup = dr.toString(XmlPathBackup);
            i.ForcarEnvioLink = dr.toBool(ForcarEnvioLink);
            i.CFeModeloEquipamento = dr.toInt(CFeModeloEquipamento);
            i.CFeNumeroSessaoSat = dr.toInt(CFeNumeroSessaoSat);
            i.CFeCodigoAtivacao = dr.toString(CFeCodigoAtivacao);
            i.CFeNumero = dr.toInt(CFeNumero);
            i.CFeSerie = dr.toInt(CFeSerie);
            i.CFeCodigoVinculacaoSat = dr.toString(CFeCodigoVinculacaoSat);
            i.CFeTamQrCode = dr.toInt(CFeTamQrCode);
            i.CFeModeloImpressao = dr.toInt(CFeModeloImpressao);
            i.ResponsavelTipo = dr.toInt(ResponsavelTipo);
            i.ResponsavelCnpj = dr.toString(ResponsavelCnpj);
            i.ResponsavelNome = dr.toString(ResponsavelNome);
            i.ResponsavelEmail = dr.toString(ResponsavelEmail);
            i.ResponsavelFone = dr.toString(ResponsavelFone);
            i.ResponsavelIdCsrt = dr.toInt(ResponsavelIdCsrt);
            i.ResponsavelCsrt = dr.toString(ResponsavelCsrt);
            i.TimeoutEnvioNota = dr.toInt(TimeoutEnvioNota);
            i.ModoEnvioNfe = dr.toInt(ModoEnvioNfe);
            i.ModoEnvioMdfe = dr.toInt(ModoEnvioMdfe);
            i.Ultimo_Codigo_OS = dr.toInt(Ultimo_Codigo_OS);
            i.CfeVersaoLayout = dr.toString(CfeVersaoLayout);
            i.CnpjSoftwareHouse = dr.toString(CnpjSoftwareHouse);
            i.RegimeTributario = dr.toInt(RegimeTributario);
            i.NfeUltimoNsu = dr.toInt(NfeUltimoNsu);
            i.TokenConsultaClienteApi = dr.toString(TokenConsultaClienteApi);
            // The two layout references here, CompanyTokenMercos and LayoutImpressaoRecebivel__Ide
            // are read with toGuid. These four are the only Guid values in the mapping.
            i.LayoutImpressaoNfce__Ide = dr.toGuid(LayoutImpressaoNfce__Ide);
            i.LayoutImpressaoCfe__Ide = dr.toGuid(LayoutImpressaoCfe__Ide);
            i.TokenApiStock = dr.toString(TokenApiStock);
            i.SincronizarMoedaCotacao = dr.toBool(SincronizarMoedaCotacao);
            i.CompanyTokenMercos = dr.toGuid(CompanyTokenMercos);
            i.LayoutImpressaoRecebivel__Ide = dr.toGuid(LayoutImpressaoRecebivel__Ide);
            i.ValorMinimoDescontoVenda = dr.toDecimal(ValorMinimoDescontoVenda);
            i.BotZiparArquivos = dr.toBool(BotZiparArquivos);
            i.BotVerificaPendencias = dr.toInt(BotVerificaPendencias);
            i.IdLocalScanntech = dr.toInt(IdLocalScanntech);
            i.OperacaoMercos__Codigo = dr.toInt(OperacaoMercos__Codigo);
            i.NfseUsuario = dr.toString(NfseUsuario);
            i.NfseSenha = dr.toString(NfseSenha);
            i.NfseIdCertificado = dr.toString(NfseIdCertificado);
            i.NfseRpsSerie = dr.toString(NfseRpsSerie);
            i.NfseRpsNumero = dr.toInt(NfseRpsNumero);
            i.NfseRpsLote = dr.toInt(NfseRpsLote);
            i.NfseTipoIntegracao = dr.toInt(NfseTipoIntegracao);
            i.NfseTokenTerceiro = dr.toString(NfseTokenTerceiro);
            i.Telefone2 = dr.toString(Telefone2);
            i.EmailComercial = dr.toString(EmailComercial);
            i.Site = dr.toString(Site);
            i.AutorizadoDefaultDownloadXmlNfe = dr.toString(AutorizadoDefaultDownloadXmlNfe);
            i.Inicializar = dr.toString(Inicializar);
            i.TipoDataRelatorio = dr.toInt(TipoDataRelatorio);
            i.AvisoDiasValidadeCertificado = dr.toInt(AvisoDiasValidadeCertificado);
            i.RegimeEspecial = dr.toString(RegimeEspecial);
            i.Cnae = dr.toString(Cnae);
            i.Faixa = dr.toInt(Faixa);
            // This is the last column mapped. A new column is added by appending a line with the
            // converter that matches its property type.
            i.AtivaContingenciaFSDA = dr.toBool(AtivaContingenciaFSDA);
            // fill itself never assigns Cidades. Only fillJoin sets that property.
            return i;
        }
        /// <summary>
        /// Used for a row that carries the city columns alongside the Filial columns. The base fill
        /// runs first, and then CidadesDR maps its part from that same row.
        /// </summary>
        public override Filial fillJoin(SqlDataReader dr)
        {
            // Reusing fill keeps the flat mapping in one place, so any column added there also
            // appears in joined results.
            var i = fill(dr);
            // CidadesDR.fill is handed the same reader, and nothing here calls Read between the
            // two fills, so both objects come from one row. That row must also hold whatever
            // columns CidadesDR reads.
            i.Cidades = CidadesDR.fill(dr);
            // Returns the Filial with Cidades attached. As with fill, the reader is left on the
            // row it was given, so the caller decides when to advance it.
            return i;
        }
    }
}
