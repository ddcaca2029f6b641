namespace BLL.NFe.Evento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the NF-e 4.00 web service NFeConsultaProtocolo4: queries the situation and protocol of a NF-e by access key (consSitNFe). The message given to Execute
    /// goes inside nfeDadosMsg; the reply is the content of nfeResultMsg.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "NFeConsultaProtocolo4Soap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4")]
    public class NfeConsultaProtocolo4 : SefazSoapClient
    {
        public NfeConsultaProtocolo4(string url, X509Certificate certificado, int timeOut)
            : base(url, certificado, timeOut)
        {
        }

        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4/nfeConsultaNF", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4")]
        public XmlNode Execute([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4")] XmlNode nfeDadosMsg)
        {
            return this.Send("Execute", nfeDadosMsg);
        }
    }
}
