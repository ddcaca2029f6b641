/*
 * Holds one configured web service endpoint record: state, city code, environment, URL, service
 * name, version, a change timestamp and a Guid identity. The constructor fills every string with
 * an empty string and every number with zero, so a new record has no null text fields. The nested
 * TIPO enum lists document kinds. Servico_ID gives each service a fixed number, and many alias
 * names map onto those same numbers so that different spellings resolve to one value.
 */
using System;

namespace Entity
{
    /// <summary>
    /// A SEFAZ web service endpoint for one state, environment and service, with a version.
    /// </summary>
    [Serializable]
    public class NFe_WebService
    {
        public int ID { get; set; }
        public string UF { get; set; }
        public int Ambiente { get; set; }
        public string URL { get; set; }
        public string Servico { get; set; }
        public decimal Versao { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Guid Ide { get; set; }
        /// <summary>
        /// City code, used alongside UF.
        /// </summary>
        public int CodCidade { get; set; }
        public NFe_WebService()
        {
            // Each new instance gets its own fresh, non-empty Guid, so two records built in memory
            // never share an Ide before they are saved.
            Ide = Guid.NewGuid();
            UF = string.Empty;
            Ambiente = 0;
            URL = string.Empty;
            Servico = string.Empty;
            Versao = 0;
            Data_Alteracao = new DateTime(1900, 1, 1);
            // CodCidade is 0 until a caller sets it.
            CodCidade = 0;
        }

        #region Enums
        /// <summary>
        /// Document kinds: NFe, NFCe, MDFe, NFSe, and NFe in contingency mode.
        /// </summary>
        public enum TIPO
        {
            /// <summary>
            /// No values are given, so these members are numbered 0 to 6 in order. Inserting or
            /// reordering a member would change the number of every member after it.
            /// </summary>
            NFE,
            NFCE,
            MDFE,
            NFSE,
            NFeContingencia,
            CTE,
            GNRE
        }

        /// <summary>
        /// The numbers are fixed and grouped by document kind, so new entries must be appended and
        /// existing ones must not be renumbered.
        /// </summary>
        public enum Servico_ID
        {
            /// <summary>
            /// Members with a name of their own run from 0 to 41 with no gaps, and every later
            /// member only reuses one of these numbers.
            /// </summary>
            Consulta = 0,
            Inutilizacao = 1,
            Autorizacao = 2,
            RetAutorizacao = 3,
            StatusServico = 4,
            RecepcaoEvento = 5,
            Destinados = 6,
            DownloadNFe = 7,

            ConsultaNFCe = 8,
            InutilizacaoNFCe = 9,
            AutorizacaoNFCe = 10,
            RetAutorizacaoNFCe = 11,
            StatusServicoNFCe = 12,
            RecepcaoEventoNFCe = 13,
            DestinadosNFCe = 14,
            DownloadNFCe = 15,
            /// <summary>
            /// These two entries are URLs rather than SOAP services.
            /// </summary>
            QRcodeURL = 16,
            ChaveURL = 17,

            ConsultaMDFE = 18,
            InutilizacaoMDFE = 19,
            AutorizacaoMDFE = 20,
            RetAutorizacaoMDFE = 21,
            StatusServicoMDFE = 22,
            RecepcaoEventoMDFE = 23,
            DestinadosMDFE = 24,
            DownloadMDFE = 25,
            ConsultaNaoEncerradoMDFE = 26,
            QRCodeMdfe = 27,

            /// <summary>
            /// NFS-e has a single service entry, and both of its aliases below point to it.
            /// </summary>
            AutorizacaoNFSE = 28,

            /// <summary>
            /// The contingency group repeats NFe services under new numbers, so contingency
            /// endpoints can be stored beside the normal ones for the same UF.
            /// </summary>
            InutilizacaoNFeContingencia = 29,
            ConsultaNFeContingencia = 30,
            StatusServicoNFeContingencia = 31,
            RecepcaoEventoNFeContingencia = 32,
            AutorizacaoNFeContingencia = 33,
            RetAutorizacaoNFeContingencia = 34,

            CTeRecepcao = 35,

            /// <summary>
            /// The GNRE group ends at 41, the highest distinct value; a new service would take 42.
            /// </summary>
            GNREConsultaLote = 36,
            GNRELote = 37,
            GNREInutilizarNumeroGuia = 38,
            GNREImprimirGuiaResumida = 39,
            GNREConsultaConfig = 40,
            GNREImprimirGuia = 41,
            /// <summary>
            /// These aliases share numbers with existing members. Parsing an alias name gives the
            /// shared value, but converting that value back to text with ToString may return any of
            /// the names that carry it.
            /// </summary>
            ConsultaChavNFe = ChaveURL,
            QrCode = QRcodeURL,
            _CONSULTAR_CHAVE_NFCE = ChaveURL,
            _CONSULTA_QR_CODE = QRcodeURL,
            // The services' other spellings (SVC-AN/SVC-RS is the contingency endpoint; an NFS-e city has one endpoint for all of them).
            NFeConsultaProtocolo = Consulta, NFeInutilizacaoNFe = Inutilizacao, NFeAutorizacaoSincrona = Autorizacao,
            NFeRetAutorizacaoSincrona = RetAutorizacao, NFeStatusServico = StatusServico, NFeRecepcaoEvento = RecepcaoEvento,
            RecepcaoEventoNFe = RecepcaoEvento, NFeDownloadNFe = DownloadNFe,
            NFCeConsultaProtocolo = ConsultaNFCe, NFCeInutilizacaoNFCe = InutilizacaoNFCe, NFCeAutorizacaoSincrona = AutorizacaoNFCe,
            NFCeRecepcaoEvento = RecepcaoEventoNFCe,
            MDFeAutorizacaoAssincrona = AutorizacaoMDFE, MDFeRetAutorizacaoAssincrona = RetAutorizacaoMDFE, MDFeRecepcaoEvento = RecepcaoEventoMDFE,
            EventoMDFeZeroUm_RecepcaoEvento = RecepcaoEventoMDFE,
            NFSE = AutorizacaoNFSE, NFSe_Autorizacao_Email = AutorizacaoNFSE,
            NFeConsultaProtocoloSVCAnOuSVCRs = ConsultaNFeContingencia, NFeRecepcaoEventoSVCAnOuSVCRs = RecepcaoEventoNFeContingencia,
            NFeAutorizacaoSincronaSVCAnOuSVCRs = AutorizacaoNFeContingencia, NFeRetAutorizacaoSincronaSVCAnOuSVCRs = RetAutorizacaoNFeContingencia,
            // The branch's web service screen's spellings.
            NFeInutilizacao = Inutilizacao, NFeAutorizacao = Autorizacao, NFeRetAutorizacao = RetAutorizacao, NFeConsultaDest = Destinados, NFeDownloadNF = DownloadNFe,
            NFCeInutilizacao = InutilizacaoNFCe, NFCeAutorizacao = AutorizacaoNFCe, NFCeRetAutorizacao = RetAutorizacaoNFCe, NFCeStatusServico = StatusServicoNFCe,
            NFCeConsultaDest = DestinadosNFCe, NFCeDownloadNF = DownloadNFCe, NFCeUrlQrCode = QRcodeURL, NFCeChaveUrl = ChaveURL,
            MDFeConsultaStatusServico = ConsultaMDFE, MDFEInutilizacao = InutilizacaoMDFE, MDFeRecepcao = AutorizacaoMDFE, MDFeRetRecepcao = RetAutorizacaoMDFE,
            MDFeStatusServico = StatusServicoMDFE, MDFeConsultaDest = DestinadosMDFE, MDFeDownloadNF = DownloadMDFE, MDFeConsNaoEnc = ConsultaNaoEncerradoMDFE, MDFeQrCode = QRCodeMdfe
        }
        #endregion Enums
    }
}
