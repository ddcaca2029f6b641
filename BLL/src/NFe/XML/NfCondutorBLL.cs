/*
 * Handles the MDF-e add-driver event: it builds the XML from the movement and driver, signs it at
 * infEvento, then sends it, returning the resulting Movimento_NFe.
 */
using System;
using Entity;
using Util;
using BLL.NFe.XML.MDFe;

namespace BLL.NFe.XML {
    public class NfCondutorBLL {
        public static string getXMLCondutor(Entity.Movimento selObj, MovimentoMDFe condutor)
        {
            return MdfeCondutorBLL.getXMLCondutor(selObj, condutor);
        }

        public static string AssinarXML(Entity.Filial filial, string pArquivoXML, Entity.Movimento selObj, Boolean assinar_para_envio)
        {  
                // Driver events are signed at infEvento, which must be unique in the XML.
                return NfBLL.AssinarXML(filial, pArquivoXML, "infEvento", selObj, assinar_para_envio);  
        }
        public static Movimento_NFe NFeEnviarCondutor(string pArquivoXML)
        {
            return MdfeCondutorBLL.AdicionaCondutorMDFe(pArquivoXML);
        }
    }
}
