using Util.CustomClasses;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Entity.Enumerators;
using Entity.Sintegra;
using Util;
using System.ComponentModel;
using MovimentoEnumerators = Entity.Enumerators.MovimentoEnumerators;

namespace Entity
{
	/// <summary>
	/// Entidade que armazena as NFe.
	/// </summary>
	[Serializable]
	public class Movimento_NFe
	{
        #region Constants
		//A constante abaixo vai ser usada em caso de nao
		//conectividade, qdo a variavel Cod_Motivo_Contingencia
		//for vazio.
		public const string getMotivoContingencia = "Problemas tecnicos no contribuinte";
        #endregion

        #region Properties

        /// <summary>
        /// É um GUID.
        /// </summary>
        public Guid Ide { get; set; }
		/// <summary>
		/// Chave de acesso da nota.
		/// </summary>
		public string Chave_Acesso { get; set; }
		/// <summary>
		/// É a filial que vai ser gerada o NFe.
		/// </summary>
		public int Filial { get; set; }
		/// <summary>
		/// É a venda ou compra que gerou a NFe.
		/// </summary>
		public Guid Movimento__Ide { get; set; }
		/// <summary>
		/// Sequencia do NFe criado, qdo a loja é filial. Caso contrário
		/// é 0.
		/// </summary>
		public int Sequencia { get; set; }
		/// <summary>
		/// Indicador do tipo de operação do NFe (0 - Entrada, 1 - Saída).
		/// </summary>
		public int Tipo_Documento { get; set; }
		/// <summary>
		/// Indicador do tipo da emissão do NFe (1 - Normal, 2 - FS, 3 - SCAN,
		/// 4 - EPEC, 5 - FSDA, 6 - SVC, 7 - SVCRS).
		/// </summary>
		public int Tipo_Emissao { get; set; }
		/// <summary>
		/// Tipo do documento fiscal gerado, 55 para NFe, 65 para modelo 2.0 do NFe.
		/// </summary>
		public int Modelo { get; set; }
		/// <summary>
		/// Série do NFe
		/// </summary>
		public int Serie { get; set; }
		/// <summary>
		/// Número do NF Gerado.
		/// </summary>
		public int Numero_Nota { get; set; }
		/// <summary>
		/// Lote da NFe.
		/// </summary>
		public string Lote { get; set; }
		/// <summary>
		/// Data da geração do NFe.
		/// </summary>
		public DateTime Data_Emissao { get; set; }
		/// <summary>
		/// Numero do recibo de geração do NFe.
		/// </summary>
		public string Numero_Recibo { get; set; }
		/// <summary>
		/// Indica o ambiente de geração do NFe (1 - Produção, 2 - Homologação).
		/// </summary>
		public int Tipo_Ambiente { get; set; }
		/// <summary>
		/// Código de autorização do NFe.
		/// </summary>
		public string Protocolo_Autorizacao { get; set; }
		/// <summary>
		/// Código de Denegação da Autorização de utilização
		/// </summary>
		public string Protocolo_Denegado { get; set; }
		/// <summary>
		/// É o código de status retornado pelo SEFAZ.
		/// </summary>
		public int Codigo_Status { get; set; }
		/// <summary>
		/// E a descrição do status que veio através do código.
		/// </summary>
		public string Descricao_Status { get; set; }
		/// <summary>
		/// Indica se o NFe esteve na exportação.
		/// </summary>
		public bool Exportada { get; set; }
		/// <summary>
		/// Identifica se o NF foi enviado por email.
		/// </summary>
		public bool Email_Enviado { get; set; }
		/// <summary>
		/// XML do Documento.
		/// </summary>
		public string XML_Documento { get; set; }
		/// <summary>
		/// XML de Autorização
		/// </summary>
		public string XML_Autorizacao { get; set; }
		/// <summary>
		/// XML do recibo.
		/// </summary>
		public string XML_Recibo { get; set; }
		/// <summary>
		/// Data em que o lote foi autorizado pelo Sefaz.
		/// </summary>
		public DateTime Data_Autorizacao { get; set; }
		/// <summary>
		/// Data de saída das mercadorias.
		/// </summary>
		public DateTime Data_Saida { get; set; }
		/// <summary>
		/// Se a variavel Data_Saida terá em branco na impressão.
		/// </summary>
		public bool Data_Saida_Branco { get; set; }
		/// <summary>
		/// Assinatura eletronica do NFe.
		/// </summary>
		public string Digest_Value { get; set; }
		/// <summary>
		/// Se o NFe está cancelado.
		/// </summary>
		public bool Cancelado { get; set; }
		/// <summary>
		/// Data que a NFe foi cancelada.
		/// </summary>
		public DateTime Data_Cancelamento { get; set; }
		/// <summary>
		/// Horário que a NFe foi cancelada.
		/// </summary>
		public string Hora_Cancelamento { get; set; }
		/// <summary>
		/// Protocolo do cancelamento do NFe.
		/// </summary>
		public string Protocolo_Cancelamento { get; set; }
		/// <summary>
		/// XML do cancelamento do NFe.
		/// </summary>
		public string XML_Canc { get; set; }
		/// <summary>
		/// XML de retorno do cancelamento do NFe.
		/// </summary>
		public string XML_Retorno_Canc { get; set; }
		/// <summary>
		/// Finalidade do NFe (1 - Normal, 2 - Complementar, 3 - Ajuste, 4 - Devolução).
		/// </summary>
		public int Finalidade { get; set; }
		/// <summary>
		/// Se o NFe foi inutilizada.
		/// </summary>
		public bool Inutilizada { get; set; }
		/// <summary>
		/// Data que o NFe foi inutilizada.
		/// </summary>
		public DateTime Data_Inutilizada { get; set; }
		/// <summary>
		/// Protocolo de inutilizado do NFe.
		/// </summary>
		public string Protocolo_Inutilizada { get; set; }
		/// <summary>
		/// XML de de inutilizado do NFe.
		/// </summary>
		public string XML_Inutilizada { get; set; }
		/// <summary>
		/// XML de retorno da inutilizada do NFe.
		/// </summary>
		public string XML_Retorno_Inutilizada { get; set; }
		/// <summary>
		/// Indica o Id da Nota Fiscal.
		/// </summary>
		public int Id { get; set; }
		/// <summary>
		/// Data que o registro foi salvo no servidor.
		/// </summary>
		public DateTime Data_Alteracao { get; set; }
		/// <summary>
		/// 1 = Manter Movimento atual | 2 = Liberar Movimento
		/// </summary>
		public int Liberar_Movimento { get; set; }
		/// <summary>
		/// Registrar o nome da maquina no update.
		/// </summary>
		public string Save_Machine_Name { get; set; }
		/// <summary>
		/// Registrar o mac address da maquina no update.
		/// </summary>
		public string Save_Machine_Mac { get; set; }
		/// <summary>
		/// Registrar o nome da maquina alterada.
		/// </summary>
		public string Machine_Name_Alteracao { get; set; }
		/// <summary>
		/// Registrar o mac address da maquina alterada.
		/// </summary>
		public string Machine_Mac_Alteracao { get; set; }
        /// <summary>
        /// Ultino evento salvo baseado pela sequencia do evento, incrementado ao em cada salvamento do evento.
        /// </summary>
        public int UltimaSequenciaEvento { get; set; }
        /// <summary>
        /// Se está encerrada.
        /// </summary>
        public bool Encerrado { get; set; }
        /// <summary>
        /// Data que foi realizado o encerramento da MDF-e.
        /// </summary>
        public DateTime DataEncerramento { get; set; }
        /// <summary>
        /// Numero de protocolo de encerramento da MDF-e.
        /// </summary>
        public string ProtocoloEncerramento { get; set; }
        /// <summary>
        /// XML de encerramento do MDF-e.
        /// </summary>
        public string XMLEncerramento { get; set; }
        /// <summary>
        /// XML de retorno do encerramento da MDF-e.
        /// </summary>
        public string XMLRetornoEncerramento { get; set; }
        /// <summary>
        /// Numero do cupom de cancelamento
        /// </summary>
        public int NumeroCupomCancelamento { get; set; }
        /// <summary>
        /// Numero de serie do SAT utilizado na emissão.
        /// </summary>
        public int NumeroSerieSatEmissao { get; set; }
        /// <summary>
        /// Numero de serie do SAT uilitzado no cancelamento.
        /// </summary>
        public int NumeroSerieSatCancelamento { get; set; }
        /// <summary>
        /// Chave de acesso do CFe de Cancelamento.
        /// </summary>
        public string ChaveAcessoCancelamento { get; set; }
        /// <summary>
        /// Digest Value das chaves utilizada no processo de cancelamento.
        /// </summary>
        public string DigestValueCFeCancelamento { get; set; }
        /// <summary>
        /// Assinatura do QRCode
        /// </summary>
        public string AssinaturaQRCodeCupom { get; set; }
        /// <summary>
        /// Assinatura do QRCode de cancelamento
        /// </summary>
        public string AssinaturaQRCodeCupomCancelado { get; set; }
        /// <summary>
        /// Token de Processo do Bridge.
        /// </summary>
        public Guid TokenBridge { get; set; }
        /// <summary>
        /// Indentifica se o movimento está aguardando o processamento do multinf.
        /// </summary>
        public bool PendenteMultiNf { get; set; }
        /// <summary>
        /// Código da mensagem da NFSe.
        /// </summary>
        public int cMsg { get; set; }
        /// <summary>
        /// Condiga da NFSe.
        /// </summary>
        public string xMsg { get; set; }
        /// <summary>
        /// Protocolo de envido da nfe rest.
        /// </summary>
        public Guid NfseProtocolo { get; set; }
        /// <summary>
        /// ID da rps criado que é a série deste registro.
        /// </summary>
        public string NfseId { get; set; }
        /// <summary>
        /// Tipo de RPS
        /// </summary>
        public string RpsTipo { get; set; }
        /// <summary>
        /// Série do RPS.
        /// </summary>
        public string RpsSerie { get; set; }
        /// <summary>
        /// Lote de envio do RPS.
        /// </summary>
        public int RpsLote { get; set; }
        /// <summary>
        /// Código do numeral da RPS
        /// </summary>
        public int RpsNumero { get; set; }
        /// <summary>
        /// Status do RPS.
        /// </summary>
        public int Status { get; set; }


