/*
 * Routes each authorization step to the handler for the document kind of the movement: MDF-e,
 * CF-e, NFS-e, or NF-e as the fallback. The checks run in order, so the first kind that matches
 * wins. Each method tests the kinds a little differently. getXML checks NFS-e through Dados_NFe,
 * while the other methods ask the movement itself.
 */
using Entity;
using Util;
using Util.Exceptions;
using BLL.NFe.XML.NFSe;
using BLL.NFe.XML.MDFe;

namespace BLL.NFe.XML {
    public class NfAutorizacaoBLL {
        public static string getXML(Movimento selObj)
        {
            // MDF-e is tested first, so a movement that also reports another kind still takes the
            // MDF-e path.
            if (selObj.isMdfe())
            {
                return MdfeAutorizacaoBLL.getXMLAutorizacao(selObj);
            }
            else if (selObj.isCfe())
            {
                return CFeBLL.getXMLEnvioDadosVenda(selObj);
            }
            else if (selObj.Dados_NFe.isNFSe())
            {
                return NfseAutorizacaoBLL.getXmlAutorizacao(selObj);
            }
            else
            {
                return NFeBLL.getXML(selObj);
            }
        }
        public static string AssinarXML(Entity.Filial filial, string pArquivoXML, Movimento selObj, bool assinar_para_envio)
        {
            if (selObj.isMdfe())
            {
                // MDF-e is signed at its infMDFe element, which must occur exactly once in the
                // XML.
                return NfBLL.AssinarXML(filial, pArquivoXML, "infMDFe", selObj, assinar_para_envio);
            }
            else if (selObj.isNFSe())
            {
                // NFS-e uses its own signer on the EnviarLoteRpsEnvio element.
                return NfseBLL.signXML(filial, pArquivoXML, "EnviarLoteRpsEnvio");
            }
            else
            {
                // Everything that is not MDF-e or NFS-e, including CF-e, is signed at infNFe.
                return NfBLL.AssinarXML(filial, pArquivoXML, "infNFe", selObj, assinar_para_envio);
            }
        }

        public static void NFeEnviarAutorizacaoAssincrona(Entity.Movimento selObj)
        {
            if (selObj.isMdfe())
            {
                MdfeAutorizacaoBLL.MDFeEnviarAutorizacaoAssincrona( selObj);
            }
            else
            {
                NFeBLL.NFeEnviarAutorizacaoAssincrona(selObj);
            }
        }
        public static void NfEnviarAutorizacao(Entity.Movimento selObj)
        {
            if (selObj.isMdfe()) {
                // MDF-e goes through the asynchronous sender here as well.
                MdfeAutorizacaoBLL.MDFeEnviarAutorizacaoAssincrona(selObj);
            }
            else if(selObj.isNFSe()) {
                NfseAutorizacaoBLL.sendAutorizacao(selObj);
            }
            else {
                NFeBLL.NFeEnviarAutorizacao(selObj);
            }
        }
        /// <summary>
        /// Only NFS-e has a status query. Other kinds return without doing anything.
        /// </summary>
        public static void NfConsultarAutorizacao(Entity.Movimento selObj)
        {
            if (selObj.isNFSe())
            {
                NfseConsultaBLL.sendConsultaRps(selObj);
            }
        }
    }
}
