namespace BLL.NFe.Evento.MDFe.RecepcaoEvento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the MDF-e 3.00 web service MDFeRecepcaoEvento: sends events of a MDF-e: cancellation, closing, driver inclusion (eventoMDFe). Every call carries the
    /// mdfeCabecMsg header with the state code and layout version given to the constructor; the
    /// message goes inside mdfeDadosMsg and the reply is the content of mdfeRecepcaoEventoResult.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "MDFeRecepcaoEventoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento")]
    public class MDFeRecepcaoEvento : SefazSoapClient
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRecepcaoEvento(string url, X509Certificate certificado, int timeOut, string cUF, string versaoDados)
            : base(url, certificado, timeOut)
        {
            this.mdfeCabecMsgValue = new mdfeCabecMsg { cUF = cUF, versaoDados = versaoDados };
        }

        [SoapHeaderAttribute("mdfeCabecMsgValue")]
        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento/mdfeRecepcaoEvento", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRecepcaoEventoResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento")]
        public XmlNode mdfeRecepcaoEvento([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento")] XmlNode mdfeDadosMsg)
        {
            return this.Send("mdfeRecepcaoEvento", mdfeDadosMsg);
        }
    }
}
