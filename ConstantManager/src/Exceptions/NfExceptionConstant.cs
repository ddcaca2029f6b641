/*
 * Holds messages for electronic invoice transmission: certificate problems, no reply from the tax
 * authority, the QR code tag, and a missing status tag or return XML.
 */
namespace ConstantManager.Exceptions
{
    public class NfExceptionConstant
    {
        public const string CertificadoInvalido = "Não foi encontrado um certificado válido!";
        public const string COMUNICACAO_SEFAZ = "Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.";
        /// <summary>
        /// The only English text in these classes; its wording matches the message .NET Framework
        /// gives when it cannot set up an SSL/TLS secure channel.
        /// </summary>
        public const string REQUEST_ABORTED = "The request was aborted: Could not create SSL/TLS secure channel.";
        public const string TAG_STATUS = "Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!";
        public const string ADICIONAR_QRCODE = "Problema ao adicionar tag QRCode";
        public const string ACESSO_CERT_DIGTAL = "Problema ao acessar o certificado digital";
        public const string CERT_INEXISTENTE = "Certificado inexistente.";
        public const string TIPO_NF_NAO_IDENTIFICADO = "Não foi possível identificar o modelo de Nota Fiscal.";
        public const string XML_RETORNO_INVALIDO = "Erro ao recuperar dados, não foi encontrado o XML de retorno!";
    }
}
