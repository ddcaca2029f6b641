namespace BLL.NFe.Evento.MDFe.Recepcao
{
    using System.Xml.Serialization;

    /// <summary>
    /// SOAP header of the MDFeRecepcao web service: state code and layout version of the message.
    /// </summary>
    [XmlType(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao")]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcao", IsNullable = false)]
    public class mdfeCabecMsg : System.Web.Services.Protocols.SoapHeader
    {
        public string cUF { get; set; }

        public string versaoDados { get; set; }
    }
}
