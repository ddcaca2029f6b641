namespace BLL.NFe.Evento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the NF-e 4.00 web service NFeInutilizacao4: voids a range of NF-e numbers (inutNFe). The message given to Execute
    /// goes inside nfeDadosMsg; the reply is the content of nfeResultMsg.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "NFeInutilizacao4Soap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")]
    public class NFeInutilizacao4 : SefazSoapClient
    {
        public NFeInutilizacao4(string url, X509Certificate certificado, int timeOut)
            : base(url, certificado, timeOut)
        {
        }

        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4/nfeInutilizacaoNF", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("nfeResultMsg", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")]
        public XmlNode Execute([XmlElement(Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4")] XmlNode nfeDadosMsg)
        {
            return this.Send("Execute", nfeDadosMsg);
        }
    }
}