        #endregion

        #region Attributes

        /// <summary>
        /// Tipo de Ambiente do NF
        /// </summary>
        public enum AMBIENTE
		{
			/// <summary>
			/// NFe com ambiente em produção.
			/// </summary>
			[Description("Produção")]
			PRODUCAO = 1,
			/// <summary>
			/// NFe com ambiente em homologação.
			/// </summary>
			[Description("Homologação")]
			HOMOLOGACAO = 2,
			[Description("Produção")]
			Producao = PRODUCAO,
			[Description("Homologação")]
			Homologacao = HOMOLOGACAO,
		}

		/// <summary>
		/// Finalidade do Movimento_NFe.
		/// </summary>
		public enum FINALIDADE
		{
			/// <summary>
			/// NFe normal.
			/// </summary>
			NORMAL = 1,
			/// <summary>
			/// NFe complementar.
			/// </summary>
			COMPLEMENTAR = 2,
			/// <summary>
			/// NFe com finalidade de ajuste.
			/// </summary>
			AJUSTE = 3,
			/// <summary>
			/// NFe de devolução.
			/// </summary>
			DEVOLUCAO = 4,
		}

		/// <summary>
		/// Modelo de NFe, modelo 1 55 e modelo 2 65.
		/// </summary>
		public enum MODELO
		{
            /// <summary>
            /// NFSe
            /// </summary>
            [Description("NFSe")]
            NFSe = -1,
            /// <summary>
            /// NFe
            /// </summary>
            [Description("NFe")]
			NFe = 55,
            /// <summary>
            /// MDFe
            /// </summary>
            [Description("MDFe")]
            MDFE = 58,
            /// <summary>
            /// CFe
            /// </summary>
            [Description("CFe")]
            CFe = 59,
            /// <summary>
            /// NFCe
            /// </summary>
            [Description("NFCe")]
            NFCe = 65,
            [Description("CTe")]
            CTe = 57,
		}

