/*
 * Builds and sends the MDF-e closing event, event type 110112. Both getXMLEncerramento overloads
 * write the same eventoMDFe document into a string. One reads the key, protocol, environment and
 * closing city from a Movimento. The other takes the key and protocol directly and uses the
 * logged-in branch's own city as the closing place. EncerramentoMDFe sends an XML string as given,
 * using the branch certificate, to the event reception URL for the branch's UF and environment. It
 * then copies cStat, xMotivo and, on status 135, the registration time, protocol and full reply
 * into a new Movimento_NFe.
 */
using System;
using System.IO;
using System.Net;
using Entity;
using System.Xml;
using Util.CustomClasses;
using Util.Extensions;
using System.Security.Cryptography.X509Certificates;
using static Entity.NFe_WebService;
using Util.Exceptions;
using BLL.NFe.Evento.MDFe.RecepcaoEvento;

namespace BLL.NFe.XML.MDFe
{
    public class MdfeEncerramentoBLL
    {
        /// <summary>
        /// Pega o XML de encerramento com variável pronta.
        /// </summary>
        public static string getXMLEncerramento(Movimento mov)
        {
            try
            {
                // The closing city comes from the movement's MDF-e end UF and city, not from the
                // branch; its codes fill cUF and cMun at the end of the event.
                Cidades CidadeFim = CidadesBLL.get(mov.UFFimMDFe, mov.CidadeFimMDFe);

                // No XML declaration is written, so the returned text starts directly at the
                // eventoMDFe element.
                using (TextWriter writer = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlSegundoGrupo = new XmlTextWriter(writer))
                    {
                        xmlSegundoGrupo.WriteStartElement("eventoMDFe");
                        xmlSegundoGrupo.WriteAttributeString("versao", "3.00"); ;
                        // The default namespace is written as a plain attribute, so every element
                        // below is serialized without a prefix.
                        xmlSegundoGrupo.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");

                        xmlSegundoGrupo.WriteStartElement("infEvento");

                        // The Id joins the fixed prefix, the event type, the access key and the
                        // sequence; its trailing "01" must match nSeqEvento below, so both change
                        // together.
                        xmlSegundoGrupo.WriteAttributeString("Id", "ID110112" + mov.Dados_NFe.Chave_Acesso + "01");

                        // cOrgao uses the branch UF code with no padding, while cUF further down
                        // is padded with "00", so code 5 gives "5" here and "05" there.
                        xmlSegundoGrupo.WriteElementString("cOrgao", mov.Filial.Cidades.Cod_UF.ToString());
                        // The environment is taken from the movement's own NFe data, not from the
                        // branch setting used by the other overload.
                        xmlSegundoGrupo.WriteElementString("tpAmb", mov.Dados_NFe.Tipo_Ambiente.ToString());
                        xmlSegundoGrupo.WriteElementString("CNPJ", mov.Filial.getFormatCNPJ());
                        xmlSegundoGrupo.WriteElementString("chMDFe", mov.Dados_NFe.Chave_Acesso);

                        // The event time is the current clock converted with the logged-in
                        // branch's time zone, even though the CNPJ above comes from mov.Filial.
                        xmlSegundoGrupo.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        xmlSegundoGrupo.WriteElementString("tpEvento", "110112");
                        // The sequence is fixed at 01, so building the event twice for one key
                        // yields the same Id.
                        xmlSegundoGrupo.WriteElementString("nSeqEvento", "01");
                        xmlSegundoGrupo.WriteStartElement("detEvento");
                        xmlSegundoGrupo.WriteAttributeString("versaoEvento", "3.00");

                        xmlSegundoGrupo.WriteStartElement("evEncMDFe");
                        xmlSegundoGrupo.WriteElementString("descEvento", "Encerramento");
                        xmlSegundoGrupo.WriteElementString("nProt", mov.Dados_NFe.Protocolo_Autorizacao);
                        // The closing date is the local date at build time, with no time or zone
                        // part.
                        xmlSegundoGrupo.WriteElementString("dtEnc", DateTime.Now.ToString("yyyy-MM-dd"));
                        xmlSegundoGrupo.WriteElementString("cUF", CidadeFim.Cod_UF.ToString("00"));
                        xmlSegundoGrupo.WriteElementString("cMun", CidadeFim.Cod_Cidade.ToString());

                        // These four calls close evEncMDFe, detEvento, infEvento and eventoMDFe,
                        // in that order.
                        xmlSegundoGrupo.WriteEndElement();
                        xmlSegundoGrupo.WriteEndElement();
                        xmlSegundoGrupo.WriteEndElement();
                        xmlSegundoGrupo.WriteEndElement();

                        // Close flushes the pending end tags into writer before its text is read
                        // on the return below.
                        xmlSegundoGrupo.Close();
                    }
                    return writer.ToString();
                }
            }
            catch
            {
                // Rethrows with the original stack; nothing is handled here.
                throw;
            }
        }

