/*
 * Handles MDF-e closure: it builds the closure event XML, signs it at infEvento and sends it. The
 * XML can come either from a movement or from just an access key and protocol.
 */
using System;
using Entity;
using BLL.NFe.XML.MDFe;

namespace BLL.NFe.XML {
    public class NfEnceraramentoBLL {

       public static string getXMLEncerramento(Entity.Movimento selObj)
        {
            return MdfeEncerramentoBLL.getXMLEncerramento(selObj);
        }

        /// <summary>
        /// This overload builds the closure from a key and protocol alone, with no movement needed.
        /// </summary>
        public static string getXMLEncerramento(String chave,String protocolo)
        {
            return MdfeEncerramentoBLL.getXMLEncerramento(chave, protocolo);
        }

        public static string AssinarXML(Entity.Filial filial, string pArquivoXML, Entity.Movimento selObj, Boolean assinar_para_envio)
        {
            // Closure events are signed at infEvento, which must be unique in the XML.
            return NfBLL.AssinarXML(filial, pArquivoXML, "infEvento", selObj, assinar_para_envio);
        }
        public static Movimento_NFe NFeEnviarEncerramento(string pArquivoXML)
        {
            return MdfeEncerramentoBLL.EncerramentoMDFe(pArquivoXML);
        }


    }
}
