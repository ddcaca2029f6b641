namespace BLL.NFe.Evento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the NF-e 4.00 web service NFeRetAutorizacao4: queries the result of an authorization batch by receipt number (consReciNFe). The message given to Execute
    /// goes inside nfeDadosMsg; the reply is the content of nfeResultMsg.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "NFeRetAutorizacao4Soap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4")]
    public class NfeRetAutorizacao4 : SefazSoapClient
    {
        public NfeRetAutorizacao4(string url, X509Certificate certificado, int timeOut)
            : base(url, certificado, timeOut)
        {
        }

        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4/nfeRetAutorizacaoLote", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4")]
        public XmlNode Execute([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4")] XmlNode nfeDadosMsg)
        {
            return this.Send("Execute", nfeDadosMsg);
        }
    }
}