		/// <summary>
		/// Situação do Movimento_NFe.
		/// </summary> 
		public enum SITUACAO
		{
			/// <summary>
			/// NFe cancelada.
			/// </summary>
			[Description("C")]
			CANCELADA = 'C',
			/// <summary>
			/// NFe inutilizada.
			/// </summary>
			[Description("I")]
			INUTILIZADA = 'I',
			/// <summary>
			/// NFe autorizada.
			/// </summary>
			[Description("A")]
			AUTORIZADA = 'A',
			/// <summary>
			/// NFe em contingência.
			/// </summary>
			[Description("T")]
			CONTINGENCIA = 'T',
			/// <summary>
			/// NFe pendente de processamento.
			/// </summary>
			[Description("P")]
			PENDENTE = 'P',
			/// <summary>
			/// NFe encerrada.
			/// </summary>
			[Description("E")]
			ENCERRADA = 'E',
            /// <summary>
            /// NFe denegada.
            /// </summary>
            [Description("D")]
            Denegada = 'D',
        }

		/// <summary>
		/// The stored letters of SITUACAO (NFe_Situacao holds the letter), as text: MibeVio compares NFe_Situacao with them.
		/// </summary>
		public static class NFE_SITUACAO
		{
			public const string AUTORIZADA = "A", A = AUTORIZADA, CANCELADA = "C", PENDENTE = "P", TRANSMITIDA = "T";
		}


		/// <summary>
		/// Situação do Movimento_NFe para buscas
		/// </summary>
		public enum SITUACAO_BUSCA_VENDA
		{
			/// <summary>
			/// Habilita a busca de vendas sem status
			/// </summary>
			[Description("")]
			NENHUMA = 0,
			/// <summary>
			/// NFe cancelada.
			/// </summary>
			[Description("Cancelada")]
			CANCELADA = 1,
			/// <summary>
			/// NFe inutilizada.
			/// </summary>
			[Description("Inutilizada")]
			INUTILIZADA = 2,
			/// <summary>
			/// NFe autorizada.
			/// </summary>
			[Description("Autorizada")]
			AUTORIZADA = 3,
			/// <summary>
			/// NFe em contingência.
			/// </summary>
			[Description("Contingência")]
			CONTINGENCIA = 4,
			/// <summary>
			/// NFe pendente de processamento.
			/// </summary>
			[Description("Pendente")]
			PENDENTE = 5,
			[Description("")] sem_filtro = NENHUMA,
			[Description("Autorizada")] autorizada = AUTORIZADA,
			[Description("Cancelada")] cancelada = CANCELADA,
			[Description("Inutilizada")] inutilizada = INUTILIZADA,
			// Issued in DPEC contingency and not yet authorised; status 0 with a number.
			[Description("Contingência")] sem_nota = CONTINGENCIA,
			[Description("Pendente")] incompleta = PENDENTE,
			[Description("Autorizada")] Autorizados = AUTORIZADA,
			[Description("Cancelada")] Cancelados = CANCELADA,
			[Description("Inutilizada")] Inutilizados = INUTILIZADA,
			[Description("Pendente")] Pendentes = PENDENTE,
			[Description("")] Todos = NENHUMA,
			// Issued in offline contingency and not authorised.
			[Description("Contingência")] Rejeitados = CONTINGENCIA,
			[Description("")] __TODOS = NENHUMA
		}

        /// <summary>
        /// Status de RPS
        /// </summary>
        public enum STATUS_RPS
        {
            /// <summary>
            /// RPS Normal
            /// </summary>
            [Description("1")]
            NORMAL = 1,
            /// <summary>
            /// RPS Cancelado
            /// </summary>
            [Description("2")]
            CANCELADO = 2,
            [Description("1")] Normal = NORMAL
        }

        /// <summary>
        /// Detalhamento do status da NFSe
        /// </summary>
        public enum STATUS_NFSE
        {
            /// <summary>
            /// Ainda não recebido
            /// </summary>
            [Description("NAO_RECEBIDO")]
            NAO_RECEBIDO = 1,

            /// <summary>
            /// Recebemos mas não processamos
            /// </summary>
            [Description("PROCESSANDO")]
            PROCESSANDO = 2,

            /// <summary>
            /// RPS rejeitado, irá buscar a XmlRetorno com as inconsistências encontradas
            /// </summary>
            [Description("REJEITADO")]
            REJEITADO = 3,

            /// <summary>
            /// Nfse gerada com sucesso, irá buscar o XmlRetorno com o número da Nfse emitida
            /// </summary>
            [Description("CONCLUIDO")]
            CONCLUIDO = 4,

            /// <summary>
            /// Falhas em endereço, não emite e cancela o RPS, pois a NFSe não foi emitida
            /// </summary>
            [Description("DENEGADO")]
            DENEGADO = 5,

            /// <summary>
            /// Nfse cancelada com sucesso, irá buscar o XmlRetorno comconfirmação do cancelamento
            /// </summary>
            [Description("CANCELADO")]
            CANCELADO = 6,

