namespace BLL.NFe.Evento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;

    /// <summary>
    /// SOAP 1.2 plumbing shared by the NF-e and MDF-e web-service clients: address, time-out and client certificate,
    /// and the call of a web method with one XML message. Each client keeps its own action, namespace and wrapping.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class SefazSoapClient : SoapHttpClientProtocol
    {
        protected SefazSoapClient(string url, X509Certificate certificado, int timeOut)
        {
            this.Url = url;
            this.SoapVersion = SoapProtocolVersion.Soap12;
            this.Timeout = timeOut;
            this.ClientCertificates.Add(certificado);
        }

        protected XmlNode Send(string metodo, XmlNode dadosMsg)
        {
            // A whole document is sent by its root element, without the XML declaration.
            object[] results = this.Invoke(metodo, new object[] { dadosMsg is XmlDocument ? ((XmlDocument)dadosMsg).DocumentElement : dadosMsg });
            return (XmlNode)results[0];
        }
    }
}
