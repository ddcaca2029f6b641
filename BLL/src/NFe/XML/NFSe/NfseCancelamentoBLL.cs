/*
 * Builds the NFSe cancellation request and sends a stored one, folding the reply into the
 * movement's NFe data. getXmlCancelamento writes CancelarNfseEnvio from the movement and a
 * justification; sendCancelamento posts XML_Canc with the branch certificate to a URL looked up by
 * state, city, environment and service. The reply's text is parsed as its own document: code 1
 * marks the note cancelled, any other code only records the message.
 */
using Entity;
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using BLL.NFe.SOAP.NFe;
using DAL;
using static Entity.NFe_WebService;
using BLL.NFe.SOAP.NFSe;
using System.Net;

namespace BLL.NFe.XML.NFSe
{
    public class NfseCancelamentoBLL
    {
        private const string tpComplexos = "http://www.issnetonline.com.br/webserviceabrasf/vsd/tipos_complexos.xsd";
        private const string tpSimples = "http://www.issnetonline.com.br/webserviceabrasf/vsd/tipos_simples.xsd";
        private const string tpP1 = "http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_cancelar_nfse_envio.xsd";

        private const string prefixTC = "tc";
        private const string prefixTS = "ts";
        private const string prefixP1 = "p1";

        /// <summary>
        /// Reads Dados_NFe, Filial and CidadePrestacao from mov, so any of them being null raises a
        /// NullReferenceException.
        /// </summary>
        public static string getXmlCancelamento(string justificativa, Entity.Movimento mov)
        {
            TextWriter tw = new Utf8StringWriter();

            try
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.Formatting = Formatting.Indented;
                    write.WriteStartDocument();
                    write.WriteStartElement(prefixP1, "CancelarNfseEnvio", tpP1);

                    // Declares tc and ts on the root so the child elements below can be written
                    // with a null namespace and still resolve their prefixes.
                    write.WriteAttributeString("xmlns", prefixTC, null, tpComplexos);
                    write.WriteAttributeString("xmlns", prefixTS, null, tpSimples);

                    write.WriteStartElement("Pedido");

                    write.WriteStartElement(prefixTC, "InfPedidoCancelamento", null);

                    write.WriteStartElement(prefixTC, "IdentificacaoNfse", null);

                    write.WriteElementString(prefixTC, "Numero", null, mov.Dados_NFe.Numero_Nota.ToString());

                    write.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ());
                    write.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal());
                    write.WriteElementString(prefixTC, "CodigoMunicipio", null, mov.CidadePrestacao.Cod_Cidade.ToString());

                    write.WriteEndElement();

                    // The cancellation code is always sent as 1, whatever the justification says.
                    write.WriteElementString(prefixTC, "CodigoCancelamento", null, "1");
                    write.WriteElementString(prefixTC, "MotivoCancelamentoNfse", null, justificativa);

                    write.WriteEndElement();

                    write.WriteEndElement();
                    write.WriteEndElement();
                }

                return tw.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fills in and returns the same Dados_NFe object held by mov, so callers see the result
        /// through either reference.
        /// </summary>
        public static Movimento_NFe sendCancelamento(Movimento mov)
        {
            try
            {
                Filial fil = Login.get.copyFilial;

                System.Security.Cryptography.X509Certificates.X509Certificate2 certificado = fil.getCertificado();

                Servico_ID servId;

                // Only the NFSe model gets a service id; any other model stops here with an
                // ExceptionFP before any network call.
                if (mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
                    servId = Servico_ID.NFSE;
                else
                    throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFSe");

                string endPoint = NFe_WebServicesBLL.get(fil.UF, fil.Cidades.Cod_Cidade, fil.getNFe_Ambiente(mov.Dados_NFe.getModelo), servId).URL;

                // These ServicePointManager settings are process-wide and stay in effect for every
                // later HTTP request, not just this one.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.DefaultConnectionLimit = Login.get.Filial.TimeoutEnvioNota;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                SoapCancelamentoNfseBLL soap = new SoapCancelamentoNfseBLL(endPoint, certificado, Login.get.Filial.TimeoutEnvioNota);

                // Whatever XML_Canc holds is sent as-is; nothing in this method builds it.
                XmlNode retorno = soap.CancelarNfse(mov.Dados_NFe.XML_Canc);

                XmlDocument xml = new XmlDocument() { PreserveWhitespace = false };

                // The reply's inner text is parsed as a separate document, so text that isn't
                // well-formed XML raises an XmlException that is rethrown below.
                xml.LoadXml(retorno.InnerText);

                if (xml.GetElementsByTagName("CancelarNfseResposta").Count.isZero())
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado o XML de retorno!");

                // A reply without ListaMensagemRetorno is treated as a failure, with the same
                // message as a missing CancelarNfseResposta.
                if (xml.GetElementsByTagName("ListaMensagemRetorno").Count.isGreaterThanZero())
                {
                    int codigo = (xml.GetElementsByTagName("Codigo").Item(0)?.InnerText ?? string.Empty).filterNumbers().toInt();

                    if (codigo.Equals(1))
                    {
                        mov.Dados_NFe.Cancelado = true;
                        mov.Dados_NFe.XML_Retorno_Canc = retorno.InnerText;
                        // Re-reads the same first Codigo element, so cMsg, Codigo_Status and
                        // codigo all end up as 1 here.
                        mov.Dados_NFe.cMsg = mov.Dados_NFe.Codigo_Status = codigo = (xml.GetElementsByTagName("Codigo").Item(0)?.InnerText ?? string.Empty).filterNumbers().toInt();
                        mov.Dados_NFe.Descricao_Status = Movimento_NFe.STATUS_NFSE.CANCELADA.toStringDescription();
                        mov.Dados_NFe.strMensagemRetorno = xml.GetElementsByTagName("Mensagem").Item(0)?.InnerText ?? string.Empty;
                        mov.Dados_NFe.Data_Cancelamento = DateTime.Now;
                        mov.Dados_NFe.Hora_Cancelamento = DateTime.Now.ToLongTimeString();
                    }
                    else
                    {
                        // Any other code records only the code and message; Cancelado, the status
                        // and the reply XML keep their earlier values.
                        mov.Dados_NFe.cMsg = (xml.GetElementsByTagName("Codigo").Item(0)?.InnerText ?? string.Empty).filterNumbers().toInt();
                        mov.Dados_NFe.strMensagemRetorno = xml.GetElementsByTagName("Mensagem").Item(0)?.InnerText ?? string.Empty;
                    }
                }
                else
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado o XML de retorno!");

                return mov.Dados_NFe;
            }
            catch (Exception e)
            {
                // Matched against the exact English message text, so the same TLS failure under
                // another text, and every other exception, is rethrown unchanged.
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");

                throw;
            }

        }
    }
}