        /// <summary>
        /// Builds the same event from a bare key and protocol; every other value, including tpAmb
        /// from MDFe_Ambiente and the closing city, comes from the logged-in branch.
        /// </summary>
        public static string getXMLEncerramento(string chave, string protocolo)
        {
            try
            {
                Filial filial = Login.get.Filial;

                using (TextWriter writer = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlSegundoGrupo = new XmlTextWriter(writer))
                    {
                        xmlSegundoGrupo.WriteStartElement("eventoMDFe");
                        xmlSegundoGrupo.WriteAttributeString("versao", "3.00"); ;
                        xmlSegundoGrupo.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");

                        xmlSegundoGrupo.WriteStartElement("infEvento");

                        xmlSegundoGrupo.WriteAttributeString("Id", "ID110112" + chave + "01");

                        xmlSegundoGrupo.WriteElementString("cOrgao", filial.Cidades.Cod_UF.ToString());
                        xmlSegundoGrupo.WriteElementString("tpAmb", filial.MDFe_Ambiente.ToString());
                        xmlSegundoGrupo.WriteElementString("CNPJ", filial.getFormatCNPJ());
                        xmlSegundoGrupo.WriteElementString("chMDFe", chave);

                        xmlSegundoGrupo.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(filial.Fuso_Horario));
                        xmlSegundoGrupo.WriteElementString("tpEvento", "110112");
                        xmlSegundoGrupo.WriteElementString("nSeqEvento", "01");
                        xmlSegundoGrupo.WriteStartElement("detEvento");
                        xmlSegundoGrupo.WriteAttributeString("versaoEvento", "3.00");

                        xmlSegundoGrupo.WriteStartElement("evEncMDFe");
                        xmlSegundoGrupo.WriteElementString("descEvento", "Encerramento");
                        xmlSegundoGrupo.WriteElementString("nProt", protocolo);
                        xmlSegundoGrupo.WriteElementString("dtEnc", DateTime.Now.ToString("yyyy-MM-dd"));
                        // The closing place here is the branch's own city, unlike the overload
                        // above, which uses the movement's end city.
                        xmlSegundoGrupo.WriteElementString("cUF", filial.Cidades.Cod_UF.ToString("00"));
                        xmlSegundoGrupo.WriteElementString("cMun", filial.Cidades.Cod_Cidade.ToString());

                        xmlSegundoGrupo.WriteEndElement();
                        xmlSegundoGrupo.WriteEndElement();
                        xmlSegundoGrupo.WriteEndElement();
                        xmlSegundoGrupo.WriteEndElement();

                        xmlSegundoGrupo.Close();
                    }
                    return writer.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        public static Movimento_NFe EncerramentoMDFe(string xml)
        {
            var movimentoNfe = new Movimento_NFe();

            try
            {
                //PEGA OS DADOS DA FILIAL////////
                Filial filialNfe = Login.get.copyFilial;
                // The certificate comes from a copy of the logged-in branch and is used both for
                // the TLS channel and by the event client.
                X509Certificate2 x509 = filialNfe.getCertificado();
                var versao = "3.00";

                //PEGA A URL DO WEBSERVICE DE ACORDO COM A UF E TIPO DE AMBIENTE///////
                Movimento_NFe.MODELO modelo = Movimento_NFe.MODELO.MDFE;
                Servico_ID servico = Servico_ID.EventoMDFeZeroUm_RecepcaoEvento;
                // The URL is looked up by branch UF, the branch environment for the MDF-e model,
                // and the event reception service.
                string url = NFe_WebServicesBLL.get(filialNfe.UF, filialNfe.getNFe_Ambiente(modelo), servico).URL;
                // These ServicePointManager settings are process-wide and apply to every later
                // HTTP connection, which is limited to TLS 1.2.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.DefaultConnectionLimit = 9999;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //CHAMA O WEBSERVICE/////
                var mdfeRecepcaoEvento = new MDFeRecepcaoEvento(url, x509, 9999, filialNfe.Cidades.Cod_UF.ToString(), versao);
                var xmlDoc = new XmlDocument();
                // A malformed input string makes LoadXml throw, and that error reaches the caller
                // through the catch below.
                xmlDoc.LoadXml(xml);
                XmlNode retorno = mdfeRecepcaoEvento.mdfeRecepcaoEvento(xmlDoc);

                if (retorno == null) throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                // The reply node is reparsed into its own document so the tag searches below cover
                // the whole reply from its root.
                string docEventoCancelamento = retorno.OuterXml;

                var xmlCancelamento = new XmlDocument { PreserveWhitespace = false };
                xmlCancelamento.LoadXml(docEventoCancelamento);

                //TRATA O RETORNO///////////////////////////////////////////////////////////////////////////////////
                if (xmlCancelamento.GetElementsByTagName("cStat").Count == 0)
                    throw new Exception("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");
                // The first cStat in document order is used; a non-numeric value makes int.Parse
                // throw.
                movimentoNfe.Codigo_Status = int.Parse(xmlCancelamento.GetElementsByTagName("cStat").Item(0).InnerText);
                movimentoNfe.Descricao_Status = xmlCancelamento.GetElementsByTagName("xMotivo").Item(0).InnerText;
                // Only status 135 fills the time, protocol and reply XML; any other status returns
                // with just the code and description set, so callers must check Codigo_Status.
                if (movimentoNfe.Codigo_Status == 135 /* Evento registrado e vinculado. */)
                {
                    movimentoNfe.Data_Hora_Recebimento = xmlCancelamento.GetElementsByTagName("dhRegEvento").Item(0).InnerText;
                    movimentoNfe.ProtocoloEncerramento = xmlCancelamento.GetElementsByTagName("nProt").Item(0).InnerText;
                    movimentoNfe.XMLRetornoEncerramento = xmlCancelamento.OuterXml;
                }
            }
            catch(Exception ex)
            {
                // Only this exact English framework message is turned into the certificate
                // message; every other exception is rethrown unchanged.
                if (ex.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel.")) throw new Exception("Não foi encontrado um certificado válido!");
                throw;
            }

            // A new object is returned on every call; the Movimento that owns the MDF-e is not
            // updated here.
            return movimentoNfe;
        }
    }
}
