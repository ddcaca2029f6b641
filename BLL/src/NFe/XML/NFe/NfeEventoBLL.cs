/*
 * Builds the XML for an NF-e event request and returns it as a string. The root evento holds an
 * infEvento block with the event Id, receiving body, environment, CNPJ, access key, timestamp and
 * fixed sequence and version values. Inside it, a detEvento block carries the description, plus a
 * fixed justification when the type matches Operacao_nao_realizada. The writer opens and closes
 * elements in nested order and is closed before the string is read.
 */
using Entity;
using System;
using System.IO;
using System.Xml;
using Util.Extensions;

namespace BLL.NFe.XML.NFe
{
    public class NfeEventoBLL
    {
        public static string getXMLEnvioEvento(Filial filial, string cUFOrgao, string tipoEvento, string descEvento, string chaveNFe)
        {
            try
            {
                using (TextWriter txtWriter = new Util.CustomClasses.Utf8StringWriter())
                {
                    using (XmlTextWriter xmldoc = new XmlTextWriter(txtWriter))
                    {
                        xmldoc.WriteStartElement("evento");
                        xmldoc.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                        xmldoc.WriteAttributeString("versao", "1.00");
                        //infEvento
                        xmldoc.WriteStartElement("infEvento");
                        // The Id is "ID" + type + key + "01". For example, type "T" and key "K"
                        // give "IDTK01". The trailing "01" and the nSeqEvento of "1" below are
                        // both fixed, so every event built here is numbered as sequence one.
                        xmldoc.WriteAttributeString("Id", "ID" + tipoEvento + chaveNFe + "01");
                        // cOrgao = Código do Órgão de recepção do Evento. Utilizar a Tabela do IBGE
                        xmldoc.WriteElementString("cOrgao", cUFOrgao);
                        xmldoc.WriteElementString("tpAmb", filial.NFe_Ambiente.ToString());
                        xmldoc.WriteElementString("CNPJ", filial.getFormatCNPJ());
                        xmldoc.WriteElementString("chNFe", chaveNFe);
                        // The timestamp is taken when the XML is built and formatted with the
                        // branch's configured time zone.
                        xmldoc.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(filial.Fuso_Horario));
                        xmldoc.WriteElementString("tpEvento", tipoEvento);
                        xmldoc.WriteElementString("nSeqEvento", "1");
                        xmldoc.WriteElementString("verEvento", "1.00");
                        //detEvento
                        xmldoc.WriteStartElement("detEvento");
                        xmldoc.WriteAttributeString("versao", "1.00");
                        xmldoc.WriteElementString("descEvento", descEvento);
                        // xJust / Informar de acordo com o schema PL_008h
                        if (tipoEvento.Equals(Movimento_NFe_Evento.TIPO_EVENTO.Operacao_nao_realizada.toStringDescription()))
                            xmldoc.WriteElementString("xJust", "Operacao nao pode ser realizada");
                        // Closes detEvento, then infEvento, then evento. Removing one of these
                        // leaves the document unclosed.
                        xmldoc.WriteEndElement();
                        xmldoc.WriteEndElement();
                        xmldoc.WriteEndElement();
                        // Closing the writer flushes it into txtWriter, so the ToString below sees
                        // the complete document.
                        xmldoc.Close();
                    }
                    return txtWriter.ToString();
                }
            }
            catch
            {
                // Rethrows the original exception with its stack trace intact.
                throw;
            }
        }


    }
}
