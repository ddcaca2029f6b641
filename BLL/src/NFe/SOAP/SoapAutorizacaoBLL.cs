using BLL.NFe.SOAP.MDFe;
using BLL.NFe.SOAP.NFe;
using Entity;

namespace BLL.NFe.SOAP
{
    /// <summary>
    /// Chooses the authorization envelope from the document model. Anything that is not MDFE goes
    /// to the NF-e builders.
    /// </summary>
    public class SoapAutorizacaoBLL
    {
        /// <summary>
        /// Este método incicia o XML de envio para a autorização do documento Eletrônico
        /// </summary>
        public static string soapXmlAutorizacao(Movimento selObj, int uf, string xml, string lote = "", int ambiente = 0, string indSinc = "1")
        {
            if (selObj.Dados_NFe.getModelo == Movimento_NFe.MODELO.MDFE)
                return SoapAutorizacaoMDFeBLL.soapXmlAutorizacaoMDFe(uf, xml, lote, ambiente, indSinc);
            else
                return NFeBLL.soapXmlAutorizacaoNFe(uf, xml, lote, ambiente, indSinc);
        }

        /// <summary>
        /// Este método incicia o XML de envio para a autorização do documento Eletrônico utilizando somente o WS
        /// </summary>
        public static string soapXmlAutorizacaoWS(Movimento selObj, int uf, string xml, string lote = "", int ambiente = 0, string indSinc = "1")
        {
            // The MDFE branch uses the same builder as soapXmlAutorizacao. Only the NF-e path has
            // a separate web-service variant.
            if (selObj.Dados_NFe.getModelo == Movimento_NFe.MODELO.MDFE)
                return SoapAutorizacaoMDFeBLL.soapXmlAutorizacaoMDFe(uf, xml, lote, ambiente, indSinc);
            else
                return NFeBLL.soapXmlAutorizacaoNFeWS(uf, xml, lote, ambiente, indSinc);
        }
    }
}
