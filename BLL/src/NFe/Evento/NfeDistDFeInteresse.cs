namespace BLL.NFe.Evento
{
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP 1.2 client of the NF-e distribution web service NFeDistribuicaoDFe: downloads documents
    /// of interest to the branch (distDFeInt). Unlike the 4.00 services, nfeDadosMsg goes inside
    /// nfeDistDFeInteresse, and the reply is the content of nfeDistDFeInteresseResult.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "NFeDistribuicaoDFeSoap12", Namespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe")]
    public class NfeDistDFeInteresse : SefazSoapClient
    {
        public NfeDistDFeInteresse(string url, X509Certificate certificado, int timeOut)
            : base(url, certificado, timeOut)
        {
        }

        [SoapDocumentMethodAttribute("http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe/nfeDistDFeInteresse", RequestElementName = "nfeDistDFeInteresse", RequestNamespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe", ResponseElementName = "nfeDistDFeInteresseResponse", ResponseNamespace = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("nfeDistDFeInteresseResult")]
        public XmlNode Execute(XmlNode nfeDadosMsg)
        {
            return this.Send("Execute", nfeDadosMsg);
        }
    }
}