            /// <summary>
            /// Enviamos a solicitação de cancelamento, mas ainda não recebemos a resposta de confirmação por parte do Município
            /// </summary>
            [Description("CANCELAMENTO_PENDENTE")]
            CANCELAMENTO_PENDENTE = 7,
            [Description("CONCLUIDO")]
            NfseAutorizado = CONCLUIDO,
            [Description("CANCELADO")]
            NfseCancelado = CANCELADO,
            [Description("CANCELADO")] CANCELADA = CANCELADO,
            // A lot the city has received and not processed yet.
            [Description("PROCESSANDO")] Recebida = PROCESSANDO,
            // Written for a lot still in process or answered with errors, apart from the city's own situations.
            [Description("NAO_CONCLUIDO")]
            NAO_CONCLUIDO = 8,
            // MibeVio's NFS-e window: a note to send is one the city has not received, a signed one came back rejected, one already sent is in process.
            [Description("CONCLUIDO")] AUTORIZADO = CONCLUIDO, [Description("PROCESSANDO")] JA_ENVIADO = PROCESSANDO,
            [Description("NAO_RECEBIDO")] ENVIAR = NAO_RECEBIDO, [Description("REJEITADO")] ASSINADO = REJEITADO
        }

        /// <summary>
        /// Tela de origem
        /// </summary>
        public enum TELA_ORIGEM
        {
            /// <summary>
            /// Venda no Cadastro de Saída
            /// </summary>
            [Description("Saída MibeVio")]
            SAIDA_MIBEVIO = 0,

            /// <summary>
            /// Venda na tela Venda Rápida
            /// </summary>
            [Description("Venda Rápida MibeVio")]
            VENDA_RAPIDA_MIBEVIO = 1,

            /// <summary>
            /// Venda via Gourmet
            /// </summary>
            [Description("Gourmet")]
            GOURMET = 2,

            /// <summary>
            /// Venda na tela Venda Rápida PDV
            /// </summary>
            [Description("Venda Rápida PDV")]
            PDV = 3
        }

        /// <summary>
        /// Lista de status da autorizada
        /// </summary>
        public static List<int> listStatusAutorizada = new List<int>() { 100, 150, 6000 };
        /// <summary>
        /// Nova lista de status da autorizada
        /// </summary>
        public static List<int> statusAutorizada => new List<int>() { 100, 150, 6000 };
        /// <summary>
        /// Lista de status sem autorização
        /// </summary>
        public static List<int> listStatusSemAutorizacao = new List<int>() { 0, 2, 4, 5 };
        /// <summary>
        /// Lista de status denergadas
        /// </summary>
        public static List<int> listStatusDenegada = new List<int>() { 301, 302, 303 };

        /// <summary>
        /// Lista de cidades autorizadas a cancelar Nfse
        /// </summary>
        public static List<int> CidadesAutorizadasCancelarNfse => new List<int>()
        {
        };

        /// <summary>
        /// Tipo de emissao da NFe.
        /// </summary>
        public enum TIPO_EMISSAO
        {
            Normal = 1,
            ContingenciaFSIA = 2,
            ContingenciaSCAN = 3,
            ContingenciaEPEC = 4,
            ContingenciaFSDA = 5,
            ContingenciaSVCAN = 6,
            ContingenciaSVCRS = 7,
            /// <summary>
            /// Value 9 is the emission type that NFe_Situacao reports as contingency.
            /// </summary>
            ContingenciaOffLine = 9,
            SCAN = ContingenciaSCAN,
            Contingencia_DPEC = ContingenciaEPEC,
            Autorizadora = Normal,
            // MibeVio's sale window: the NFC-e contingency is the offline one.
            TipoNormal = Normal, TipoContigenciaNFCe = ContingenciaOffLine, TipoContigenciaFSDA = ContingenciaFSDA
        }

        /// <summary>
        /// Tipo do RPS
        /// </summary>
        public enum TIPO_RPS
        {
            [Description("1")]
            RPS = 1,
            [Description("2")]
            MISTA = 2,
            [Description("3")]
            CUPOM = 3
        }

        public enum TIPO_DOCUMENTO
        {
            /// <summary>
            /// Documento de entrada.
            /// </summary>
            [Description("Entrada")]
            ENTRADA = 0,
            /// <summary>
            /// Its description reads "Data de autorização" although the value means outgoing.
            /// </summary>
            [Description("Data de autorização")]
            SAIDA = 1,
        }

		public enum TIPO_DATA_RELATORIO
        {
            [Description("Data da venda")]
            DATA_VENDA = 1,
            [Description("Data de autorização")]
            DATA_AUTORIZACAO = 2,
            [Description("Data de emissão")]
            DataEmissao = 3,
            [Description("Data da venda")]
            DATA_MOVIMENTO = DATA_VENDA,
            [Description("Data de emissão")]
            EMISSAO = DataEmissao,
            [Description("Data de emissão")] DATA_EMISSAO = DataEmissao,
            [Description("Data da venda")] DATA_EMISSAO_NF = DATA_VENDA,
            [Description("Data da venda")] DATA_DE_MOVIMENTO = DATA_MOVIMENTO,
            [Description("Data de autorização")] DATA_DE_VALIDADE = DATA_AUTORIZACAO,
            [Description("Data de emissão")] hEmissao = DataEmissao, [Description("Data da venda")] Data_Vendas = DATA_VENDA, [Description("Data de autorização")] AUTORIZACAO = DATA_AUTORIZACAO
        }
        #endregion

        public List<MovimentoNFeCartaCorrecao> CartasCorrecao { get; set; }

        public void setSaveProperties()
        {
            // Audit fields are left alone during a bridge sync, so synced records keep the machine
            // and date they arrived with.
            if (!Login.get.IsSyncBridge)
            {
                Data_Alteracao = DateTime.Now;
                // The Save_* fields and TokenBridge are set only when empty, so they keep the
                // first machine that saved the record. The *_Alteracao fields are overwritten on
                // every save.
                if (Save_Machine_Name.isEmpty()) Save_Machine_Name = Login.get.Machine_Name;
                if (Save_Machine_Mac.isEmpty()) Save_Machine_Mac = Login.get.Machine_Mac;
                if (TokenBridge.isEmpty()) TokenBridge = Login.get.TokenBridge;
                Machine_Mac_Alteracao = Login.get.Machine_Mac;
                Machine_Name_Alteracao = Login.get.Machine_Name;
            }
        }

