namespace BLL.NFe.Evento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the NF-e 4.00 web service NFeAutorizacao4: sends a batch of NF-e/NFC-e (enviNFe) for authorization. The message given to Execute
    /// goes inside nfeDadosMsg; the reply is the content of nfeResultMsg.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "NFeAutorizacao4Soap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
    public class NFeAutorizacao4 : SoapHttpClientProtocol
    {
        public NFeAutorizacao4(string url, X509Certificate certificado, int timeOut)
        {
            this.Url = url;
            this.SoapVersion = SoapProtocolVersion.Soap12;
            this.Timeout = timeOut;
            this.ClientCertificates.Add(certificado);
        }

        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")]
        public XmlNode Execute([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4")] XmlNode nfeDadosMsg)
        {
            // A whole document is sent by its root element, without the XML declaration.
            object[] results = this.Invoke("Execute", new object[] { nfeDadosMsg is XmlDocument ? ((XmlDocument)nfeDadosMsg).DocumentElement : nfeDadosMsg });
            return (XmlNode)results[0];
        }
    }
}
