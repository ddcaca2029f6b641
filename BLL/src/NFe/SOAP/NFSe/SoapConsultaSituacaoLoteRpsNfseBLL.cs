/*
 * Calls the ConsultaSituacaoLoteRPS operation of a SOAP 1.2 web service over HTTP. The constructor
 * fixes the endpoint, timeout and client certificate. Each call sends one XML string and returns
 * the first result as an XmlNode.
 */
namespace BLL.NFe.SOAP.NFSe
{
    using System.Web.Services.Protocols;
    using System.Xml;

    /// <summary>
    /// SOAP client of the municipal service invoice web service: queries the batch status of an RPS batch. Built like
    /// SoapCancelamentoNfseBLL.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ServicosSoap", Namespace = "http://www.issnetonline.com.br/webservice/nfd")]
    public class SoapConsultaSituacaoLoteRpsNfseBLL : SoapHttpClientProtocol
    {
        public SoapConsultaSituacaoLoteRpsNfseBLL(string url, System.Security.Cryptography.X509Certificates.X509Certificate certificado, int timeOut)
        {
            this.Url = url;
            // Sets SOAP 1.2, so requests use the 1.2 envelope and not the 1.1 default of
            // SoapHttpClientProtocol.
            this.SoapVersion = SoapProtocolVersion.Soap12;
            // Timeout is in milliseconds.
            this.Timeout = timeOut;
            // The certificate is presented during the HTTPS handshake for client authentication.
            this.ClientCertificates.Add(certificado);
        }

        [SoapDocumentMethodAttribute("http://www.issnetonline.com.br/webservice/nfd/ConsultaSituacaoLoteRPS", RequestNamespace = "http://www.issnetonline.com.br/webservice/nfd", ResponseNamespace = "http://www.issnetonline.com.br/webservice/nfd", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode ConsultaSituacaoLoteRPS(string xml)
        {
            // With the wrapped literal style the string travels as the single child of the
            // operation element, and Invoke returns the return value at index 0.
            object[] results = this.Invoke("ConsultaSituacaoLoteRPS", new object[] { xml });
            return (XmlNode)results[0];
        }
    }
}
