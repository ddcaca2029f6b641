namespace BLL.NFe.Evento.MDFe.Recepcao
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the MDF-e 3.00 web service MDFeRecepcao: sends a batch with one MDF-e (enviMDFe) for authorization. Every call carries the
    /// mdfeCabecMsg header with the state code and layout version given to the constructor; the
    /// message goes inside mdfeDadosMsg and the reply is the content of mdfeRecepcaoLoteResult.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "MDFeRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
    public class MDFeRecepcao : SoapHttpClientProtocol
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRecepcao(string url, X509Certificate certificado, int timeOut, string cUF, string versaoDados)
        {
            this.Url = url;
            this.SoapVersion = SoapProtocolVersion.Soap12;
            this.Timeout = timeOut;
            this.ClientCertificates.Add(certificado);
            this.mdfeCabecMsgValue = new mdfeCabecMsg { cUF = cUF, versaoDados = versaoDados };
        }

        [SoapHeaderAttribute("mdfeCabecMsgValue")]
        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao/mdfeRecepcaoLote", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRecepcaoLoteResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
        public XmlNode mdfeRecepcaoLote([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")] XmlNode mdfeDadosMsg)
        {
            // A whole document is sent by its root element, without the XML declaration.
            object[] results = this.Invoke("mdfeRecepcaoLote", new object[] { mdfeDadosMsg is XmlDocument ? ((XmlDocument)mdfeDadosMsg).DocumentElement : mdfeDadosMsg });
            return (XmlNode)results[0];
        }
    }
}