        public Movimento_NFe() {
            Ide = Guid.Empty;
            Chave_Acesso = string.Empty;
            Movimento__Ide = Guid.Empty;
            Filial = 0;
            Sequencia = 0;
            Tipo_Documento = (int)TIPO_DOCUMENTO.SAIDA;
            Tipo_Emissao = (int)TIPO_EMISSAO.Normal;
            Modelo = 0;
            Serie = 0;
            Numero_Nota = 0;
            Lote = string.Empty;
            // A date of 1 January 1900 marks "not set" for all the dates in this record, instead
            // of DateTime.MinValue.
            Data_Emissao = new DateTime(1900, 01, 01);
            Numero_Recibo = string.Empty;
            // Environment starts as None, so both isProducao and isHomologacao are false until it
            // is set.
            Tipo_Ambiente = (int)MovimentoEnumerators.TipoAmbienteDfe.None;
            Protocolo_Autorizacao = string.Empty;
            Protocolo_Denegado = string.Empty;
            Codigo_Status = 0;
            Descricao_Status = string.Empty;
            Exportada = false;
            Email_Enviado = false;
            XML_Documento = string.Empty;
            XML_Autorizacao = string.Empty;
            XML_Recibo = string.Empty;
            Data_Autorizacao = new DateTime(1900, 01, 01);
            Data_Saida = new DateTime(1900, 01, 01);
            Data_Saida_Branco = false;
            Digest_Value = string.Empty;
            Cancelado = false;
            Data_Cancelamento = new DateTime(1900, 01, 01);
            Hora_Cancelamento = string.Empty;
            Protocolo_Cancelamento = string.Empty;
            XML_Canc = string.Empty;
            XML_Retorno_Canc = string.Empty;
            Finalidade = (int)FINALIDADE.NORMAL;
            Inutilizada = false;
            Data_Inutilizada = new DateTime(1900, 01, 01);
            Protocolo_Inutilizada = string.Empty;
            XML_Inutilizada = string.Empty;
            XML_Retorno_Inutilizada = string.Empty;
            Data_Alteracao = new DateTime(1900, 01, 01);
            Save_Machine_Name = string.Empty;
            Save_Machine_Mac = string.Empty;
            Machine_Mac_Alteracao = string.Empty;
            Machine_Name_Alteracao = string.Empty;
            Liberar_Movimento = 0;
            UltimaSequenciaEvento = 0;
            Encerrado = false;
            DataEncerramento = new DateTime(1900, 01, 01);
            ProtocoloEncerramento = string.Empty;
            XMLEncerramento = string.Empty;
            XMLRetornoEncerramento = string.Empty;
            NumeroCupomCancelamento = 0;
            NumeroSerieSatEmissao = 0;
            NumeroSerieSatCancelamento = 0;
            ChaveAcessoCancelamento = string.Empty;
            DigestValueCFeCancelamento = string.Empty;
            AssinaturaQRCodeCupom = string.Empty;
            AssinaturaQRCodeCupomCancelado = string.Empty;
            TokenBridge = Guid.Empty;
            // New records start as pending for multi-NF linking.
            PendenteMultiNf = true;
            cMsg = 0;
            xMsg = string.Empty;
            NfseProtocolo = Guid.Empty;
            RpsTipo = RpsSerie = NfseId = string.Empty;
            RpsLote = RpsNumero = 0;
            Status = (int)Util.Enumerators.Registro.Status._Ativo;

            CartasCorrecao = new List<MovimentoNFeCartaCorrecao>();
        }

        /// <summary>
        /// Data e hora de recebimento.
        /// </summary>
        public string Data_Hora_Recebimento { get; set; }

        /// <summary>
        /// Mensagem de retorno da Webservice do método Enviar.
        /// </summary>
        public string strMensagemRetorno { get; set; }

        /// <summary>
        /// Formats as "serie-numero", for example "3-98473". This is the same text as
        /// getNumeroNotaWithSerie.
        /// </summary>
        public string getSerieAndNumeroNota() => string.Format("{0}-{1}", Serie, Numero_Nota);

        /// <summary>
        /// Retorna NFe com série 3 sucedido de dígito e número da NFe, exemplo: 3-98473
        /// </summary>
        public string getNumeroNotaWithSerie => string.Format("{0}-{1}", Serie, Numero_Nota);

        /// <summary>
        /// Retorna o modelo do NF, no caso de 55 NFe e 65 NFCe.
        /// </summary>
        public MODELO getModelo
        {
            get
            {
                // Any model code not listed, including 0 from the constructor, is reported as
                // NFCe.
                if (Modelo == 58)
                    return MODELO.MDFE;
                else if (Modelo == 55)
                    return MODELO.NFe;
                else if (Modelo == 59)
                    return MODELO.CFe;
                else if (Modelo.Equals((int)MODELO.NFSe))
                    return MODELO.NFSe;
                else
                    return MODELO.NFCe;
            }
        }

        /// <summary>
        /// Verifica se NFe é em produção.
        /// </summary>
        /// <returns></returns>
        public bool isProducao()
        {
            return Tipo_Ambiente.Equals((int)MovimentoEnumerators.TipoAmbienteDfe.Producao);
        }

        /// <summary>
        /// Verifica se NFe está em ambiente de homologação.
        /// </summary>
        /// <returns>True se estiver em homologação, caso contrário false.</returns>
        public bool isHomologacao()
        {
            return Tipo_Ambiente.Equals((int)MovimentoEnumerators.TipoAmbienteDfe.Homologacao);
        }



