/*
 * Routes each cancellation step to the handler for the movement's model, using the Dados_NFe model
 * enum. The steps are building the XML, signing it and sending it. MDF-e, CF-e and NFS-e have
 * their own handlers. Anything else, such as NF-e or NFC-e, falls to the NF-e code.
 */
using Util;
using Entity;
using BLL.NFe.XML.NFSe;
using Util.Exceptions;
using BLL.NFe.XML.MDFe;

namespace BLL.NFe.XML {
    public class NfCancelamentoBLL {
        public static string getXMLCancelamento(string justificativa, Entity.Movimento selObj) {
            if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.MDFE)) {
                return MdfeCancelamentoBLL.getXMLCancelamento(justificativa, selObj);
            }
            else if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe)) {
                // The CF-e cancellation XML ignores the justification.
                return  CFeBLL.getXML_Cancelamento(selObj);
            }
            else if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
            {
                return NfseCancelamentoBLL.getXmlCancelamento(justificativa, selObj);
            }
            else {
                return NFeBLL.getXML_Cancelamento(justificativa, selObj);
            }
        }

        /// <summary>
        /// assinar_para_envio defaults to false, so the NFC-e QR block is not added to cancellation
        /// events unless a caller asks for it.
        /// </summary>
        public static string AssinarXML(Entity.Filial filial, string pArquivoXML, Entity.Movimento selObj, bool assinar_para_envio = false) {
            if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.MDFE)) {
                // MDF-e and the default branch both sign the infEvento element. CF-e has no branch
                // here and is also signed at infEvento.
                return NfBLL.AssinarXML(filial, pArquivoXML, "infEvento", selObj, assinar_para_envio);
            }
            else if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
            {
                // NFS-e is signed at its Pedido element by its own signer.
                return NfseBLL.signXML(filial, pArquivoXML, "Pedido");
            }
                else {
                return NfBLL.AssinarXML(filial, pArquivoXML, "infEvento", selObj, assinar_para_envio);
            }
        }
        /// <summary>
        /// pcChaveCf is used only on the CF-e path.
        /// </summary>
        public static Movimento_NFe NFCancelamentoEnviar(string pArquivoXML, string lote, Entity.Movimento selObj, string pcChaveCf = null) {

            if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.MDFE)) {
                // The MDF-e cancellation takes only the signed XML.
                return MdfeCancelamentoBLL.CancelamentoMDFe(pArquivoXML);
            }
            else if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.CFe)) {
                return BLL.CFeBLL.CancelamentoCFe(pArquivoXML, pcChaveCf).MovimentoNFe;
            }
            else if (selObj.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
            {
                return NfseCancelamentoBLL.sendCancelamento(selObj);
            }
            else {
                // The model is passed on, so NF-e and NFC-e share this path.
                return NFeBLL.NFeCancelamentoNFe(selObj.Dados_NFe.getModelo, pArquivoXML, selObj.Dados_NFe);
            }
        }
    }
}
