/*
 * Builds and signs generic fiscal events. Building is supported only for NF-e and NFC-e. Signing
 * always targets the infEvento element.
 */
using Entity;
using Util;
using BLL.NFe.XML.NFe;

namespace BLL.NFe.XML {
    public class NfEventoBLL {
        public static string getXMLEvento(Entity.Filial filial, Movimento_NFe.MODELO modelo, string cUFOrgao, string tipoEvento, string descEvento, string chaveNFe) {
            // For any other model an empty string is returned instead of an error, so callers must
            // check for it.
            if (modelo.Equals(Movimento_NFe.MODELO.NFe) || modelo.Equals(Movimento_NFe.MODELO.NFCe)) 
                return NfeEventoBLL.getXMLEnvioEvento(filial, cUFOrgao, tipoEvento, descEvento, chaveNFe);
            else return string.Empty;
        }

        /// <summary>
        /// assinar_para_envio defaults to false, so no NFC-e QR block is added unless the caller
        /// passes true.
        /// </summary>
        public static string AssinarXML(Entity.Filial filial, string pArquivoXML, Movimento selObj, bool assinar_para_envio = false) {
            return NfBLL.AssinarXML(filial, pArquivoXML, "infEvento", selObj, assinar_para_envio);
        }
    }
}
