/*
 * Calls the ConsultarNFSePorRPS operation of a SOAP 1.2 web service over HTTP. The constructor
 * fixes the endpoint, timeout and client certificate. Each call sends one XML string and returns
 * the first result as an XmlNode.
 */
namespace BLL.NFe.SOAP.NFSe
{
    using System.Web.Services.Protocols;
    using System.Xml;

    /// <summary>
    /// SOAP client of the municipal service invoice web service: queries the service invoice issued for an RPS. Built like
    /// SoapCancelamentoNfseBLL.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ServicosSoap", Namespace = "http://www.issnetonline.com.br/webservice/nfd")]
    public class SoapConsultaNfseRpsBLL : SoapHttpClientProtocol
    {
        public SoapConsultaNfseRpsBLL(string url, System.Security.Cryptography.X509Certificates.X509Certificate certificado, int timeOut)
        {
            this.Url = url;
            // Sets SOAP 1.2, so the request goes out in the 1.2 envelope instead of the 1.1
            // default of SoapHttpClientProtocol.
            this.SoapVersion = SoapProtocolVersion.Soap12;
            // WebClientProtocol.Timeout is in milliseconds.
            this.Timeout = timeOut;
            // The certificate is offered for client authentication in the HTTPS handshake.
            this.ClientCertificates.Add(certificado);
        }

        [SoapDocumentMethodAttribute("http://www.issnetonline.com.br/webservice/nfd/ConsultarNFSePorRPS", RequestNamespace = "http://www.issnetonline.com.br/webservice/nfd", ResponseNamespace = "http://www.issnetonline.com.br/webservice/nfd", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode ConsultarNFSePorRPS(string xml)
        {
            // In the wrapped literal style the string becomes one child element of the operation
            // element, and Invoke puts the return value first in the result array.
            object[] results = this.Invoke("ConsultarNFSePorRPS", new object[] { xml });
            return (XmlNode)results[0];
        }
    }
}