        /// <summary>
        /// Método responsável por gerar o dígito verificador da NFe
        /// </summary>
        /// <returns>Retorna o dígito verificador</returns>
        public int genDigitoVerificadorNFe(string chave)
        {
            // Algoritmo para gerar dígito verificador do NFe
            int Soma = 0;
            int resto = -1;
            int digito = -1;
            int Peso = 2;
            // Reads the key from its last digit to its first, with weights cycling 2,3,...,9,2,...
            // From the right, "1234" gives 4*2 + 3*3 + 2*4 + 1*5 = 30. Any character that is not a
            // digit makes Convert.ToInt32 throw a FormatException.
            for (int i = chave.Length - 1; i != -1; i--)
            {
                int ass = Convert.ToInt32(chave[i].ToString());
                Soma = Soma + (ass * Peso);
                // The weight goes back to 2 after 9, so every eighth digit from the right reuses
                // the same weight.
                if (Peso < 9)
                    Peso++;
                else
                    Peso = 2;
            }

            // A remainder of 0 or 1 maps to digit 0, because 11 - resto would otherwise give 11 or
            // 10, which are not single digits. With sum 30, 30 % 11 = 8, so the digit is 11 - 8 =
            // 3. An empty key gives sum 0 and digit 0.
            resto = Soma % 11;
            if (resto == 0 || resto == 1)
                digito = 0;
            else
                digito = 11 - resto;

            return digito;
        }

        public bool isNfce()
        {
            return Modelo.Equals((int)MODELO.NFCe);
        }

        public bool isNfe()
        {
            return Modelo.Equals((int)MODELO.NFe);
        }

        public bool isCfe()
        {
            return Modelo.Equals((int)MODELO.CFe);
        }
        public bool isNotCfe()
        {
            return !isCfe();
        }
        public bool isMdfe()
        {
            return Modelo.Equals((int)MODELO.MDFE);
        }
        public bool isNFSe()
        {
            return Modelo.Equals((int)MODELO.NFSe);
        }

        public bool isNotNfse()
        {
            return !isNFSe();
        }

        public int getTipo_Impressao
        {
            get
            {
                // Only models 55 and 65 give a print type. Every other model gives 0.
                if (Modelo == 55)
                    return 1;
                else if (Modelo == 65)
                    return 4;
                else
                    return 0;
            }
        }

        /// <summary>
        /// O campo do id = indPres deverá ser preenchido com:
        ///  <para> 1=Operação presencial;</para>
        ///  <para>2=Operação não presencial, pela Internet;</para>
        ///  <para>3=Operação não presencial, Teleatendimento;</para>
        ///  <para>4=NFC-e em operação com entrega em domicílio;</para>
        ///  <para>5=Operação presencial, fora do estabelecimento;</para>
        ///  <para>9=Operação não presencial, outros.</para>
        /// </summary>
        public int getInd_Presencial => 1;

        /// <summary>
        /// O campo do id = indIEDest deverá ser preenchido com:
        ///  <para>1=Contribuinte ICMS (informar a IE do destinatário);</para>
        ///  <para>2=Contribuinte isento de Inscrição (não informar a tag IE do destinatário);</para>
        ///  <para>9=Não Contribuinte, que pode ou não possuir IE no cadastro de contribuintes do ICMS.</para>
        /// </summary>
        public int getInd_IE_Dest(string ie, string fisica_juridica)
        {
            // NFCe always answers 9 (non-contributor) and individuals ("F") always answer 9. Only
            // a legal entity with an empty IE or "ISENTO" gets 2. The parameters must not be null,
            // or Equals and Length throw.
            if (Modelo == 65) {
                return 9;
            } else if (fisica_juridica.Equals("F")) {
                return 9;
            } else if (ie.Equals("ISENTO") || ie.Length == 0) {
                return 2;
            } else {
                return 1;
            }
        }

        public string NFe_Situacao
        {
            get
            {
                // NFSe records are judged by NfseId being filled and only by Cancelado and code
                // 100. An NFSe with an empty NfseId falls into the general branch below.
                if (Modelo.Equals((int)MODELO.NFSe) && !Util.Extensions.StringExtension.isEmpty(NfseId))
                {
                    if (Cancelado)
                        return EnumExtension.toStringDescription(SITUACAO.CANCELADA);
                    else if (Codigo_Status.Equals(100))
                        return EnumExtension.toStringDescription(SITUACAO.AUTORIZADA);
                    else
                        return EnumExtension.toStringDescription(SITUACAO.PENDENTE);
                }
                else if (!Modelo.Equals((int)MODELO.CFe))
                {
                    // The order of these checks decides the result. Cancelled wins over
                    // inutilizada and encerrada, and all three win over status codes. A record
                    // with code 100 that is also in emission type 9 shows as authorised, not as
                    // contingency.
                    if (Cancelado)
                        return EnumExtension.toStringDescription(SITUACAO.CANCELADA);
                    else if (Inutilizada)
                        return EnumExtension.toStringDescription(SITUACAO.INUTILIZADA);
                    else if (Encerrado)
                        return EnumExtension.toStringDescription(SITUACAO.ENCERRADA);
                    else if (Codigo_Status == 100 || Codigo_Status == 150)
                        return EnumExtension.toStringDescription(SITUACAO.AUTORIZADA);
                    else if (Tipo_Emissao == 9)
                        return EnumExtension.toStringDescription(SITUACAO.CONTINGENCIA);
                    else if (Movimento_NFe.listStatusDenegada.Contains(Codigo_Status))
                        return EnumExtension.toStringDescription(SITUACAO.Denegada);
                    else if (Codigo_Status != 100 && Codigo_Status != 150 && Numero_Nota > 0)
                        return EnumExtension.toStringDescription(SITUACAO.PENDENTE);
                    else
                        return string.Empty;
                }
                else
                {
                    // CFe uses its own success code 6000, and it has no inutilizada, encerrada or
                    // pending states here.
                    if (Cancelado)
                        return EnumExtension.toStringDescription(SITUACAO.CANCELADA);
                    else if (Codigo_Status.Equals(6000))
                        return EnumExtension.toStringDescription(SITUACAO.AUTORIZADA);
                    else
                        return string.Empty;
                }
            }
            // The empty private setter leaves the value computed on every read. Assigning it has
            // no effect.
            private set
			{
			}
		}

