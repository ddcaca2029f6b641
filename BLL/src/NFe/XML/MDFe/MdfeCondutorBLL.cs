/*
 * Builds an MDF-e driver-inclusion event and sends it to the event reception service.
 * getXMLCondutor writes the eventoMDFe for one driver entry, using the movement's
 * UltimaSequenciaEvento as the event sequence. AdicionaCondutorMDFe posts a given XML string and
 * returns a new Movimento_NFe with the reply's status. Only on status 135 does that object also
 * get the registration time, protocol and reply XML.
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
    public class MdfeCondutorBLL
    {
        public static string getXMLCondutor(Movimento o, Entity.MovimentoMDFe condutor)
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
                        // The sequence is padded to two digits in the Id but written unpadded in
                        // nSeqEvento, so 2 gives "...02" in the Id and "2" in nSeqEvento. The
                        // value is not incremented here, so the caller must set it before building
                        // the event, and values above 99 lengthen the Id.
                        xmlw.WriteAttributeString("Id", "ID" + "110114" + o.Dados_NFe.Chave_Acesso + o.Dados_NFe.UltimaSequenciaEvento.ToString("00"));
                        xmlw.WriteElementString("cOrgao", o.Filial.Cidades.Cod_UF.ToString());
                        xmlw.WriteElementString("tpAmb", o.Dados_NFe.Tipo_Ambiente.ToString());
                        xmlw.WriteElementString("CNPJ", o.Filial.getFormatCNPJ());
                        xmlw.WriteElementString("chMDFe", o.Dados_NFe.Chave_Acesso);
                        xmlw.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        xmlw.WriteElementString("tpEvento", "110114");
                        xmlw.WriteElementString("nSeqEvento", o.Dados_NFe.UltimaSequenciaEvento.ToString());
                        xmlw.WriteStartElement("detEvento");
                        xmlw.WriteAttributeString("versaoEvento", "3.00");
                        xmlw.WriteStartElement("evIncCondutorMDFe");
                        xmlw.WriteElementString("descEvento", "Inclusao Condutor");
                        xmlw.WriteStartElement("condutor");
                        // The name and the formatted CPF both have special characters removed
                        // before being written.
                        xmlw.WriteElementString("xNome", condutor.CondutorNome.toNFeRemoveEspeciais());
                        xmlw.WriteElementString("CPF", condutor.getFormatCondutorCPF.toNFeRemoveEspeciais());
                        xmlw.WriteEndElement();//condutor
                        xmlw.WriteEndElement();//evIncCondutorMDFe
                        xmlw.WriteEndElement();//detEvento
                        xmlw.WriteEndElement();//infEvento
                        xmlw.WriteEndElement();//eventoMDFe
                        xmlw.Close();
                    }
                    return textWriter.ToString();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns a new Movimento_NFe instead of updating the movement. On status 135, the event
        /// protocol and reply are stored in Protocolo_Autorizacao and XML_Autorizacao, fields that
        /// share their names with the MDF-e's own authorization data.
        /// </summary>
        public static Movimento_NFe AdicionaCondutorMDFe(string xml)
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
                // These ServicePointManager settings are global to the process, not limited to
                // this request.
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

                // On any other status, only Codigo_Status and Descricao_Status are filled in the
                // returned object.
                if (auxNFe.Codigo_Status == 135)
                {
                    auxNFe.Data_Hora_Recebimento = e.GetElementsByTagName("dhRegEvento").Item(0).InnerText;
                    auxNFe.Protocolo_Autorizacao = e.GetElementsByTagName("nProt").Item(0).InnerText;
                    auxNFe.XML_Autorizacao = e.OuterXml;
                }
            }
            catch (Exception Ex)
            {
                // Only this exact English message is mapped to the certificate error; anything
                // else is rethrown as is.
                if (Ex.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new Exception("Não foi encontrado um certificado válido!");

                throw;
            }
            return auxNFe;
        }

    }
}
