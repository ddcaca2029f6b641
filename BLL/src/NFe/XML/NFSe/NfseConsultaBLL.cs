/*
 * Queries the city's SOAP service for a service invoice's status and, once the batch is finished,
 * copies the issued invoice's data onto the movement. sendConsultaRps is the entry point. It
 * resolves the certificate and endpoint from the logged-in branch, sends the batch-status request
 * from getXmlConsultaSituacaoLoteRps, and parses the document carried as text in the reply. When
 * the status is CONCLUIDO, it sends the RPS request from getXmlConsultaNfseRps through a second
 * client on the same endpoint and fills mov.Dados_NFe from the CompNfse it gets back. The four
 * request builders share one shape: a default request namespace on the root plus "tc" (and usually
 * "ts") prefixes, with the provider identified by CNPJ and municipal registration. The results are
 * written into the movement passed in, not returned.
 */
using BLL.NFe.SOAP.NFe;
using BLL.NFe.SOAP.NFSe;
using DAL;
using Entity;
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.XPath;
using static Entity.NFe_WebService;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.NFe.XML.NFSe
{
    /// <summary>
    /// Builds the status queries for service invoices and, once a batch is finished, fills the
    /// invoice data from the issued document.
    /// </summary>
    public class NfseConsultaBLL
    {
        /// <summary>
        /// Schema namespaces for complex and simple types, bound to the "tc" and "ts" prefixes in
        /// each request root that declares them and reused by the namespace manager that reads the
        /// RPS reply.
        /// </summary>
        private const string tpComplexos = "http://www.issnetonline.com.br/webserviceabrasf/vsd/tipos_complexos.xsd";
        private const string tpSimples = "http://www.issnetonline.com.br/webserviceabrasf/vsd/tipos_simples.xsd";

        private const string prefixTC = "tc";
        private const string prefixTS = "ts";

        /// <summary>
        /// Builds the batch-status request that sendConsultaRps sends first. The provider and the
        /// NfseProtocolo from the movement identify the batch whose Situacao the service reports.
        /// </summary>
        public static string getXmlConsultaSituacaoLoteRps(Entity.Movimento mov)
        {
            TextWriter tw = new Utf8StringWriter();

            try
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.Formatting = Formatting.Indented;
                    write.WriteStartDocument();
                    // The root uses a default namespace, not a prefix. Child elements written
                    // without a prefix, such as Prestador and Protocolo, therefore belong to the
                    // service's request namespace.
                    write.WriteStartElement("ConsultarSituacaoLoteRpsEnvio");
               
                    write.WriteAttributeString("xmlns", @"http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_consultar_situacao_lote_rps_envio.xsd");
                    write.WriteAttributeString("xmlns", prefixTC, null, tpComplexos);
                    write.WriteAttributeString("xmlns", prefixTS, null, tpSimples);

                    write.WriteStartElement("Prestador");
                    // The provider is always identified through Cnpj inside CpfCnpj; no branch of
                    // these builders writes a Cpf.
                    write.WriteStartElement(prefixTC,"CpfCnpj", null);
                    write.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ()); //tc:Cnpj
                    write.WriteEndElement();
                    write.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal()); //tc:InscricaoMunicipal
                    // This closes Prestador. The Protocolo element below must stay outside it,
                    // directly under the root.
                    write.WriteEndElement();
                    write.WriteElementString("Protocolo", mov.Dados_NFe.NfseProtocolo.ToString());
                    // Closes the root, the last open element, so the document is complete when the
                    // writer is disposed.
                    write.WriteEndElement();
                }

                // Read only after the using block, so the disposed writer has flushed all its
                // output into tw.
                return tw.ToString();
            }
            catch
            {
                // The bare rethrow keeps the original stack trace; nothing is handled or wrapped
                // here.
                throw;
            }
        }

        /// <summary>
        /// Builds the request that fetches an issued invoice by its RPS identification.
        /// sendConsultaRps sends it only after the batch status is CONCLUIDO, reading RpsNumero,
        /// RpsSerie and RpsTipo from the movement.
        /// </summary>
        public static string getXmlConsultaNfseRps(Entity.Movimento mov)
        {
            TextWriter tw = new Utf8StringWriter();

            try
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.Formatting = Formatting.Indented;
                    write.WriteStartDocument();
                    write.WriteStartElement("ConsultarNfseRpsEnvio");

                    write.WriteAttributeString("xmlns", @"http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_consultar_nfse_rps_envio.xsd");
                    write.WriteAttributeString("xmlns", prefixTC, null, tpComplexos);
                    write.WriteAttributeString("xmlns", prefixTS, null, tpSimples);

                    // IdentificacaoRps is unprefixed and so sits in the request's default
                    // namespace, while its children carry the "tc" prefix.
                    write.WriteStartElement("IdentificacaoRps");
                    write.WriteElementString(prefixTC, "Numero", null, mov.Dados_NFe.RpsNumero.ToString());
                    write.WriteElementString(prefixTC, "Serie", null, mov.Dados_NFe.RpsSerie);
                    write.WriteElementString(prefixTC, "Tipo", null, mov.Dados_NFe.RpsTipo);
                    write.WriteEndElement();

                    write.WriteStartElement("Prestador");
                    write.WriteStartElement(prefixTC, "CpfCnpj", null);
                    write.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ()); //tc:Cnpj
                    write.WriteEndElement();
                    write.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal()); //tc:InscricaoMunicipal
                    // These two closes end Prestador and then the root, leaving IdentificacaoRps
                    // and Prestador as siblings under the root.
                    write.WriteEndElement();
                    write.WriteEndElement();
                }

                return tw.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the same provider and Protocolo body as the status request; only the root name
        /// and its default namespace differ.
        /// </summary>
        public static string getXmlConsultaLoteRps(Entity.Movimento mov)
        {
            TextWriter tw = new Utf8StringWriter();

            try
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.Formatting = Formatting.Indented;
                    write.WriteStartDocument();
                    write.WriteStartElement("ConsultarLoteRpsEnvio");

                    write.WriteAttributeString("xmlns", @"http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_consultar_lote_rps_envio.xsd");
                    write.WriteAttributeString("xmlns", prefixTC, null, tpComplexos);
                    write.WriteAttributeString("xmlns", prefixTS, null, tpSimples);

                    write.WriteStartElement("Prestador");
                    write.WriteStartElement(prefixTC, "CpfCnpj", null);
                    write.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ()); //tc:Cnpj
                    write.WriteEndElement();
                    write.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal()); //tc:InscricaoMunicipal
                    write.WriteEndElement();
                    write.WriteElementString("Protocolo", mov.Dados_NFe.NfseProtocolo.ToString());
                    write.WriteEndElement();
                }

                return tw.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sends only the provider identification, with no protocol, RPS or other filter in the
        /// request.
        /// </summary>
        public static string getXmlConsultaNfse(Entity.Movimento mov)
        {
            TextWriter tw = new Utf8StringWriter();

            try
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.Formatting = Formatting.Indented;
                    write.WriteStartDocument();
                    write.WriteStartElement("ConsultarNfseEnvio");

                    // Unlike the other queries, this request declares no "ts" namespace.
                    write.WriteAttributeString("xmlns", @"http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_consultar_nfse_envio.xsd");
                    write.WriteAttributeString("xmlns", prefixTC, null, tpComplexos);

                    write.WriteStartElement("Prestador");
                    write.WriteStartElement(prefixTC, "CpfCnpj", null);
                    write.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ()); //tc:Cnpj
                    write.WriteEndElement();
                    write.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal()); //tc:InscricaoMunicipal
                    write.WriteEndElement();
                    // Closes the root after Prestador.
                    write.WriteEndElement();
                }

                return tw.ToString();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Queries the batch status by protocol. Only when the status equals CONCLUIDO is a second
        /// call made to fetch the issued invoice by its RPS identification.
        /// </summary>
        public static void sendConsultaRps(Movimento mov)
        {
            try
            {
                // The certificate, state, city and environment come from this copy of the branch,
                // while the timeouts below are read from Login.get.Filial.
                Filial fil = Login.get.copyFilial;

                // The same certificate is attached to both SOAP clients created below as their
                // client certificate.
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificado = fil.getCertificado();

                Servico_ID servId;

                // Only the NFSE model resolves to a service id; any other model throws before any
                // request is made.
                if (mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
                    servId = Servico_ID.NFSE;
                else
                    throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFSe");

                // One endpoint serves both the status query and the RPS query.
                string endPoint = NFe_WebServicesBLL.get(fil.UF, fil.Cidades.Cod_Cidade, fil.getNFe_Ambiente(mov.Dados_NFe.getModelo), servId).URL;

                // These process-wide settings are applied before the first client is created, so
                // they are in effect for both requests.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.DefaultConnectionLimit = Login.get.Filial.TimeoutEnvioNota;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // TimeoutEnvioNota becomes the client's Timeout, which SoapHttpClientProtocol
                // reads in milliseconds.
                SoapConsultaSituacaoLoteRpsNfseBLL soapConsul = new SoapConsultaSituacaoLoteRpsNfseBLL(endPoint, certificado, Login.get.Filial.TimeoutEnvioNota);

                // The RPS query that follows uses the RpsNumero, RpsSerie and RpsTipo already
                // stored on the movement, so they must be set before this call.
                XmlNode result = soapConsul.ConsultaSituacaoLoteRPS(getXmlConsultaSituacaoLoteRps(mov));

                // Whitespace is dropped, so InnerText values read later contain no indentation
                // text nodes.
                XmlDocument doc = new XmlDocument() { PreserveWhitespace = false };

                // As with cancellation, the answer document arrives as text inside the SOAP result
                // node and has to be parsed again.
                doc.LoadXml(result.InnerText);

                // A reply may carry either a Situacao or a ListaMensagemRetorno. Situacao is
                // checked first, and a reply with neither throws.
                if (doc.GetElementsByTagName("Situacao").Count.isGreaterThanZero())
                {
                    // The status is compared against the enum's integer values.
                    if (doc.GetElementsByTagName("Situacao").Item(0).InnerText.toInt().Equals(Movimento_NFe.STATUS_NFSE.CONCLUIDO.toInt()))
                    {
                        // A second client for the RPS query, built with the same endpoint,
                        // certificate and timeout.
                        SoapConsultaNfseRpsBLL soapConsultaRPS = new SoapConsultaNfseRpsBLL(endPoint, certificado, Login.get.Filial.TimeoutEnvioNota);

                        // Sent only for the CONCLUIDO status; PROCESSANDO and NAO_CONCLUIDO just
                        // record NAO_CONCLUIDO, and any other Situacao value leaves the movement
                        // untouched.
                        XmlNode resultRPS = soapConsultaRPS.ConsultarNFSePorRPS(getXmlConsultaNfseRps(mov));

                        // The same document is reloaded with the RPS reply, which discards the
                        // status reply from here on.
                        doc.LoadXml(resultRPS.InnerText);

                        // XPath ignores default namespaces, so the reply's default namespace is
                        // bound to "ns"; without it, //ns:CompNfse would match nothing and the
                        // next line would throw.
                        XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                        nsmgr.AddNamespace("ns", "http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_consultar_nfse_rps_resposta.xsd");
                        nsmgr.AddNamespace(prefixTC, tpComplexos);
                        nsmgr.AddNamespace(prefixTS, tpSimples);

                        // Each SelectSingleNode result is dereferenced directly, so any missing
                        // element throws a NullReferenceException and aborts the update part way.
                        // Fields already assigned stay changed.
                        mov.Dados_NFe.XML_Autorizacao = doc.SelectSingleNode("//ns:CompNfse", nsmgr).OuterXml;

                        // DataEmissaoRps goes to Data_Emissao, while the invoice's DataEmissao
                        // goes to Data_Autorizacao.
                        mov.Dados_NFe.Data_Emissao = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:DataEmissaoRps", nsmgr).InnerText.toDateTime();
                        mov.Dados_NFe.Data_Autorizacao = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:DataEmissao", nsmgr).InnerText.toDateTime();
                        // The invoice's CodigoVerificacao is stored as the authorisation protocol.
                        mov.Dados_NFe.Protocolo_Autorizacao = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:CodigoVerificacao", nsmgr).InnerText;

                        // The RPS identifiers are overwritten with the values the service echoes
                        // back for the issued invoice.
                        mov.Dados_NFe.RpsTipo = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:IdentificacaoRps/tc:Tipo", nsmgr).InnerText;
                        mov.Dados_NFe.RpsSerie = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:IdentificacaoRps/tc:Serie", nsmgr).InnerText;
                        mov.Dados_NFe.RpsNumero = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:IdentificacaoRps/tc:Numero", nsmgr).InnerText.toInt();

                        // The issued invoice number stored here is what the cancellation request
                        // later sends as Numero.
                        mov.Dados_NFe.Numero_Nota = doc.SelectSingleNode("//ns:CompNfse/tc:Nfse/tc:InfNfse/tc:Numero", nsmgr).InnerText.toInt();

                        // Marks the movement as completed; Descricao_Status comes from the enum's
                        // description.
                        mov.Dados_NFe.Descricao_Status = Movimento_NFe.STATUS_NFSE.CONCLUIDO.toStringDescription();
                        // 100 is stored as the authorised status code for a completed service
                        // invoice.
                        mov.Dados_NFe.Codigo_Status = 100;
                    }
                    else if (doc.GetElementsByTagName("Situacao").Item(0).InnerText.toInt().Equals(Movimento_NFe.STATUS_NFSE.PROCESSANDO.toInt()) ||
                        doc.GetElementsByTagName("Situacao").Item(0).InnerText.toInt().Equals(Movimento_NFe.STATUS_NFSE.NAO_CONCLUIDO.toInt()))
                        mov.Dados_NFe.Descricao_Status = Movimento_NFe.STATUS_NFSE.NAO_CONCLUIDO.toStringDescription();
                }
                else if (doc.GetElementsByTagName("ListaMensagemRetorno").Count.isGreaterThanZero())
                {
                    // When a Codigo element is missing, the empty string is turned into the status
                    // code after filtering to digits.
                    mov.Dados_NFe.cMsg = mov.Dados_NFe.Codigo_Status = (doc.GetElementsByTagName("Codigo").Item(0)?.InnerText ?? string.Empty).filterNumbers().toInt();
                    // A message list always records NAO_CONCLUIDO, whatever Codigo the service
                    // returns.
                    mov.Dados_NFe.Descricao_Status = Movimento_NFe.STATUS_NFSE.NAO_CONCLUIDO.toStringDescription();
                    // Only the first Mensagem is kept; any later messages in the list are ignored.
                    mov.Dados_NFe.strMensagemRetorno = doc.GetElementsByTagName("Mensagem").Item(0)?.InnerText ?? string.Empty;
                }
                else
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado o XML de retorno!");

            }
            catch (Exception e)
            {
                // This is the same exact-text match on the TLS failure message that the
                // cancellation send uses.
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");

                // Rethrows everything else unchanged, including the ExceptionFP errors raised
                // inside the try.
                throw;
            }

        }
    }
}
