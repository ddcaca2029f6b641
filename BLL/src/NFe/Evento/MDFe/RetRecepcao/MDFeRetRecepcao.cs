namespace BLL.NFe.Evento.MDFe.RetRecepcao
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the MDF-e 3.00 web service MDFeRetRecepcao: queries the result of an authorization batch by receipt number (consReciMDFe). Every call carries the
    /// mdfeCabecMsg header with the state code and layout version given to the constructor; the
    /// message goes inside mdfeDadosMsg and the reply is the content of mdfeRetRecepcaoResult.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "MDFeRetRecepcaoSoap12", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao")]
    public class MDFeRetRecepcao : SefazSoapClient
    {
        public mdfeCabecMsg mdfeCabecMsgValue;

        public MDFeRetRecepcao(string url, X509Certificate certificado, int timeOut, string cUF, string versaoDados)
            : base(url, certificado, timeOut)
        {
            this.mdfeCabecMsgValue = new mdfeCabecMsg { cUF = cUF, versaoDados = versaoDados };
        }

        [SoapHeaderAttribute("mdfeCabecMsgValue")]
        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao/mdfeRetRecepcao", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("mdfeRetRecepcaoResult", Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao")]
        public XmlNode mdfeRetRecepcao([XmlElement(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRetRecepcao")] XmlNode mdfeDadosMsg)
        {
            return this.Send("mdfeRetRecepcao", mdfeDadosMsg);
        }
    }
}