		public string getStringCancelado
		{
			get => Cancelado ? "Cancelado" : string.Empty;
        }

		/// <summary>
		/// Mostra o status do campo NFe_Situacao por extenso, p. ex, ao invés de A, retorna Autorizada.
		/// </summary>
		public string getNFe_Situacao
		{
			get
			{
				string txtSituacao = NFe_Situacao;
				   // No case handles "D", so a denied record displays as "Não enviada".
				   if (txtSituacao.Equals(((char)SITUACAO.CANCELADA).ToString()))
					 return "Cancelada";
				else if (txtSituacao.Equals(((char)SITUACAO.INUTILIZADA).ToString()))
					return "Inutilizada";
				else if (txtSituacao.Equals(((char)SITUACAO.AUTORIZADA).ToString()))
					return "Autorizada";
				else if (txtSituacao.Equals(((char)SITUACAO.CONTINGENCIA).ToString()))
					return "Contingência";
				else if (txtSituacao.Equals(((char)SITUACAO.PENDENTE).ToString()))
					return "Pendente";
				else if(txtSituacao.Equals(((char)SITUACAO.ENCERRADA).ToString()))
					return "Encerrada";
				else
					return "Não enviada";
			}
			private set
			{
			}
		}

		/// <summary>
		/// Operador Ternário.
		/// </summary>
		public string getCfeNumeroNota => Cancelado ? NumeroCupomCancelamento.ToString().PadLeft(6, '0') : Numero_Nota.ToString().PadLeft(6, '0');

        /// <summary>
        /// Prioridades da situação.
        /// </summary>
        public int getNFe_Situacao_Prioridade
		{
			get
			{
				  // Cancelled and closed records share the top priority. Denied and unsent records
				  // both get -1.
				  if (NFe_Situacao.Equals(((char)SITUACAO.CANCELADA).ToString())
					|| NFe_Situacao.Equals(((char)SITUACAO.ENCERRADA).ToString()))
					return 4;
				else if (NFe_Situacao.Equals(((char)SITUACAO.AUTORIZADA).ToString()))
					return 3;
				else if (NFe_Situacao.Equals(((char)SITUACAO.INUTILIZADA).ToString()))
					return 2;
				else if (NFe_Situacao.Equals(((char)SITUACAO.CONTINGENCIA).ToString()))
					return 1;
				else if (NFe_Situacao.Equals(((char)SITUACAO.PENDENTE).ToString()))
					return 0;
				else
					return -1;
			}
		}

