/*
 * Builds an MDF-e cancellation event and sends it to the event reception service.
 * getXMLCancelamento produces the eventoMDFe XML from a justification and an authorized Movimento.
 * CancelamentoMDFe takes an XML string, posts it, and returns a new Movimento_NFe holding the
 * reply's status; it records the cancellation protocol and reply XML only on status 135.
 */
using Entity;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Util.CustomClasses;
using Util.Extensions;
using static Entity.NFe_WebService;

namespace BLL.NFe.XML.MDFe
{
    public class MdfeCancelamentoBLL
    {
        public static string getXMLCancelamento(string justificativa, Movimento o)
        {
            try
            {
                using (TextWriter textWriter = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlw = new XmlTextWriter(textWriter))
                    {
                        xmlw.WriteStartElement("eventoMDFe");
                        xmlw.WriteAttributeString("versao", "3.00");
                        xmlw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");

                        xmlw.WriteStartElement("infEvento");
                        // The Id joins "ID", the event type, the access key and the sequence "01".
                        // These must match tpEvento and nSeqEvento below, which repeat the same
                        // type and sequence.
                        xmlw.WriteAttributeString("Id", "ID" + "110111" + o.Dados_NFe.Chave_Acesso + "01");
                        xmlw.WriteElementString("cOrgao", o.Filial.Cidades.Cod_UF.ToString());
                        xmlw.WriteElementString("tpAmb", o.Dados_NFe.Tipo_Ambiente.ToString());
                        xmlw.WriteElementString("CNPJ", o.Filial.getFormatCNPJ());
                        xmlw.WriteElementString("chMDFe", o.Dados_NFe.Chave_Acesso);
                        // The event time is the current local clock, formatted with the session
                        // branch's time zone.
                        xmlw.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        xmlw.WriteElementString("tpEvento", "110111");
                        xmlw.WriteElementString("nSeqEvento", "01");
                        xmlw.WriteStartElement("detEvento");
                        xmlw.WriteAttributeString("versaoEvento", "3.00");
                        xmlw.WriteStartElement("evCancMDFe");
                        xmlw.WriteElementString("descEvento", "Cancelamento");
                        // nProt is the MDF-e's authorization protocol, so the movement must
                        // already have been authorized.
                        xmlw.WriteElementString("nProt", o.Dados_NFe.Protocolo_Autorizacao);
                        xmlw.WriteElementString("xJust", justificativa.toNFeRemoveEspeciais());
                        xmlw.WriteEndElement();
                        xmlw.WriteEndElement();
                        xmlw.WriteEndElement();

                        xmlw.WriteEndElement();
                        xmlw.Close();
                    }
                    return textWriter.ToString();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns a new Movimento_NFe rather than updating a Movimento, so the caller must copy
        /// its fields where they belong. On any status other than 135, only Codigo_Status and
        /// Descricao_Status are set.
        /// </summary>
        public static Movimento_NFe CancelamentoMDFe(string xml)
        {
            Movimento_NFe auxNFe = new Movimento_NFe();
            try
            {
                var filial = Login.get.copyFilial;

                X509Certificate2 certificate = filial.getCertificado();
                Servico_ID servico = Servico_ID.MDFeRecepcaoEvento;
                string link = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(Movimento_NFe.MODELO.MDFE), servico).URL;

                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.DefaultConnectionLimit = 9999;
                // These ServicePointManager settings are process-wide and apply to every later
                // HTTP connection.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                BLL.NFe.Evento.MDFe.RecepcaoEvento.MDFeRecepcaoEvento cabec = new BLL.NFe.Evento.MDFe.RecepcaoEvento.MDFeRecepcaoEvento(link, certificate, 9999, filial.Cidades.Cod_UF.ToString(), "3.00");
                XmlDocument envio = new XmlDocument();
                envio.LoadXml(xml);
                XmlNode result = cabec.mdfeRecepcaoEvento(envio);

                if (result == null)
                    throw new Util.Exceptions.ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");

                string strRetorno = string.Empty;

                strRetorno = result.OuterXml;

                XmlDocument e = new XmlDocument()
                {
                    PreserveWhitespace = false
                };
                e.LoadXml(strRetorno);

                if (e.GetElementsByTagName("cStat").Count == 0)
                    throw new Exception("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                auxNFe.Codigo_Status = int.Parse(e.GetElementsByTagName("cStat").Item(0).InnerText);
                auxNFe.Descricao_Status = e.GetElementsByTagName("xMotivo").Item(0).InnerText;

                // On status 135, the registration time, the cancellation protocol and the full
                // reply XML are kept.
                if (auxNFe.Codigo_Status == 135)
                {
                    auxNFe.Data_Hora_Recebimento = e.GetElementsByTagName("dhRegEvento").Item(0).InnerText;
                    auxNFe.Protocolo_Cancelamento = e.GetElementsByTagName("nProt").Item(0).InnerText;
                    auxNFe.XML_Retorno_Canc = e.OuterXml;
                }
            }
            catch (Exception Ex)
            {
                // Only this exact English message becomes the certificate error; all other
                // exceptions are rethrown unchanged.
                if (Ex.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new Exception("Não foi encontrado um certificado válido!");

                throw;
            }
            return auxNFe;
        }
    }
}
