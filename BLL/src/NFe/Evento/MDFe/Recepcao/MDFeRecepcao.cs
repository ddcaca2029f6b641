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
    [System.Web.Services.WebServiceBindingAttribute(Name = "MDFeRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
    public class MDFeRecepcao : SefazSoapClient
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRecepcao(string url, X509Certificate certificado, int timeOut, string cUF, string versaoDados)
            : base(url, certificado, timeOut)
        {
            this.mdfeCabecMsgValue = new mdfeCabecMsg { cUF = cUF, versaoDados = versaoDados };
        }

        [SoapHeaderAttribute("mdfeCabecMsgValue")]
        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao/mdfeRecepcaoLote", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRecepcaoLoteResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
        public XmlNode mdfeRecepcaoLote([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")] XmlNode mdfeDadosMsg)
        {
            return this.Send("mdfeRecepcaoLote", mdfeDadosMsg);
        }
    }
}