		/// <summary>
		/// Retorna o documento fiscal do Sintegra conforme situação da NFe criada.
		/// </summary>
		public string getNFeSituacaoForSintegra
		{
			get
			{
				// Only cancelled, authorised, inutilizada and denied records map to a Sintegra
				// situation. Every other state gives an empty string.
				if (NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.CANCELADA)))
					return EnumExtension.toStringDescription(Entity.Sintegra.Sintegra.SITUACAO_DOC_FISCAL.CANCELADA);
				else if (NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.AUTORIZADA)))
					return EnumExtension.toStringDescription(Entity.Sintegra.Sintegra.SITUACAO_DOC_FISCAL.NORMAL);
				else if (NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.INUTILIZADA)))
					return EnumExtension.toStringDescription(Entity.Sintegra.Sintegra.SITUACAO_DOC_FISCAL.INUTILIZADA);
				else if (NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.Denegada)))
					return EnumExtension.toStringDescription(Entity.Sintegra.Sintegra.SITUACAO_DOC_FISCAL.DENEGADA);
				else
					return string.Empty;
			}
		}

        /// <summary>
        /// Obtem o dígito verificador (último caractere) da chave de acesso.
        /// </summary>
        public string getChaveAcessoDigitoVerificador
        {
            get
            {
                // Keys of 43 characters or fewer yield an empty string, so a key that still lacks
                // its check digit shows no digit at all.
                if (string.IsNullOrEmpty(Chave_Acesso) || Chave_Acesso.Length <= 43)
                    return string.Empty;

                return Chave_Acesso.Substring(Chave_Acesso.Length - 1, 1);

            }
        }

        public string getChave_Acesso_Formatada
		{
			get
			{
				// Keys that are empty or 43 characters or fewer format as an empty string instead
				// of a partial key.
				if (string.IsNullOrEmpty(Chave_Acesso) || Chave_Acesso.Length <= 43)
					return string.Empty;

				byte i = 0;
				string txt = null;

				txt = string.Empty;

				// Walks the key in blocks of 4 characters, so the length must be a multiple of 4:
				// a 44-digit key gives 11 blocks, such as "3519 0412 ... 1234". Any other length
				// of 44 or more throws from Substring on the last block. The byte counter is
				// enough for 44-digit keys but would wrap past 255.
				for (i = 0; i < Chave_Acesso.Length; i += 4)
				{
					txt += " " + Chave_Acesso.Substring(i, 4);
				}

				string result = txt.Trim();
				return result;
			}
		}

        public string getChave_Acesso_CancelamentoFormatada
        {
            get
            {
                // Uses the same rule as the main key: 43 characters or fewer gives an empty
                // string, and the loop below takes the key in blocks of 4.
                if (string.IsNullOrEmpty(ChaveAcessoCancelamento) || ChaveAcessoCancelamento.Length <= 43)
                    return string.Empty;

                byte i = 0;
                string txt = null;

                txt = string.Empty;

                // Each block is prefixed with a space, and Trim removes only the leading one, so
                // the result is the blocks separated by single spaces.
                for (i = 0; i < ChaveAcessoCancelamento.Length; i += 4)
                {
                    txt += " " + ChaveAcessoCancelamento.Substring(i, 4);
                }

                string result = txt.Trim();
                return result;
            }
        }

        /// <summary>
        /// Data de autorização da NFCe para impressão.
        /// </summary>
        /// <returns></returns>
        public DateTime getDataAutorizacaoForPrintNfce => Protocolo_Autorizacao.isEmpty() ? Data_Emissao : Data_Autorizacao;

        /// <summary>
        /// XML completo da NFe, incluindo o protocolo de autorização.
        /// </summary>
        public string getXML_Full
        {
            get
            {
                string xmlmontado = string.Empty;

                using (System.IO.TextWriter tw = new Utf8StringWriter())
                {
                    using (System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(tw))
                    {
                        // CFe and NFSe are written raw from their stored XML, without a
                        // declaration or wrapping element. Every other model, including NFCe, gets
                        // a proc wrapper around the document and its authorisation.
                        if (Modelo.Equals((int)MODELO.CFe))
                        {
                            xw.WriteRaw(XML_Autorizacao);
                        }
                        else if (Modelo.Equals((int)MODELO.NFSe))
                        {
                            xw.WriteRaw(XML_Documento);
                        }
                        else
                        {
                            xw.WriteStartDocument();

                            if (Modelo == 58)
                            {
                                xw.WriteStartElement("mdfeProc");
                                xw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");
                                xw.WriteAttributeString("versao", "3.00");
                            }
                            else
                            {
                                xw.WriteStartElement("nfeProc");
                                xw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                                xw.WriteAttributeString("versao", "4.00");
                            }

                            // WriteRaw puts the stored fragments in as they are, with no escaping
                            // or checks. They must already be well-formed elements, with the
                            // document first and the protocol after it, to match the proc layout.
                            xw.WriteRaw(XML_Documento + XML_Autorizacao);

                            xw.WriteEndElement();
                            xw.WriteEndDocument();
                        }

                        xw.Close();
                    }
                    // The text is read only after xw.Close has flushed the writer into tw.
                    xmlmontado = tw.ToString();
                }
                return xmlmontado;
            }
        }

        /// <summary>
        /// XML completo da NFe de cancelamento, incluindo o protocolo de autorização.
        /// </summary>
        public string getXML_Full_Canc
        {
            get
            {
                string xmlmontado = string.Empty;

                using (System.IO.TextWriter tw = new Utf8StringWriter())
                {
                    using (System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(tw))
                    {
                        // The inner CFe test below is always true at this point, so every model
                        // except MDFe gets procEventoNFe.
                        if (!Modelo.Equals((int)MODELO.CFe))
                        {
                            xw.WriteStartDocument();

                            if (Modelo == 58)
                            {
                                xw.WriteStartElement("procEventoMDFe");
                                xw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");
                                xw.WriteAttributeString("versao", "3.00");
                            }
                            else if (!Modelo.Equals((int)MODELO.CFe))
                            {
                                xw.WriteStartElement("procEventoNFe");
                                xw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                                xw.WriteAttributeString("versao", "2.00");
                            }

                            // The event request comes first and its return after, inside the proc
                            // element.
                            xw.WriteRaw(XML_Canc + XML_Retorno_Canc);

                            xw.WriteEndElement();
                            xw.WriteEndDocument();
                        }
                        else
                        {
                            // CFe gives only the cancellation return XML, without the request.
                            xw.WriteRaw(XML_Retorno_Canc);
                        }

                        xw.Close();
                    }
                    xmlmontado = tw.ToString();
                }
                return xmlmontado;
            }
        }

        /// <summary>
        /// Verificação se o envio é assincrono (cstat 103 e 105).
        /// </summary>
        public bool isAssincrona => Modelo.Equals((int)MODELO.NFe) && Login.get.Filial.ModoEnvioNfe.Equals((int)Entity.Filial.MODO_DE_ENVIO.ASSINCRONA)
            || Modelo.Equals((int)MODELO.MDFE) && Login.get.Filial.ModoEnvioMdfe.Equals((int)Entity.Filial.MODO_DE_ENVIO.ASSINCRONA);

        public bool isAutorizada() => NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.AUTORIZADA));

        public bool isCancelada() => NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.CANCELADA));

        public bool isPendente() => NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.PENDENTE));

        public bool isContingencia() => NFe_Situacao.Equals(EnumExtension.toStringDescription(SITUACAO.CONTINGENCIA));

        /// <summary>
        /// Identifica quando um NFe esta pendente de vinculo num NF-e Complementar
        /// quando a NFe foi recusada pelo sefaz.
        /// </summary>
        /// <returns></returns>
        public bool isPendenteMultiNF() => Ide.isNotEmpty() && PendenteMultiNf && !listStatusAutorizada.Contains(Codigo_Status);

        /// <summary>
        /// Retorna o número da chave de acesso dependendo do modelo.
        /// </summary>
        public string getChaveAcesso => Modelo.Equals((int)Entity.Movimento_NFe.MODELO.NFSe) ? Protocolo_Autorizacao : Chave_Acesso;

        /// <summary>
        /// Verifica se a NFe está em contingência SVC-AN.
        /// </summary>
        public bool isTipoEmissaoSVCAN => ((int)TIPO_EMISSAO.ContingenciaSVCAN).Equals(Tipo_Emissao);

        public bool isTipoEmissaoSVCRS => ((int)TIPO_EMISSAO.ContingenciaSVCRS).Equals(Tipo_Emissao);

        public bool isTipoEmissaoFSDA => ((int)TIPO_EMISSAO.ContingenciaFSDA).Equals(Tipo_Emissao);

        public bool isTipoContingenciaOffline => (int)TIPO_EMISSAO.ContingenciaOffLine == Tipo_Emissao;

        public bool isSVCAnOuSVCRs => isTipoEmissaoSVCAN || isTipoEmissaoSVCRS;

        /// <summary>
        /// Retorna a mensagem de contingencia de acordo com o tipo de emissao.
        /// </summary>
        /// <returns></returns>
        public static string getMotivoContingenciaInformacaoesComplementares(DateTime dateTime) => "Data e Hora de Entrada em Contingência: "
                        + dateTime.toStringDateTimeOrEmpty()
                        + " - Justificativa de Entrada em Contingência: "
                        + getMotivoContingencia
                        + " -";
    }
}
