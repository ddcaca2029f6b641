using BLL.NFe.Evento;
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Net.Http;
using Util;
using System.Net;
using System.IO;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using static Entity.Movimento_NFe;
using BLL.NFe.XML;
using Util.Extensions;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;

namespace BLL
{
    /// <summary>
    /// The class has no fields and no instance members. Every method is static and takes its inputs
    /// from its parameters, from Login.get or from the BLL calls it makes. Calls made from
    /// different places therefore share nothing held here; the only state they share is the
    /// process-wide ServicePointManager settings that the TLS 1.2 branches overwrite on each
    /// request.
    /// </summary>
    public class NFeBLL
    {
        /// <summary>
        /// These are public const values, so the compiler copies the text into every assembly that
        /// reads them. A changed address here reaches other projects only after those projects are
        /// rebuilt, not just when this assembly is replaced.
        /// </summary>
        public const string VALIDADOR_NFE = "https://www.sefaz.rs.gov.br/NFE/NFE-VAL.aspx";
        public const string VALIDADOR_MDFE = "https://dfe-portal.svrs.rs.gov.br/MDFE/ValidadorXML";

        /// <summary>
        /// Produces the unsigned inutNFe body that asks to void invoice numbers notaINI through
        /// notaFIN for the movement's filial, model and series. sendInutilizarNF signs the result
        /// on infInut and hands it to NFeInutilizacaoNFe. The Id attribute on infInut repeats the
        /// values that are also written as child elements, so a change to one part must be mirrored
        /// in the other, or the Id and the body will describe different ranges.
        /// </summary>
        public static string getXML_Inutilizacao(string justificativa, Movimento o, int notaINI = 0, int notaFIN = 0)
        {
            try
            {
                // The string is read from txt only after the inner using block has closed xmlTW.
                // XmlTextWriter buffers its output, and only Flush or Close guarantees that every
                // pending character has reached the TextWriter. Reading earlier could return a
                // truncated document.
                using (TextWriter txt = new Utf8StringWriter())
                {
                    // XmlTextWriter starts with Formatting.None, so no indentation or line breaks
                    // are added. The returned XML is a single line, and that exact text is what
                    // gets signed later. Switching on indentation would change the bytes the
                    // signature is computed over.
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        // Passing 0 for either end voids only the movement's own number. In that
                        // case the range start and end are both that number.
                        if (notaINI == 0 || notaFIN == 0)
                        {
                            notaINI = o.Dados_NFe.Numero_Nota;
                            notaFIN = o.Dados_NFe.Numero_Nota;
                        }

                        // No XML declaration is written in this builder. The root carries the
                        // default namespace as a plain xmlns attribute, and the child elements
                        // below are written without one, so a parser places every child in that
                        // same namespace.
                        xmlTW.WriteStartElement("inutNFe");                                     //  TAG:      inutNFe
                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                        // versao sits on the root, while the Id goes on infInut. A signature that
                        // references the Id therefore covers infInut and its children but not this
                        // attribute.
                        xmlTW.WriteAttributeString("versao", "4.00");

                        xmlTW.WriteStartElement("infInut");
                        // The Id is "ID" plus UF code, two-digit year, CNPJ, model, three-digit
                        // series, and the start and end numbers padded to nine digits each. For
                        // example, UF 43, series 1 and numbers 15 to 15 give
                        // "...001000000015000000015". DateTime.Now is read separately here and for
                        // "ano", so a call made exactly at the turn of the year could mix two
                        // years.
                        xmlTW.WriteAttributeString("Id", "ID" + o.Filial.Cidades.Cod_UF.ToString() + DateTime.Now.ToString("yy") + o.Filial.getFormatCNPJ() + o.Dados_NFe.Modelo.ToString() + o.Dados_NFe.Serie.ToString("000") + notaINI.ToString("000000000") + notaFIN.ToString("000000000"));
                        // The environment is taken from the movement's own Dados_NFe, so a number
                        // is voided in the environment its invoice was built for, even if the
                        // filial's setting has changed since. getXML_Inutilizacao_Lote reads the
                        // filial's setting instead, because it has no movement to consult.
                        xmlTW.WriteElementString("tpAmb", o.Dados_NFe.Tipo_Ambiente.ToString());
                        // xServ is a fixed keyword for this request type. The other builders use
                        // their own fixed keywords in the same position, such as CONSULTAR in
                        // getXML_ConsultaProtocolo and STATUS in soapXmlStatusServico.
                        xmlTW.WriteElementString("xServ", "INUTILIZAR");
                        // cUF uses the same Cod_UF that opens the Id. Both values come from the
                        // filial's city, so they always name the same state.
                        xmlTW.WriteElementString("cUF", o.Filial.Cidades.Cod_UF.ToString());
                        // This is a second, separate read of DateTime.Now. The Id note above
                        // describes the single case in which the two reads could return different
                        // years.
                        xmlTW.WriteElementString("ano", DateTime.Now.ToString("yy"));
                        // The same getFormatCNPJ value is concatenated into the Id. The element
                        // and the Id therefore always carry identical digits, whatever formatting
                        // that getter applies.
                        xmlTW.WriteElementString("CNPJ", o.Filial.getFormatCNPJ());
                        // mod uses the same Modelo value that appears in the Id. Only the padding
                        // of series and numbers differs between the Id and the elements.
                        xmlTW.WriteElementString("mod", o.Dados_NFe.Modelo.ToString());
                        // The series is written here without padding, but with three digits in the
                        // Id. Series 1 therefore appears as "1" in this element and as "001"
                        // inside the Id.
                        xmlTW.WriteElementString("serie", o.Dados_NFe.Serie.ToString());
                        // The numbers are written here without padding but padded to nine digits
                        // in the Id. For number 15, nNFIni and nNFFin both hold "15", while the Id
                        // contains "000000015" twice.
                        xmlTW.WriteElementString("nNFIni", notaINI.ToString());
                        xmlTW.WriteElementString("nNFFin", notaFIN.ToString());
                        // The justification goes through toNFeRemoveEspeciais before it is
                        // written. No length is checked here, so any minimum or maximum length the
                        // service expects for xJust must already be met by the text the caller
                        // passes in.
                        xmlTW.WriteElementString("xJust", justificativa.toNFeRemoveEspeciais());
                        // Each WriteEndElement closes the innermost open element. This call closes
                        // infInut, and the one after the blank line closes inutNFe.
                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();
                        // Close flushes the writer and also closes txt. The ToString call below
                        // still has to return the text after that, which holds for
                        // StringWriter-based writers, because their buffer survives closing.
                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Produces the consSitNFe body that asks for the current status of one invoice, identified
        /// only by the environment and its access key. The request has no Id and is not signed.
        /// sendAutorizacaoNF builds it and passes it straight to nfeConsultaProtocolo, which wraps
        /// it and parses the reply.
        /// </summary>
        public static string getXML_ConsultaProtocolo(Movimento o)
        {
            try
            {
                using (TextWriter txt = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        xmlTW.WriteStartElement("consSitNFe");                                                 //  TAG: consSitNFe

                        // Here versao is written before xmlns, the reverse of most other builders.
                        // Attribute order carries no meaning in XML, so both orders parse into the
                        // same document.
                        xmlTW.WriteAttributeString("versao", "4.00");
                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");

                        // tpAmb comes from the movement's Dados_NFe, the same source getXML uses
                        // for the invoice itself. The query therefore names the environment the
                        // invoice was built for.
                        xmlTW.WriteElementString("tpAmb", o.Dados_NFe.Tipo_Ambiente.ToString());
                        xmlTW.WriteElementString("xServ", "CONSULTAR");

                        // chNFe is whatever key is on Dados_NFe at call time. In sendAutorizacaoNF
                        // this builder runs after the key has been regenerated for SCAN emission,
                        // so the query asks about the new key, not the one first sent.
                        xmlTW.WriteElementString("chNFe", o.Dados_NFe.Chave_Acesso);

                        xmlTW.WriteEndElement();
                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        #region Distribuição

        /// <summary>
        /// Requests a single document by access key. The NSU argument is 0, but it is never
        /// written, because a non-empty key always takes the consChNFe branch in xmlDownloadNfe.
        /// </summary>
        public static string getXmlDownloadNfe(Filial filial, string chaveAcesso)
            => xmlDownloadNfe(filial, chaveAcesso, 0);

        /// <summary>
        /// Requests the documents that follow ultimoNSU. The key is passed as an empty string,
        /// which isNotEmpty rejects, so the distNSU branch with the padded NSU is taken.
        /// </summary>
        public static string getXmlDownloadNfe(Filial filial, int ultimoNSU)
            => xmlDownloadNfe(filial, "", ultimoNSU);

        /// <summary>
        /// Builds the unsigned distDFeInt body for the distribution service: environment and CNPJ
        /// of the filial, then either one access key or the last NSU already received. The result
        /// is the kind of xml string that nfeDownloadXML and nfeDownloadDocumentosXML take, and
        /// downloadXML wraps and sends it. The defaults make both selectors optional, but the two
        /// public overloads above always supply exactly one of them.
        /// </summary>
        private static string xmlDownloadNfe(Filial filial, string chaveAcesso = "", int ultimoNSU = 0)
        {
            try
            {
                using (TextWriter txt = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        xmlTW.WriteStartElement("distDFeInt");                                               //  TAG:      distDFeInt
                        // The distribution payload declares version 1.01. Authorization, voiding,
                        // status and protocol queries in this class declare 4.00, and events
                        // declare 1.00.
                        xmlTW.WriteAttributeString("versao", "1.01");
                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");

                        // The environment is the filial's NFe setting. downloadXML picks its
                        // endpoint with the same filial.NFe_Ambiente, so the payload and the URL
                        // always refer to the same environment, even for a filial whose NFCe
                        // environment differs.
                        xmlTW.WriteElementString("tpAmb", filial.NFe_Ambiente.ToString());
                        // The CNPJ names the company whose documents are requested. It is
                        // formatted by the same getFormatCNPJ used for every other CNPJ element in
                        // this class.
                        xmlTW.WriteElementString("CNPJ", filial.getFormatCNPJ());

                        // An access key takes precedence: a non-empty key asks for that single
                        // document, and otherwise the request asks for documents after ultimoNSU.
                        if (chaveAcesso.isNotEmpty())
                        {
                            //  tag: consChNFe
                            xmlTW.WriteStartElement("consChNFe");

                            // Only the key goes inside consChNFe. No NSU element appears in this
                            // form of the request.
                            xmlTW.WriteElementString("chNFe", chaveAcesso);

                            xmlTW.WriteEndElement();
                        }
                        else
                        {
                            //  tag: distNSU
                            xmlTW.WriteStartElement("distNSU");

                            // NSU is padded to 15 digits, for example 42 becomes
                            // "000000000000042".
                            xmlTW.WriteElementString("ultNSU", ultimoNSU.ToString("000000000000000"));

                            // Closes distNSU. The key branch closes consChNFe at its own end, so
                            // in both cases only the root is still open when the next call runs.
                            xmlTW.WriteEndElement();
                        }

                        // Closes distDFeInt, the only element left open at this point.
                        xmlTW.WriteEndElement();
                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Builds an unsigned inutNFe body for any number range passed as faixaInicial and
        /// faixaFinal, without needing a movement. Model, series and environment come from the
        /// filial's NFe_ or NFCe_ settings chosen by modelo. For any other modelo, mod and serie
        /// are left out as well as the Id and tpAmb, so only the two listed models produce a body
        /// with every element the single-number builder writes.
        /// </summary>
        public static string getXML_Inutilizacao_Lote(string justificativa, MODELO modelo, Filial obj, int faixaInicial, int faixaFinal)
        {
            try
            {
                using (TextWriter txt = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        // The root, namespace and version match getXML_Inutilizacao, so a
                        // signature on infInut and NFeInutilizacaoNFe can take either variant's
                        // output in the same way.
                        xmlTW.WriteStartElement("inutNFe");                                                                     //  TAG: inutNFe

                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                        xmlTW.WriteAttributeString("versao", "4.00");

                        xmlTW.WriteStartElement("infInut");
                        if (modelo == MODELO.NFe)
                        {
                            // Same Id layout as the single-note version, but model, series and
                            // environment are taken from the filial's NFe or NFCe settings
                            // according to modelo. Any other modelo writes no Id or tpAmb.
                            xmlTW.WriteAttributeString("Id", "ID" + obj.Cidades.Cod_UF.ToString() + DateTime.Now.ToString("yy") + obj.getFormatCNPJ() + obj.NFe_Modelo.ToString() + obj.NFe_Serie.ToString("000") + faixaInicial.ToString("000000000") + faixaFinal.ToString("000000000"));
                            // tpAmb is written right after the Id attribute and before xServ, in
                            // the same position as in the single-number builder, so both variants
                            // produce the same element order.
                            xmlTW.WriteElementString("tpAmb", obj.NFe_Ambiente.ToString());
                        }
                        else if (modelo == MODELO.NFCe)
                        {
                            xmlTW.WriteAttributeString("Id", "ID" + obj.Cidades.Cod_UF.ToString() + DateTime.Now.ToString("yy") + obj.getFormatCNPJ() + obj.NFCe_Modelo.ToString() + obj.NFCe_Serie.ToString("000") + faixaInicial.ToString("000000000") + faixaFinal.ToString("000000000"));
                            // For NFCe the environment comes from NFCe_Ambiente, so the same
                            // filial can void NFe numbers in one environment and NFCe numbers in
                            // another.
                            xmlTW.WriteElementString("tpAmb", obj.NFCe_Ambiente.ToString());
                        }

                        // xServ, cUF, ano and CNPJ are common to both models and are written
                        // whatever value modelo has.
                        xmlTW.WriteElementString("xServ", "INUTILIZAR");
                        xmlTW.WriteElementString("cUF", obj.Cidades.Cod_UF.ToString());
                        // Like the Id, ano reads DateTime.Now again. Both reads must give the same
                        // two-digit year for the year in the Id to match this element.
                        xmlTW.WriteElementString("ano", DateTime.Now.ToString("yy"));
                        xmlTW.WriteElementString("CNPJ", obj.getFormatCNPJ());

                        if (modelo == MODELO.NFe)
                        {
                            // The series is unpadded here but three digits long in the Id. An
                            // NFe_Serie of 2 is written as "2" in this element and as "002" inside
                            // the Id.
                            xmlTW.WriteElementString("mod", obj.NFe_Modelo.ToString());
                            xmlTW.WriteElementString("serie", obj.NFe_Serie.ToString());
                        }
                        else if (modelo == MODELO.NFCe)
                        {
                            // The NFCe values mirror the NFe branch and come from the NFCe_
                            // fields, so each element agrees with the Id written for the same
                            // modelo.
                            xmlTW.WriteElementString("mod", obj.NFCe_Modelo.ToString());
                            xmlTW.WriteElementString("serie", obj.NFCe_Serie.ToString());
                        }

                        // The range is written without padding. For faixaInicial 10 and faixaFinal
                        // 20 the elements hold "10" and "20", while the Id ends with
                        // "000000010000000020".
                        xmlTW.WriteElementString("nNFIni", faixaInicial.ToString());
                        xmlTW.WriteElementString("nNFFin", faixaFinal.ToString());

                        // Unlike getXML_Inutilizacao, the justification is written as given,
                        // without removing special characters. This method also declares version
                        // 4.00.
                        xmlTW.WriteElementString("xJust", justificativa);

                        // Closes infInut. The following call closes inutNFe, and Close then
                        // flushes everything into txt.
                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();

                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }
        #region Cancelamento
        /// <summary>
        /// Produces the unsigned cancellation event for one invoice. It reads the access key,
        /// environment and authorization protocol from Dados_NFe, so Protocolo_Autorizacao must
        /// already hold the value stored by a successful authorization. The result fits
        /// NFeCancelamentoNFe's xml argument, which places it inside envEvento next to the batch
        /// id.
        /// </summary>
        public static string getXML_Cancelamento(string justificativa, Movimento o)
        {
            try
            {
                using (TextWriter txt = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        // The event root declares version 1.00 and the default namespace.
                        // detEvento below repeats its own version attribute, and verEvento repeats
                        // the version as an element.
                        xmlTW.WriteStartElement("evento");                                    //  TAG:       evento
                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                        xmlTW.WriteAttributeString("versao", "1.00");

                        xmlTW.WriteStartElement("infEvento");                                 //  TAG:   infEvento
                        // The event Id is "ID" plus event type 110111 plus the 44-digit key plus
                        // the two-digit sequence. Cancellation always uses sequence 01, matching
                        // nSeqEvento "1".
                        xmlTW.WriteAttributeString("Id", "ID110111" + o.Dados_NFe.Chave_Acesso + "01");
                        // cOrgao is the filial's UF code, the same code the invoice's cUF was
                        // built from.
                        xmlTW.WriteElementString("cOrgao", o.Filial.Cidades.Cod_UF.ToString());
                        // The environment is the one stored with the invoice, so the cancellation
                        // targets the environment in which the invoice was issued.
                        xmlTW.WriteElementString("tpAmb", o.Dados_NFe.Tipo_Ambiente.ToString());
                        // The CNPJ is the filial's, matching the emitter written into the invoice
                        // being cancelled.
                        xmlTW.WriteElementString("CNPJ", o.Filial.getFormatCNPJ());
                        xmlTW.WriteElementString("chNFe", o.Dados_NFe.Chave_Acesso);
                        // The timestamp uses the logged-in filial's Fuso_Horario, not o.Filial's.
                        // When the two filials differ, the offset written follows the session's
                        // filial.
                        xmlTW.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        // tpEvento must equal the six digits that follow "ID" at the start of the
                        // Id. Changing one without the other makes the Id and the body describe
                        // different event types.
                        xmlTW.WriteElementString("tpEvento", "110111");
                        // The sequence is fixed at 1, matching the "01" at the end of the Id.
                        // Every cancellation built here is therefore the first event of its type
                        // for that invoice.
                        xmlTW.WriteElementString("nSeqEvento", "1");
                        xmlTW.WriteElementString("verEvento", "1.00");

                        // detEvento carries its own version attribute in addition to the one on
                        // the root.
                        xmlTW.WriteStartElement("detEvento");                                     // TAG:   detEvento
                        xmlTW.WriteAttributeString("versao", "1.00");
                        // descEvento is a fixed text without accents, so unlike the justification
                        // it needs no special-character cleaning.
                        xmlTW.WriteElementString("descEvento", "Cancelamento");
                        // nProt is the authorization protocol stored on Dados_NFe, written as is
                        // without formatting.
                        xmlTW.WriteElementString("nProt", o.Dados_NFe.Protocolo_Autorizacao);
                        // Only the justification, the one user-supplied text in this event, is
                        // cleaned before writing.
                        xmlTW.WriteElementString("xJust", justificativa.toNFeRemoveEspeciais());
                        // Closes detEvento. The next two calls close infEvento and then evento.
                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();

                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Carta Correcao
        /// <summary>
        /// Produces the unsigned correction-letter event for one invoice. sequencia comes from the
        /// caller and appears both at the end of the Id and in nSeqEvento. This method does not
        /// read earlier events, so choosing the next sequence number for a further correction is
        /// left to the caller.
        /// </summary>
        public static string getXML_CartaCorrecao(int sequencia, string correcao, Movimento obj)
        {
            try
            {
                using (TextWriter txt = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        // The root, namespace and version are the same as in the cancellation
                        // event. Only the type code, the sequence and the contents of detEvento
                        // differ.
                        xmlTW.WriteStartElement("evento");                                // TAG:          evento
                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                        xmlTW.WriteAttributeString("versao", "1.00");

                        xmlTW.WriteStartElement("infEvento");                                 // TAG:        infEvento
                        // The Id ends with the sequence as two digits, for example 3 becomes "03",
                        // while nSeqEvento below is written without padding. Both must refer to
                        // the same sequence.
                        xmlTW.WriteAttributeString("Id", "ID110110" + obj.Dados_NFe.Chave_Acesso + sequencia.ToString("D2"));
                        // cOrgao, tpAmb, CNPJ and chNFe are filled exactly as in
                        // getXML_Cancelamento, from the movement's filial and Dados_NFe.
                        xmlTW.WriteElementString("cOrgao", obj.Filial.Cidades.Cod_UF.ToString());
                        xmlTW.WriteElementString("tpAmb", obj.Dados_NFe.Tipo_Ambiente.ToString());
                        xmlTW.WriteElementString("CNPJ", obj.Filial.getFormatCNPJ());
                        xmlTW.WriteElementString("chNFe", obj.Dados_NFe.Chave_Acesso);
                        // As in cancellation, the timestamp uses the logged-in filial's time zone,
                        // not obj.Filial's.
                        xmlTW.WriteElementString("dhEvento", DateTime.Now.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        // "110110" must match the type digits embedded in the Id above.
                        xmlTW.WriteElementString("tpEvento", "110110");
                        // For sequence 3 this element holds "3", while the Id ends in "03".
                        // Sequences above 99 would need three digits in the Id, which "D2" still
                        // produces because it only sets a minimum width.
                        xmlTW.WriteElementString("nSeqEvento", sequencia.ToString());
                        xmlTW.WriteElementString("verEvento", "1.00");

                        xmlTW.WriteStartElement("detEvento");                                 // TAG:       detEvento
                        xmlTW.WriteAttributeString("versao", "1.00");
                        // descEvento is a fixed literal without accents and is written as is.
                        xmlTW.WriteElementString("descEvento", "Carta de Correcao");
                        // The correction is the only free text in this event, so it is the only
                        // value passed through toNFeRemoveEspeciais.
                        xmlTW.WriteElementString("xCorrecao", correcao.toNFeRemoveEspeciais());
                        // xCondUso is a fixed literal written unchanged into every correction
                        // letter. Editing it changes the text of every event sent from then on.
                        xmlTW.WriteElementString("xCondUso", "A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; III - a data de emissao ou de saida.");
                        // Closes detEvento. The next two calls close infEvento and then evento.
                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();

                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Emissão NF
        /// <summary>
        /// Produces the unsigned invoice document for a movement: ide, emit, dest, entrega, autXML,
        /// one det per product with its tax groups, total, transp, cobr, pag, infAdic, exporta,
        /// compra and infRespTec, written in that order because the schema checks element order.
        /// Every value comes from getters on Movimento, its Filial, Cli_For, products and
        /// Dados_NFe, so the access key and its check digit must be final before this runs. The
        /// call can also change o, because missing city codes on the recipient and delivery
        /// addresses are looked up and assigned back.
        /// </summary>
        public static string getXML(Movimento o)
        {
            try
            {
                using (TextWriter txt = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                    {
                        #region Nota Fiscal

                        // The NFe root carries only the namespace. versao and Id go on infNFe, the
                        // element a signature over "infNFe" covers, so anything outside infNFe is
                        // not part of the signed content.
                        xmlTW.WriteStartElement("NFe");                                                                                                 //  TAG:        NFe
                        xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");

                        #region Tag InfNfe ###################################################################################################
                        // infNFe opens here and stays open until the closing call near the end of
                        // the method, so every group written below is its child.
                        xmlTW.WriteStartElement("infNFe");                                                                                              //  TAG:        infNfe

                        //  Id
                        xmlTW.WriteAttributeString("Id", "NFe" + o.Dados_NFe.Chave_Acesso);

                        // versao 4.00 goes on infNFe, right after the Id built from "NFe" and the
                        // access key.
                        xmlTW.WriteAttributeString("versao", "4.00");

                        #region Tag Identificação
                        // ide opens here and is closed only after the referenced-document block,
                        // because NFref entries have to sit inside ide.
                        xmlTW.WriteStartElement("ide");                                                                                                     //  TAG:        ide
                        xmlTW.WriteStartElement("cUF");                                                                                                     //  TAG:        cUF
                        // cUF is the emitter's state code, taken from the city of the movement's
                        // filial.
                        xmlTW.WriteString(o.Filial.Cidades.Cod_UF.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("cNF");                                                                                                     //  TAG:        cNF
                        // cNF is built from the filial's system code followed by its own code
                        // padded to two digits, for example code 7 gives "...07".
                        xmlTW.WriteString(o.Filial.getCodigo_SistemaNF + o.Filial.Codigo.ToString("00"));
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("natOp");                                                                                                   //  TAG:        natOp
                        // natOp is the movement's description with special characters removed.
                        xmlTW.WriteString(o.getDescricao.toNFeRemoveEspeciais());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("mod");                                                                                                     //  TAG:        mod
                        // The numeric model from Dados_NFe. The same value later decides whether
                        // dhSaiEnt, the IPI group, veicTransp and cobr are written.
                        xmlTW.WriteString(o.Dados_NFe.Modelo.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("serie");                                                                                                   //  TAG:        serie
                        // The series is written without padding.
                        xmlTW.WriteString(o.Dados_NFe.Serie.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("nNF");                                                                                                     //  TAG:        nNF
                        // nNF is the note number without padding, the same number later repeated
                        // as nFat in the billing block.
                        xmlTW.WriteString(o.Dados_NFe.Numero_Nota.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("dhEmi");                                                                                                   //  TAG:        dhEmi
                        // dhEmi renders Data_Emissao with the logged-in filial's time zone.
                        // sendAutorizacaoNF may have reset Data_Emissao to the current time just
                        // before the XML is built.
                        xmlTW.WriteString(o.Dados_NFe.Data_Emissao.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        xmlTW.WriteEndElement();

                        //  Data Saida NF-e
                        if (o.Dados_NFe.Modelo == (int)MODELO.NFe)
                        {
                            // Only the NFe model gets an exit date. For other models the element
                            // is left out entirely rather than written empty.
                            xmlTW.WriteStartElement("dhSaiEnt");                                                                                            //  TAG:        dhSaiEnt
                            xmlTW.WriteString(o.Dados_NFe.Data_Saida.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                            xmlTW.WriteEndElement();
                        }

                        xmlTW.WriteStartElement("tpNF");                                                                                                    //  TAG:        tpNF
                        // tpNF comes from Tipo_Documento as stored on Dados_NFe.
                        xmlTW.WriteString(o.Dados_NFe.Tipo_Documento.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("idDest");                                                                                                  //  TAG:        idDest
                        // idDest is computed by o.getIdDest() from the movement's data and written
                        // as its integer text.
                        xmlTW.WriteString(o.getIdDest().ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("cMunFG");                                                                                                  //  TAG:        cMunFG
                        // cMunFG is the emitter's city code, the same value written later as cMun
                        // inside enderEmit.
                        xmlTW.WriteString(o.Filial.Cidades.Cod_Cidade.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("tpImp");                                                                                                   //  TAG:        tpImp
                        // tpImp comes from the getTipo_Impressao getter instead of a stored field.
                        xmlTW.WriteString(o.Dados_NFe.getTipo_Impressao.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("tpEmis");                                                                                                  //  TAG:        tpEmis
                        // tpEmis is the stored emission type. After sendAutorizacaoNF switches
                        // Tipo_Emissao to SCAN, any XML built again for that movement carries the
                        // new value.
                        xmlTW.WriteString(o.Dados_NFe.Tipo_Emissao.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("cDV");                                                                                                     //  TAG:        cDV
                        // cDV is read from the access key through getChaveAcessoDigitoVerificador,
                        // so it agrees with the key in the Id as long as both are read from the
                        // same Chave_Acesso.
                        xmlTW.WriteString(o.Dados_NFe.getChaveAcessoDigitoVerificador);
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("tpAmb");                                                                                                   //  TAG:        tpAmb
                        // tpAmb is the invoice's own environment, the same value later used by the
                        // event and query builders.
                        xmlTW.WriteString(o.Dados_NFe.Tipo_Ambiente.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("finNFe");                                                                                                  //  TAG:        finNFe
                        // finNFe comes from Finalidade as stored.
                        xmlTW.WriteString(o.Dados_NFe.Finalidade.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("indFinal");                                                                                                //  TAG:        indFinal
                        // indFinal comes from getIndFinal. The FCP rules in the tax groups below
                        // use the separate isConsumidorFinal method.
                        xmlTW.WriteString(o.getIndFinal.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("indPres");                                                                                                 //  TAG:        indPres
                        // The same getInd_Presencial value also decides whether indIntermed is
                        // written just below and whether the entrega group appears later.
                        xmlTW.WriteString(o.getInd_Presencial.ToString());
                        xmlTW.WriteEndElement();



                        // indIntermed is written only when the presence indicator is in the list
                        // that requires it. Before the cut-off date it is written only in
                        // homologation.
                        if ((o.Dados_NFe.isHomologacao() || DateTime.Now.Date > new DateTime(2021, 4, 5)) && o.obrigaIndicadorIntemediador().Contains(o.getInd_Presencial))
                        {
                            xmlTW.WriteStartElement("indIntermed");                                                                                             //  TAG:        indIntermed
                            // The written value comes from getIndIntermediador, not from the
                            // presence indicator that decided whether the element appears.
                            xmlTW.WriteString(o.getIndIntermediador().ToString());
                            xmlTW.WriteEndElement();
                        }

                        xmlTW.WriteStartElement("procEmi");                                                                                                 //  TAG:        procEmi
                        // procEmi is fixed at "0" and verProc at "1.0" for every document built
                        // here.
                        xmlTW.WriteString("0");
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("verProc");                                                                                                 //  TAG:        verProc
                        xmlTW.WriteString("1.0");
                        xmlTW.WriteEndElement();

                        #region NFC-e | Demais contingências

                        // Any contingency type also writes dhCont, taken from the emission time,
                        // together with a fixed justification.
                        if (o.Dados_NFe.isContingencia() || o.Dados_NFe.isSVCAnOuSVCRs || o.Dados_NFe.isTipoEmissaoFSDA)
                        {
                            xmlTW.WriteStartElement("dhCont");                                                                                          //  TAG:        dhCont
                            // dhCont reuses Data_Emissao, so the contingency start time written
                            // always equals the emission time.
                            xmlTW.WriteString(o.Dados_NFe.Data_Emissao.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("xJust");                                                                                           //  TAG:        xJust
                            xmlTW.WriteString("Problemas tecnicos no contribuinte");
                            xmlTW.WriteEndElement();
                        }

                        #endregion

                        #region Referencia NFCe / NFe / CTe / Nota de Entrada / Cupom Fiscal
                        // The whole referenced-document block depends on
                        // isPrintDocumentoReferenciado. When it returns false no NFref is written,
                        // even if documents are attached to the movement.
                        if (o.isPrintDocumentoReferenciado())
                        {
                            // The linked consumer-receipt key is written first as its own NFref,
                            // ahead of the active referenced documents.
                            if (o.isNfeComNfceOuCfeReferenciada())
                            {
                                xmlTW.WriteStartElement("NFref");                                                                                                   //  TAG:            NFref
                                xmlTW.WriteStartElement("refNFe");                                                                                                  //  TAG:                refNFe
                                // The key comes from o.NFCe, not from the referenced-document
                                // list, so it is written even when that list is empty.
                                xmlTW.WriteString(o.NFCe.Chave_Acesso);
                                xmlTW.WriteEndElement();
                                xmlTW.WriteEndElement();
                            }

                            // Only active referenced documents are written. The predicates inside
                            // are tested in order, so a document that satisfies more than one is
                            // written in the first matching form.
                            foreach (var doc in o.DocumentosReferenciadosOnlyAtivos)
                            {
                                // Each referenced document gets its own NFref wrapper, closed
                                // after its inner group.
                                xmlTW.WriteStartElement("NFref");                                                                                               //  TAG:            NFref

                                // Model 1A documents are identified by state, year-month, CNPJ,
                                // model, series and number instead of an access key.
                                if (doc.isModelo1A())                                                                                                           //  Modelo 1A
                                {
                                    xmlTW.WriteStartElement("refNF");                                                                                           //  TAG:            refNF

                                    xmlTW.WriteStartElement("cUF");                                                                                             //  TAG: 			cUF
                                    // doc.UF holds the state abbreviation. Enum.Parse turns it
                                    // into the UF enum to obtain the numeric code, and it throws
                                    // if the text is not an enum name.
                                    xmlTW.WriteString(((UF)Enum.Parse(typeof(UF), doc.UF)).toInt().ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("AAMM");                                                                                            //  TAG: 			AAMM
                                    // AAMM is built from the digits of AnoMes through
                                    // filterNumbers, so any separator in the stored text is
                                    // dropped.
                                    xmlTW.WriteString(doc.AnoMes.filterNumbers().ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("CNPJ");                                                                                            //  TAG: 			CNPJ
                                    // This is the referenced document's CNPJ, not the emitter's.
                                    xmlTW.WriteString(doc.getFormatCNPJ());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("mod");                                                                                             //  TAG: 			mod
                                    xmlTW.WriteString(doc.Modelo.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("serie");                                                                                           //  TAG: 			serie
                                    // Series and number of the referenced document are written
                                    // without padding.
                                    xmlTW.WriteString(doc.Serie.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("nNF");                                                                                             //  TAG: 			nNF
                                    xmlTW.WriteString(doc.Numero.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteEndElement();
                                }
                                else if (doc.isNotaRural())                                                                                                     //  Nota Fiscal de produtor rural
                                {
                                    // Rural producer notes carry the same state and year-month as
                                    // model 1A, plus a CPF or CNPJ choice and the producer's state
                                    // registration.
                                    xmlTW.WriteStartElement("refNFP");                                                                                          //  TAG:            refNFP

                                    xmlTW.WriteStartElement("cUF");                                                                                             //  TAG: 			cUF
                                    xmlTW.WriteString(((UF)Enum.Parse(typeof(UF), doc.UF)).toInt().ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("AAMM");                                                                                            //  TAG: 			AAMM
                                    xmlTW.WriteString(doc.AnoMes.filterNumbers().ToString());
                                    xmlTW.WriteEndElement();

                                    // Here the CPF/CNPJ choice comes from the referenced
                                    // document's length, 11 digits meaning CPF. The value written
                                    // is the referenced document's.
                                    if (doc.getFormatCNPJ().Length.Equals(11))
                                    {
                                        xmlTW.WriteStartElement("CPF");                                                                                         //  TAG:            CPF
                                        xmlTW.WriteString(doc.getFormatCNPJ());
                                        xmlTW.WriteEndElement();
                                    }
                                    else
                                    {
                                        xmlTW.WriteStartElement("CNPJ");                                                                                        //  TAG:            CNPJ
                                        xmlTW.WriteString(doc.getFormatCNPJ());
                                        xmlTW.WriteEndElement();
                                    }

                                    xmlTW.WriteStartElement("IE");                                                                                              //  TAG: 			IE
                                    // IE is the registration of the referenced document, formatted
                                    // by its own getter.
                                    xmlTW.WriteString(doc.getFormatInscricaoEstadual());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("mod");                                                                                             //  TAG: 			mod
                                    xmlTW.WriteString(doc.Modelo.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("serie");                                                                                           //  TAG: 			serie
                                    xmlTW.WriteString(doc.Serie.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("nNF");                                                                                             //  TAG: 			nNF
                                    xmlTW.WriteString(doc.Numero.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteEndElement();
                                }
                                else if (doc.isCupomFiscal())                                                                                                   //  Cupom Fiscal modelo 2 ou 2D
                                {
                                    // Fiscal receipts are identified by model, the device number
                                    // taken from OrdemECF and the counter taken from COO.
                                    xmlTW.WriteStartElement("refECF");                                                                                          //  TAG:            refECF

                                    xmlTW.WriteStartElement("mod");                                                                                             //  TAG: 			mod
                                    xmlTW.WriteString(doc.Modelo.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("nECF");                                                                                            //  TAG: 			nECF
                                    xmlTW.WriteString(doc.OrdemECF.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("nCOO");                                                                                            //  TAG: 			nCOO
                                    xmlTW.WriteString(doc.COO.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteEndElement();
                                }
                                else if (doc.isCTe())                                                                                                           //  CTe
                                {
                                    xmlTW.WriteStartElement("refCTe");                                                                                          //  TAG:            refCTe
                                    // A CTe is referenced only by its access key, with no other
                                    // fields.
                                    xmlTW.WriteString(doc.ChaveAcesso);
                                    xmlTW.WriteEndElement();
                                }
                                else                                                                                                                            //  Notas Fiscais e Cupons Fiscais ELETRONICOS (TODOS)
                                {
                                    // Every document that matches none of the predicates above is
                                    // referenced by its key as refNFe.
                                    xmlTW.WriteStartElement("refNFe");                                                                                          //  TAG:            refNFe
                                    xmlTW.WriteString(doc.ChaveAcesso);
                                    xmlTW.WriteEndElement();
                                }

                                // Closes the NFref opened for this document, before the loop moves
                                // to the next one.
                                xmlTW.WriteEndElement();
                            }
                        }
                        #endregion

                        // Closing ide only here is what places every NFref inside it.
                        xmlTW.WriteEndElement();                                                                                                            // 	FECHA TAG: 		ide
                        #endregion

                        #region Empresa Emissora
                        // emit takes all of its data from o.Filial, the filial on the movement,
                        // while time zones elsewhere come from the logged-in filial.
                        xmlTW.WriteStartElement("emit");                                                                                                    //  TAG:        emit
                        xmlTW.WriteStartElement("CNPJ");                                                                                                    //  TAG:        CNPJ
                        // The emitter's CNPJ, in the form produced by getFormatCNPJ.
                        xmlTW.WriteString(o.Filial.getFormatCNPJ());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("xNome");                                                                                                   //  TAG:        xNome
                        // xNome is the legal name from Razao. The trade name follows only when
                        // Nome has text.
                        xmlTW.WriteString(o.Filial.Razao.toNFeRemoveEspeciais());
                        xmlTW.WriteEndElement();

                        if (!String.IsNullOrEmpty(o.Filial.Nome))
                        {
                            // xFant is skipped when Nome is null or empty.
                            xmlTW.WriteStartElement("xFant");                                                                                               //  TAG:        xFant
                            xmlTW.WriteString(o.Filial.Nome.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();
                        }
                        #region Endereco
                        // The emitter's address opens here and closes after the optional phone.
                        xmlTW.WriteStartElement("enderEmit");                                                                                               //  TAG:        enderEmit
                        xmlTW.WriteStartElement("xLgr");                                                                                                    //  TAG:        xLgr
                        xmlTW.WriteString(o.Filial.Endereco.toNFeRemoveEspeciais());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("nro");                                                                                                     //  TAG:        nro
                        // nro is the filial's number text after cleaning, so non-digit numbers
                        // such as "S/N" are kept as text.
                        xmlTW.WriteString(o.Filial.Num.toNFeRemoveEspeciais());
                        xmlTW.WriteEndElement();

                        if (!string.IsNullOrEmpty(o.Filial.Comp))
                        {
                            // xCpl is written only when Comp has text.
                            xmlTW.WriteStartElement("xCpl");                                                                                            //  TAG:        xCpl
                            xmlTW.WriteString(o.Filial.Comp.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();
                        }

                        xmlTW.WriteStartElement("xBairro");                                                                                                 //  TAG:        xBairro
                        // The neighbourhood is cleaned like the other address texts.
                        xmlTW.WriteString(o.Filial.Bairro.toNFeRemoveEspeciais());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("cMun");                                                                                                    //  TAG:        cMun
                        // cMun equals the cMunFG written in ide, since both read Cod_Cidade from
                        // the same Cidades object.
                        xmlTW.WriteString(o.Filial.Cidades.Cod_Cidade.ToString());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("xMun");                                                                                                    //  TAG:        xMun
                        // xMun is the filial's city name text.
                        xmlTW.WriteString(o.Filial.Cidade.toNFeRemoveEspeciais());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("UF");                                                                                                      //  TAG:        UF
                        // UF is uppercased, so a stored "rs" is written as "RS".
                        xmlTW.WriteString(o.Filial.UF.ToUpper());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("CEP");                                                                                                     //  TAG:        CEP
                        // The CEP goes through getFormatCEP.
                        xmlTW.WriteString(o.Filial.getFormatCEP());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("cPais");                                                                                                   //  TAG:        cPais
                        // The emitter's country is fixed as code 1058 with name BRASIL, whatever
                        // the filial's settings say.
                        xmlTW.WriteString("1058");
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("xPais");                                                                                                   //  TAG:        xPais
                        xmlTW.WriteString("BRASIL");
                        xmlTW.WriteEndElement();

                        if (!String.IsNullOrEmpty(o.Filial.getFormatTelefone()))
                        {
                            // The formatted phone is computed twice, once for the test and once
                            // for the value. An empty result leaves the element out.
                            xmlTW.WriteStartElement("fone");                                                                                            //  TAG:        fone
                            xmlTW.WriteString(o.Filial.getFormatTelefone());
                            xmlTW.WriteEndElement();
                        }

                        // Closes enderEmit.
                        xmlTW.WriteEndElement();
                        #endregion

                        xmlTW.WriteStartElement("IE");                                                                                                      //  TAG:        IE
                        // IE comes after the address, as its position inside emit requires.
                        xmlTW.WriteString(o.Filial.getFormatInscricaoEstadual());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("CRT");                                                                                                     //  TAG:        CRT
                        // CRT is the filial's tax-regime number.
                        xmlTW.WriteString(o.Filial.RegimeTributario.ToString());
                        xmlTW.WriteEndElement();

                        // Closes emit.
                        xmlTW.WriteEndElement();
                        #endregion

                        #region Destinatário da Nota
                        // When nfeExigeDestinatario is false the whole dest group is omitted,
                        // including the recipient's identification and address.
                        if (o.nfeExigeDestinatario())
                        {
                            // Exactly one of idEstrangeiro, CPF or CNPJ is written inside dest.
                            xmlTW.WriteStartElement("dest");                                                                                                //  TAG:        dest

                            // A passport takes precedence over CPF/CNPJ, so a foreign recipient is
                            // identified by idEstrangeiro.
                            if (!string.IsNullOrEmpty(o.Cli_For.Passaporte))
                            {
                                xmlTW.WriteStartElement("idEstrangeiro");                                                                                   //  TAG:        idEstrangeiro
                                // The passport text is cleaned before it is written as the foreign
                                // identifier.
                                xmlTW.WriteString(o.Cli_For.Passaporte.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }
                            else if (o.Cli_For.FisicaJuridica.Equals("F"))
                            {
                                xmlTW.WriteStartElement("CPF");                                                                                             //  TAG:        CPF
                                // The CPF comes from the same getFormatCNPJ getter used for
                                // companies. FisicaJuridica "F" only changes the element name.
                                xmlTW.WriteString(o.Cli_For.getFormatCNPJ);
                                xmlTW.WriteEndElement();
                            }
                            else
                            {
                                xmlTW.WriteStartElement("CNPJ");                                                                                            //  TAG:        CNPJ
                                // Any FisicaJuridica other than "F", including an empty one, is
                                // written as CNPJ.
                                xmlTW.WriteString(o.Cli_For.getFormatCNPJ);
                                xmlTW.WriteEndElement();
                            }

                            // The recipient's name is optional here and depends on
                            // nfeExigeDestinatarioNome.
                            if (o.nfeExigeDestinatarioNome())
                            {
                                xmlTW.WriteStartElement("xNome");                                                                                           //  TAG:        xNome
                                xmlTW.WriteString(o.Cli_For.Nome.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            #region Enderedo
                            if (o.nfeExigeEndereco())
                            {
                                // The address uses EnderecoPrincipal and depends on
                                // nfeExigeEndereco. Without it, dest carries only identification
                                // and the IE indicator.
                                xmlTW.WriteStartElement("enderDest");                                                                                       //  TAG:        enderDest

                                xmlTW.WriteStartElement("xLgr");                                                                                            //  TAG:        xLgr
                                // Street, number, neighbourhood and city text all pass through
                                // toNFeRemoveEspeciais.
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Logradouro.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("nro");                                                                                             //  TAG:        nro
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Numero.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();

                                // The complement is written only when it has text.
                                if (o.Cli_For.EnderecoPrincipal.Complemento.isNotEmpty())
                                {
                                    xmlTW.WriteStartElement("xCpl");                                                                                        //  TAG:        xCpl
                                    xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Complemento.toNFeRemoveEspeciais());
                                    xmlTW.WriteEndElement();
                                }

                                xmlTW.WriteStartElement("xBairro");                                                                                         //  TAG:        xBairro
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Bairro.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();

                                // If no city code is set, the city is looked up by UF and name and
                                // assigned back onto the recipient. The passed object is changed
                                // as a side effect.
                                if (o.Cli_For.EnderecoPrincipal.Cidades.Cod_Cidade.isZero())
                                    o.Cli_For.EnderecoPrincipal.Cidades = CidadesBLL.get(o.Cli_For.EnderecoPrincipal.Uf, o.Cli_For.EnderecoPrincipal.Cidade);

                                xmlTW.WriteStartElement("cMun");                                                                                            //  TAG:        cMun
                                // getCodCidadeNFe is read from the Cidades object, which the
                                // lookup just above may have replaced.
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Cidades.getCodCidadeNFe);
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("xMun");                                                                                            //  TAG:        xMun
                                // xMun is the address's city text, not the name on the looked-up
                                // Cidades object.
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Cidade.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("UF");                                                                                              //  TAG:        UF
                                // The recipient's UF is uppercased.
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Uf.ToUpper());
                                xmlTW.WriteEndElement();

                                // The CEP is reduced to digits. When nothing remains the element
                                // is left out.
                                if (o.Cli_For.EnderecoPrincipal.Cep.removeCaracteresExcetoOnlyNumero().isNotEmpty())
                                {
                                    xmlTW.WriteStartElement("CEP");                                                                                         //  TAG:        CEP
                                    xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Cep.removeCaracteresExcetoOnlyNumero());
                                    xmlTW.WriteEndElement();
                                }

                                xmlTW.WriteStartElement("cPais");                                                                                           //  TAG:        cPais
                                // The recipient's country code and name come from the address's
                                // Pais, unlike the fixed values written for the emitter.
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Pais.getCodigoPaisNfe());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("xPais");                                                                                           //  TAG:        xPais
                                xmlTW.WriteString(o.Cli_For.EnderecoPrincipal.Pais.getNomeNfe().toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();

                                if (!String.IsNullOrEmpty(o.Cli_For.Fone1))
                                {
                                    xmlTW.WriteStartElement("fone");
                                    // The phone is cut to at most 14 characters after filtering.
                                    xmlTW.WriteString(o.Cli_For.getFormatFone1.filterChar().formatMaxLenght(14));
                                    xmlTW.WriteEndElement();
                                }
                                // Closes enderDest.
                                xmlTW.WriteEndElement();
                            }
                            #endregion

                            xmlTW.WriteStartElement("indIEDest");                                                                                           //  TAG:        indIEDest
                            // indIEDest comes from getIndIEDest and also decides whether the IE
                            // below is written.
                            xmlTW.WriteString(o.getIndIEDest.ToString());
                            xmlTW.WriteEndElement();

                            // IE is written only when indIEDest is 1.
                            if (o.getIndIEDest == 1)
                            {
                                xmlTW.WriteStartElement("IE");                                                                                              //  TAG:        IE
                                // The IE uses the client's formatted state-registration getter.
                                xmlTW.WriteString(o.Cli_For.getFormatInscricaoEstadual);
                                xmlTW.WriteEndElement();
                            }
                            // Closes dest.
                            xmlTW.WriteEndElement();
                        }
                        #endregion

                        #region Endereco Entrega e Recebedor do Produto / Cliente
                        // A delivery group is written only when a delivery address exists and the
                        // presence indicator is one that allows delivery.
                        if (o.EnderecoEntrega.Ide.isNotEmpty() && Movimento.IndicadorPresencialParaEntrega().Contains(o.getInd_Presencial))
                        {
                            // entrega holds the delivery recipient and the delivery address.
                            xmlTW.WriteStartElement("entrega");                                                                                             //  TAG:        entrega
                            // CNPJ or CPF follows isRecebedorOrClienteJuridica, and in both cases
                            // the number from getRecebedorOrClienteCnpj is reduced to digits.
                            if (o.isRecebedorOrClienteJuridica())
                            {
                                xmlTW.WriteStartElement("CNPJ");                                                                                            //  TAG:        CNPJ
                                xmlTW.WriteString(o.getRecebedorOrClienteCnpj().removeCaracteresExcetoOnlyNumero());
                                xmlTW.WriteEndElement();
                            }
                            else
                            {
                                xmlTW.WriteStartElement("CPF");                                                                                             //  TAG: 			CPF
                                xmlTW.WriteString(o.getRecebedorOrClienteCnpj().removeCaracteresExcetoOnlyNumero());
                                xmlTW.WriteEndElement();
                            }

                            // The name comes only from Recebedor. Nothing here falls back to the
                            // client's name when it is empty.
                            if (o.Recebedor.Nome.isNotEmpty())
                            {
                                xmlTW.WriteStartElement("xNome");                                                                                           //  TAG:        xNome
                                xmlTW.WriteString(o.Recebedor.Nome.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteStartElement("xLgr");                                                                                                //  TAG:        xLgr
                            // The street and the fields below come from EnderecoEntrega, not from
                            // the client's main address.
                            xmlTW.WriteString(o.EnderecoEntrega.Logradouro.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("nro");                                                                                                 //  TAG:        nro
                            xmlTW.WriteString(o.EnderecoEntrega.Numero.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            if (o.EnderecoEntrega.Complemento.isNotEmpty())
                            {
                                xmlTW.WriteStartElement("xCpl");                                                                                            //  TAG:        xCpl
                                xmlTW.WriteString(o.EnderecoEntrega.Complemento.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteStartElement("xBairro");                                                                                             //  TAG:        xBairro
                            xmlTW.WriteString(o.EnderecoEntrega.Bairro.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            // Same lookup-and-assign as for the recipient, applied here to the
                            // delivery address.
                            if (o.EnderecoEntrega.Cidades.Cod_Cidade.isZero())
                                o.EnderecoEntrega.Cidades = CidadesBLL.get(o.EnderecoEntrega.Uf, o.EnderecoEntrega.Cidade);

                            xmlTW.WriteStartElement("cMun");                                                                                                //  TAG:        cMun
                            // The same cMun getter as in dest, read after the possible lookup just
                            // above.
                            xmlTW.WriteString(o.EnderecoEntrega.Cidades.getCodCidadeNFe);
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("xMun");                                                                                                //  TAG:        xMun
                            xmlTW.WriteString(o.EnderecoEntrega.Cidade.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("UF");                                                                                                  //  TAG:        UF
                            // The delivery UF is uppercased.
                            xmlTW.WriteString(o.EnderecoEntrega.Uf.ToUpper());
                            xmlTW.WriteEndElement();

                            if (o.EnderecoEntrega.Cep.removeCaracteresExcetoOnlyNumero().isNotEmpty())
                            {
                                xmlTW.WriteStartElement("CEP");                                                                                             //  TAG:        CEP
                                // The CEP is reduced to digits and left out when nothing remains.
                                xmlTW.WriteString(o.EnderecoEntrega.Cep.removeCaracteresExcetoOnlyNumero());
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteStartElement("cPais");                                                                                               //  TAG:        cPais
                            // Here the country code also passes through toNFeRemoveEspeciais,
                            // which dest does not do.
                            xmlTW.WriteString(o.EnderecoEntrega.Pais.getCodigoPaisNfe().toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("xPais");                                                                                               //  TAG:        xPais
                            xmlTW.WriteString(o.EnderecoEntrega.Pais.getNomeNfe().toNFeRemoveEspeciais());
                            // The country name is cleaned as in dest.
                            xmlTW.WriteEndElement();

                            if (o.Recebedor.Telefone.removeCaracteresExcetoOnlyNumero().isNotEmpty())
                            {
                                xmlTW.WriteStartElement("fone");                                                                                            //  TAG:        fone
                                // The phone is reduced to digits with no length cap, unlike the
                                // recipient's phone in dest, which is cut to 14 characters.
                                xmlTW.WriteString(o.Recebedor.Telefone.removeCaracteresExcetoOnlyNumero());
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebedor.Email.toNFeRemoveEspeciais().isNotEmpty())
                            {
                                xmlTW.WriteStartElement("email");                                                                                           //  TAG: 			email
                                xmlTW.WriteString(o.Recebedor.Email.toNFeRemoveEspeciais().formatMaxLenght(60));             // Limite de 60 caracteres no campo Email do Recebedor
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebedor.InscricaoEstadual.removeCaracteresExcetoOnlyNumero().isNotEmpty())
                            {
                                xmlTW.WriteStartElement("IE");                                                                                              //  TAG:        IE
                                // The receiver's IE is reduced to digits and written whenever any
                                // remain. No indicator like indIEDest gates it here.
                                xmlTW.WriteString(o.Recebedor.InscricaoEstadual.removeCaracteresExcetoOnlyNumero());
                                xmlTW.WriteEndElement();
                            }
                            // Closes entrega.
                            xmlTW.WriteEndElement();
                        }
                        #endregion

                        #region Autorização para baixar e obter o XML da NF-e
                        // getAllAutorizadoDownloadXmlNfe returns the CPF/CNPJ texts authorized to
                        // download the XML. Each entry's length decides its element name below.
                        var listResult = o.getAllAutorizadoDownloadXmlNfe();
                        // At most 10 autXML entries are written; any further authorized documents
                        // are dropped. 14 characters means CNPJ, and any other length is written
                        // as CPF.
                        foreach (var x in listResult.Take(10))
                        {
                            // Each entry gets its own autXML wrapper holding exactly one CPF or
                            // CNPJ.
                            xmlTW.WriteStartElement("autXML");                                                                                              //  TAG:        autXML
                            //  Se tiver 14 digitos, gera como CNPJ
                            if (x.Length.Equals(14))
                            {
                                xmlTW.WriteStartElement("CNPJ");                                                                                            //  TAG:        CNPJ
                                // The value is written as returned by the list, without any
                                // reformatting.
                                xmlTW.WriteString(x);
                                xmlTW.WriteEndElement();
                            }
                            else
                            {
                                xmlTW.WriteStartElement("CPF");                                                                                             //  TAG:        CPF
                                xmlTW.WriteString(x);
                                xmlTW.WriteEndElement();
                            }
                            // Closes autXML.
                            xmlTW.WriteEndElement();
                        }
                        #endregion

                        #region Produtos
                        // nItem starts at 1 and increases in product order.
                        int cont = 1;
                        // The items come from ProdutosOnlyEntradaSaida. The interstate totals
                        // further down are summed over the same collection, so the items and those
                        // totals cover the same products.
                        foreach (var prod in o.ProdutosOnlyEntradaSaida)
                        {
                            xmlTW.WriteStartElement("det");                                                                                                 //  TAG:        det
                            // cont starts at 1, so the first det gets nItem "1" and the third gets
                            // "3".
                            xmlTW.WriteAttributeString("nItem", cont.ToString());                                                                           //  TAG:        NFe.infNFe.det[nItem]

                            // The counter moves on right after the attribute is written, before
                            // any child element of this det.
                            cont++;
                            #region Produodo
                            // prod opens here and closes after the optional comb and med groups.
                            xmlTW.WriteStartElement("prod");                                                                                                //  TAG:        prod
                            xmlTW.WriteStartElement("cProd");                                                                                               //  TAG:        cProd
                            // cProd is the product code from getCodigo_PadraoFilial, cleaned.
                            xmlTW.WriteString(prod.Produto.getCodigo_PadraoFilial.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("cEAN");                                                                                                //  TAG:        cEAN
                            // cEAN and cEANTrib further down use the same getter, so both always
                            // carry the same barcode text.
                            xmlTW.WriteString(prod.Produto.getCodigo_EAN__NF.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("xProd");                                                                                               //  TAG:        xProd
                            // xProd comes from getNomeNota, cleaned of special characters.
                            xmlTW.WriteString(prod.Produto.getNomeNota.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("NCM");                                                                                                 //  TAG:        NCM
                            xmlTW.WriteString(prod.Produto.NCM.toNFeRemoveEspeciais().Replace(".", string.Empty).Replace("-", string.Empty));               /* Desforma a pontuação da NCM */
                            xmlTW.WriteEndElement();

                            //  CEST
                            var cest = prod.Produto.CESTobj.Ide.Equals(Guid.Empty) ? CESTBLL.getByNCM(prod.Produto.NCM) : prod.Produto.CESTobj;
                            // A product without its own CEST (empty Guid) gets one looked up by
                            // NCM. CEST is written only when the chosen object has a non-empty
                            // Ide, so a failed lookup simply leaves it out.
                            if (!cest.Ide.Equals(Guid.Empty))
                            {
                                xmlTW.WriteStartElement("CEST");                                                                                                //  TAG:        CEST
                                // The CEST code text is cleaned before it is written.
                                xmlTW.WriteString(cest.Codigo.toNFeRemoveEspeciais());                                                                          /* Desforma a pontuação do campo CEST */
                                xmlTW.WriteEndElement();
                            }

                            // indEscala is written only for "S" or "N"; CNPJFab is written only
                            // inside that condition.
                            if (prod.Produto.Indicador_Escala.Equals("S") || prod.Produto.Indicador_Escala.Equals("N"))
                            {
                                xmlTW.WriteStartElement("indEscala");                                                                                       //  TAG:        indEscala
                                // Indicador_Escala is written exactly as stored, "S" or "N".
                                xmlTW.WriteString(prod.Produto.Indicador_Escala);
                                xmlTW.WriteEndElement();

                                if (prod.Produto.CNPJ_Fabricante.isNotEmpty())
                                {
                                    xmlTW.WriteStartElement("CNPJFab");                                                                                     //  TAG:        CNPJFab
                                    // CNPJFab is written as stored, without digit filtering.
                                    xmlTW.WriteString(prod.Produto.CNPJ_Fabricante);
                                    xmlTW.WriteEndElement();
                                }
                            }

                            if (prod.Produto.Beneficio_UF.isNotEmpty())
                            {
                                xmlTW.WriteStartElement("cBenef");                                                                                          //  TAG:        cBenef
                                // cBenef is written only when Beneficio_UF has text.
                                xmlTW.WriteString(prod.Produto.Beneficio_UF);
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteStartElement("CFOP");                                                                                                //  TAG:        CFOP
                            // CFOP is the item's own operation code, not a movement-level value.
                            xmlTW.WriteString(prod.CFOP.ToString());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("uCom");                                                                                                //  TAG:        uCom
                            // uCom is the unit name from the product's Unidade.
                            xmlTW.WriteString(prod.Produto.Unidade.Unidade.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("qCom");                                                                                                //  TAG:        qCom
                            // The quantity uses 4 decimal places, the unit price 10, and the line
                            // value toNFeDecimal's default precision.
                            xmlTW.WriteString(prod.Qtde.toNFeDecimal(4));
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("vUnCom");                                                                                              //  TAG:        vUnCom
                            xmlTW.WriteString(prod.Valor_Unit.toNFeDecimal(10));
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("vProd");                                                                                               //  TAG:        vProd
                            // vProd is the item's stored Valor_Total. It is not recomputed here
                            // from quantity and unit price.
                            xmlTW.WriteString(prod.Valor_Total.toNFeDecimal());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("cEANTrib");                                                                                            //  TAG:        cEANTrib
                            xmlTW.WriteString(prod.Produto.getCodigo_EAN__NF.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("uTrib");                                                                                               //  TAG:        uTrib
                            // The taxable unit, quantity and unit value come from getters that
                            // choose between the sale values and separate taxable values.
                            xmlTW.WriteString(prod.Produto.getUnidadeVendaOuTributavel__Unidade.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("qTrib");                                                                                               //  TAG:        qTrib
                            // qTrib uses 4 decimal places, like qCom.
                            xmlTW.WriteString(prod.getQtdeOuQtdeTributavel.toNFeDecimal(4));
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("vUnTrib");                                                                                             //  TAG:        vUnTrib
                            // vUnTrib uses 10 decimal places, like vUnCom.
                            xmlTW.WriteString(prod.getValorUnitOuValorUnitTributavel.toNFeDecimal(10));
                            xmlTW.WriteEndElement();

                            // Freight and other charges depend on delivery without a CPF. The same
                            // flag is used again in the totals so that the item values and the
                            // totals agree.
                            if (prod.getValorFreteNfe(o.isDeliverySemCpf()).isNotZero())
                            {
                                xmlTW.WriteStartElement("vFrete");                                                                                          //  TAG:        vFrete
                                // Freight is computed twice with the same flag, once for the zero
                                // test and once for the value written.
                                xmlTW.WriteString(prod.getValorFreteNfe(o.isDeliverySemCpf()).toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            // The discount is written only when the item's total discount is
                            // positive.
                            if (prod.getValorDescontoTotal > 0)
                            {
                                xmlTW.WriteStartElement("vDesc");                                                                                           //  TAG:        vDesc
                                xmlTW.WriteString(prod.getValorDescontoTotal.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            if (prod.getValorOutroNfe(o.isDeliverySemCpf()).isNotZero())
                            {
                                xmlTW.WriteStartElement("vOutro");                                                                                          //  TAG:        vOutro
                                // Other charges follow the same delivery-without-CPF flag as
                                // freight, so each item and the movement-level values are computed
                                // on the same basis.
                                xmlTW.WriteString(prod.getValorOutroNfe(o.isDeliverySemCpf()).toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteStartElement("indTot");                                                                                              //  TAG:        indTot
                            // indTot is always "1", so every item counts toward the document
                            // totals.
                            xmlTW.WriteString("1");
                            xmlTW.WriteEndElement();

                            if (!String.IsNullOrEmpty(prod.xPed))
                            {
                                xmlTW.WriteStartElement("xPed");                                                                                            //  TAG:        xPed
                                // The customer's order number and the item number are written as
                                // stored, without cleaning.
                                xmlTW.WriteString(prod.xPed);
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(prod.nItemPed))
                            {
                                xmlTW.WriteStartElement("nItemPed");                                                                                        //  TAG:        nItemPed
                                xmlTW.WriteString(prod.nItemPed);
                                xmlTW.WriteEndElement();
                            }

                            // Verifica se é um produto de combustivel
                            if (prod.Produto.Produto_Especifico.Equals(1))
                            {
                                // comb is written only for products whose Produto_Especifico
                                // equals 1.
                                xmlTW.WriteStartElement("comb");
                                {
                                    xmlTW.WriteStartElement("cProdANP");                                                                                //  TAG:        cProdANP
                                    // cProdANP and descANP are written as stored, without
                                    // cleaning.
                                    xmlTW.WriteString(prod.Produto.CProdANP);
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("descANP");                                                                                 //  TAG:        descANP
                                    xmlTW.WriteString(prod.Produto.Desc_ANP);
                                    xmlTW.WriteEndElement();

                                    // pGLP, pGNn and pGNi use 4 decimal places and appear only
                                    // when positive.
                                    if (prod.Produto.pGLP > 0)
                                    {
                                        xmlTW.WriteStartElement("pGLP");                                                                                //  TAG:        pGLP
                                        xmlTW.WriteString(prod.Produto.pGLP.toNFeDecimal(4));
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.Produto.pGNn > 0)
                                    {
                                        xmlTW.WriteStartElement("pGNn");                                                                                //  TAG:        pGNn
                                        xmlTW.WriteString(prod.Produto.pGNn.toNFeDecimal(4));
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.Produto.pGNi > 0)
                                    {
                                        xmlTW.WriteStartElement("pGNi");                                                                                //  TAG:        pGNi
                                        xmlTW.WriteString(prod.Produto.pGNi.toNFeDecimal(4));
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.Produto.vPart > 0)
                                    {
                                        // vPart is written only when positive.
                                        xmlTW.WriteStartElement("vPart");                                                                               //  TAG:        vPart
                                        xmlTW.WriteString(prod.Produto.vPart.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    xmlTW.WriteStartElement("UFCons");                                                                                  //  TAG:        UFCons
                                    // UFCons is always written inside the fuel group, as its last
                                    // child.
                                    xmlTW.WriteString(prod.Produto.UFCons);
                                    xmlTW.WriteEndElement();
                                }
                                // Closes comb.
                                xmlTW.WriteEndElement();
                            }

                            // Verifica se é um produto de medicamento
                            if (prod.Produto.isValidMed())
                            {
                                // med is written whenever isValidMed accepts the product.
                                xmlTW.WriteStartElement("med");
                                {
                                    xmlTW.WriteStartElement("cProdANVISA");                                                                             //  TAG:        cProdANVISA
                                    xmlTW.WriteString(prod.Produto.MedCodigoAnvisa);
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vPMC");                                                                                    //  TAG:        vPMC
                                    // vPMC is the product's MedPrecoMaximoConsumidor value.
                                    xmlTW.WriteString(prod.Produto.MedPrecoMaximoConsumidor.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }
                                // Closes med.
                                xmlTW.WriteEndElement();
                            }

                            // Closes prod. imposto follows as its sibling inside the same det.
                            xmlTW.WriteEndElement();
                            #endregion

                            #region Impostos
                            // imposto holds vTotTrib, ICMS, the optional IPI, PIS, COFINS and the
                            // optional ICMSUFDest, in that order.
                            xmlTW.WriteStartElement("imposto");                                                                                             //  TAG:        imposto

                            xmlTW.WriteStartElement("vTotTrib");                                                                                            //  TAG:        vTotTrib
                            // vTotTrib is the item's stored approximate tax value.
                            xmlTW.WriteString(prod.Valor_Aprox_Trib.toNFeDecimal());
                            xmlTW.WriteEndElement();

                            #region ICMS
                            // ICMS wraps exactly one subgroup, whose name comes from
                            // getICMS_CST_Tag_Grupo.
                            xmlTW.WriteStartElement("ICMS");                                                                                                //  TAG:        ICMS

                            // The ICMS subgroup name depends on model and sharing. The fields
                            // below are chosen by which list holds the CST or CSOSN, with CSOSN
                            // taking precedence when it is present.
                            xmlTW.WriteStartElement(prod.getICMS_CST_Tag_Grupo(o.Dados_NFe.Modelo, o.checkExigePartilhaICMS()));                            //  TAG:        ICMS{CST/SN}             

                            xmlTW.WriteStartElement("orig");                                                                                                //  TAG:        orig
                            // orig is the goods-origin number as stored.
                            xmlTW.WriteString(prod.Origem_Mercadoria.ToString());
                            xmlTW.WriteEndElement();

                            // When CSOSN has text it replaces the CST element. Only one of the two
                            // is ever written.
                            if (!String.IsNullOrEmpty(prod.CSOSN))
                            {
                                xmlTW.WriteStartElement("CSOSN");                                                                                           //  TAG:        CSOSN
                                xmlTW.WriteString(prod.CSOSN.ToString());
                                xmlTW.WriteEndElement();
                            }
                            else
                            {
                                xmlTW.WriteStartElement("CST");                                                                                             //  TAG:        CST
                                xmlTW.WriteString(prod.ICMS_CST.ToString());
                                xmlTW.WriteEndElement();
                            }

                            // cst holds CSOSN when present, otherwise the ICMS CST. Every list
                            // test in the chain below uses this combined value.
                            var cst = String.IsNullOrEmpty(prod.CSOSN) ? prod.ICMS_CST : prod.CSOSN;

                            // The first branch requires the code to be in both lists. Codes in
                            // only one of them fall through to the branches below.
                            if (ClasseImposto.listCSOSN_Normal.Contains(cst) &&
                                ClasseImposto.listCST_Perc_Cred.Contains(cst))
                            {
                                // The credit rate and the credit value are written together.
                                xmlTW.WriteStartElement("pCredSN");
                                xmlTW.WriteString(prod.Perc_Cred_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vCredICMSSN");
                                xmlTW.WriteString(prod.Valor_Cred_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }
                            else if (ClasseImposto.listCST_Normal.Contains(cst))
                            {
                                // This branch writes the plain ICMS fields and then, depending on
                                // the rule below, FCP.
                                xmlTW.WriteStartElement("modBC");
                                xmlTW.WriteString(prod.modBC.ToString());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vBC");
                                xmlTW.WriteString(prod.Base_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMS");
                                xmlTW.WriteString(prod.ICMS_Perc.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMS");
                                xmlTW.WriteString(prod.Valor_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // For a final consumer, the FCP fields are allowed even when only
                                // one of them is non-zero. For anyone else, both rate and value
                                // must be positive.
                                if (o.isConsumidorFinal() || (prod.vFCP > 0 && prod.pFCP > 0))
                                {
                                    // Once the gate is open, each FCP field still needs its own
                                    // value to be positive.
                                    if (prod.pFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCP");
                                        xmlTW.WriteString(prod.pFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.vFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCP");
                                        xmlTW.WriteString(prod.vFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }
                            }
                            else if (ClasseImposto.listCST_ST.Contains(cst))
                            {
                                // The ST branch starts with modBCST and writes only ST-related
                                // fields; MVA and base reduction appear only when positive.
                                xmlTW.WriteStartElement("modBCST");
                                xmlTW.WriteString(prod.modBCST.ToString());
                                xmlTW.WriteEndElement();

                                // MVA is written only when greater than zero, and pRedBCST below
                                // follows the same rule.
                                if (prod.ICMS_BCST_MVA.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("pMVAST");
                                    xmlTW.WriteString(prod.ICMS_BCST_MVA.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.pRedBCST.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("pRedBCST");
                                    xmlTW.WriteString(prod.pRedBCST.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                // The ST base, rate and value are always written in this branch.
                                xmlTW.WriteStartElement("vBCST");
                                xmlTW.WriteString(prod.Base_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMSST");
                                xmlTW.WriteString(prod.ICMS_Perc_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMSST");
                                xmlTW.WriteString(prod.Valor_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // FCP on ST follows the same rule as plain FCP: a final consumer,
                                // or both rate and value positive.
                                if (o.isConsumidorFinal() || (prod.vFCPST.isGreaterThanZero() && prod.pFCPST.isGreaterThanZero()))
                                {
                                    // vBCFCPST is written only when positive, even once the gate
                                    // above is open.
                                    if (prod.vBCFCPST.isGreaterThanZero())
                                    {
                                        xmlTW.WriteStartElement("vBCFCPST");
                                        xmlTW.WriteString(prod.vBCFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.pFCPST.isGreaterThanZero())
                                    {
                                        xmlTW.WriteStartElement("pFCPST");
                                        xmlTW.WriteString(prod.pFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.vFCPST.isGreaterThanZero())
                                    {
                                        xmlTW.WriteStartElement("vFCPST");
                                        xmlTW.WriteString(prod.vFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                }

                                // This test uses prod.CSOSN directly, not the combined cst value
                                // that selected this branch.
                                if (ClasseImposto.listCST_Perc_Cred.Contains(prod.CSOSN))
                                {
                                    xmlTW.WriteStartElement("pCredSN");
                                    xmlTW.WriteString(prod.Perc_Cred_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vCredICMSSN");
                                    xmlTW.WriteString(prod.Valor_Cred_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }
                            }
                            else if (ClasseImposto.listCST_10.Contains(cst))
                            {
                                // This branch writes own ICMS, FCP, ST and FCPST, and adds the
                                // sharing fields when the sharing group applies.
                                xmlTW.WriteStartElement("modBC");
                                xmlTW.WriteString(prod.modBC.ToString());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vBC");
                                xmlTW.WriteString(prod.Base_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // pRedBC is written here only when the sharing group applies and
                                // the reduction is positive.
                                if (prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo) && prod.pRedBC.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("pRedBC");
                                    xmlTW.WriteString(prod.pRedBC.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                // pICMS and vICMS follow the base and the optional reduction.
                                xmlTW.WriteStartElement("pICMS");
                                xmlTW.WriteString(prod.ICMS_Perc.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMS");
                                xmlTW.WriteString(prod.Valor_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // When the sharing group applies, FCP goes by the value/rate rule
                                // only, not by the final-consumer rule.
                                if ((o.isConsumidorFinal() && !prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo)) || (prod.vFCP > 0 && prod.pFCP > 0))
                                {
                                    // Inside the open gate each FCP field is written only when
                                    // positive.
                                    if (prod.vBCFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCP");
                                        xmlTW.WriteString(prod.vBCFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.pFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCP");
                                        xmlTW.WriteString(prod.pFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.vFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCP");
                                        xmlTW.WriteString(prod.vFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }

                                // The ST part follows the FCP part and always starts with modBCST.
                                xmlTW.WriteStartElement("modBCST");
                                xmlTW.WriteString(prod.modBCST.ToString());
                                xmlTW.WriteEndElement();

                                // MVA is written only when positive.
                                if (prod.ICMS_BCST_MVA > 0)
                                {
                                    xmlTW.WriteStartElement("pMVAST");
                                    xmlTW.WriteString(prod.ICMS_BCST_MVA.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.pRedBCST > 0)
                                {
                                    xmlTW.WriteStartElement("pRedBCST");
                                    xmlTW.WriteString(prod.pRedBCST.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                // The ST base, rate and value are always written in this branch.
                                xmlTW.WriteStartElement("vBCST");
                                xmlTW.WriteString(prod.Base_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMSST");
                                xmlTW.WriteString(prod.ICMS_Perc_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMSST");
                                xmlTW.WriteString(prod.Valor_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // The gate for FCPST is the same sharing-aware rule as for FCP
                                // above.
                                if ((o.isConsumidorFinal() && !prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo)) || (prod.pFCPST > 0 && prod.vFCPST > 0))
                                {
                                    if (prod.vBCFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCPST");
                                        xmlTW.WriteString(prod.vBCFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.pFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCPST");
                                        xmlTW.WriteString(prod.pFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.vFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCPST");
                                        xmlTW.WriteString(prod.vFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                }

                                // With sharing, pBCOp carries pICMSUFDest and UFST is the client's
                                // state.
                                if (prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo))
                                {
                                    // pBCOp is written only when pICMSUFDest is positive.
                                    if (prod.pICMSUFDest > 0)
                                    {
                                        xmlTW.WriteStartElement("pBCOp");
                                        xmlTW.WriteString(prod.pICMSUFDest.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    // UFST is the client's state, uppercased.
                                    xmlTW.WriteStartElement("UFST");
                                    xmlTW.WriteString(o.Cli_For.UF.ToUpper());
                                    xmlTW.WriteEndElement();
                                }
                            }
                            else if (ClasseImposto.listCST_Red.Contains(cst))
                            {
                                // The reduced-base branch always writes pRedBC, even when it is
                                // zero.
                                xmlTW.WriteStartElement("modBC");
                                xmlTW.WriteString(prod.modBC.ToString());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pRedBC");
                                xmlTW.WriteString(prod.pRedBC.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vBC");
                                xmlTW.WriteString(prod.Base_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMS");
                                xmlTW.WriteString(prod.ICMS_Perc.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMS");
                                xmlTW.WriteString(prod.Valor_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // This is the plain FCP gate: a final consumer, or both rate and
                                // value positive.
                                if (o.isConsumidorFinal() || (prod.vFCP > 0 && prod.pFCP > 0))
                                {
                                    if (prod.vBCFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCP");
                                        xmlTW.WriteString(prod.vBCFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.pFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCP");
                                        xmlTW.WriteString(prod.pFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.vFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCP");
                                        xmlTW.WriteString(prod.vFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }

                                // vICMSDeson and motDesICMS are written as a pair when either is
                                // above zero, so a reason without a value writes a zero value, and
                                // a value without a reason writes the stored reason, zero
                                // included.
                                if (prod.vICMSDeson.isGreaterThanZero() || prod.motDesICMS.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vICMSDeson");                              
                                    xmlTW.WriteString(prod.vICMSDeson.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("motDesICMS");
                                    xmlTW.WriteString(prod.motDesICMS.ToString());
                                    xmlTW.WriteEndElement();
                                }

                            }
                            else if (ClasseImposto.listCST_Isenta_Com_ST.Contains(cst))
                            {
                                // This branch has no own-ICMS fields: only the ST part, FCPST and
                                // the desoneration pair.
                                xmlTW.WriteStartElement("modBCST");
                                xmlTW.WriteString(prod.modBCST.ToString());
                                xmlTW.WriteEndElement();

                                if (prod.ICMS_BCST_MVA > 0)
                                {
                                    xmlTW.WriteStartElement("pMVAST");
                                    xmlTW.WriteString(prod.ICMS_BCST_MVA.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.pRedBCST > 0)
                                {
                                    xmlTW.WriteStartElement("pRedBCST");
                                    xmlTW.WriteString(prod.pRedBCST.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                xmlTW.WriteStartElement("vBCST");
                                xmlTW.WriteString(prod.Base_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMSST");
                                xmlTW.WriteString(prod.ICMS_Perc_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMSST");
                                xmlTW.WriteString(prod.Valor_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // The same FCPST gate as in the plain ST branch.
                                if (o.isConsumidorFinal() || (prod.vFCPST > 0 && prod.pFCPST > 0))
                                {
                                    if (prod.vBCFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCPST");
                                        xmlTW.WriteString(prod.vBCFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.pFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCPST");
                                        xmlTW.WriteString(prod.pFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.vFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCPST");
                                        xmlTW.WriteString(prod.vFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                }
                                // The desoneration pair follows the same rule as in the
                                // reduced-base branch.
                                if (prod.vICMSDeson.isGreaterThanZero() || prod.motDesICMS.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vICMSDeson");
                                    xmlTW.WriteString(prod.vICMSDeson.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("motDesICMS");
                                    xmlTW.WriteString(prod.motDesICMS.ToString());
                                    xmlTW.WriteEndElement();
                                }
                            }
                            else if (ClasseImposto.listCST_ST_Ret.Contains(cst))
                            {
                                // The repass group writes the destination-state ST values.
                                // Otherwise the effective-ICMS group is written, with
                                // vICMSSubstituto fixed at zero.
                                if (prod.checkExigeGrupoRepasseST(o.Dados_NFe.Modelo))
                                {
                                    // The repass group always writes its four values, with no test
                                    // for zero.
                                    xmlTW.WriteStartElement("vBCSTRet");
                                    xmlTW.WriteString(prod.Base_ICMS_ST_Ret.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vICMSSTRet");
                                    xmlTW.WriteString(prod.Valor_ICMS_ST_Ret.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vBCSTDest");
                                    xmlTW.WriteString(prod.Base_ICMS_ST_Ret_UF_Dest.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vICMSSTDest");
                                    xmlTW.WriteString(prod.Valor_ICMS_ST_Ret_UF_Dest.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }
                                else
                                {
                                    // The effective branch writes the retained base, pST, the
                                    // fixed-zero substitute value and the retained ICMS, in that
                                    // order.
                                    xmlTW.WriteStartElement("vBCSTRet");
                                    xmlTW.WriteString(prod.Base_ICMS_ST_Ret.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("pST");
                                    // pST comes from the getPst getter.
                                    xmlTW.WriteString(prod.getPst.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vICMSSubstituto");
                                    // "0" is converted to decimal and then formatted, so the zero
                                    // is written in the same decimal format as the other values.
                                    xmlTW.WriteString("0".toDecimal().toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vICMSSTRet");
                                    xmlTW.WriteString(prod.Valor_ICMS_ST_Ret.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    // The retained FCP fields are considered for a final consumer
                                    // or when any of the three is non-zero, and each is then
                                    // written only when it is itself non-zero.
                                    if (o.isConsumidorFinal() || prod.vBCFCPSTRet.isNotZero() || prod.pFCPSTRet.isNotZero() || prod.vFCPSTRet.isNotZero())
                                    {
                                        if (prod.vBCFCPSTRet.isNotZero())
                                        {
                                            xmlTW.WriteStartElement("vBCFCPSTRet");
                                            xmlTW.WriteString(prod.vBCFCPSTRet.toNFeDecimal());
                                            xmlTW.WriteEndElement();
                                        }

                                        if (prod.pFCPSTRet.isNotZero())
                                        {
                                            xmlTW.WriteStartElement("pFCPSTRet");
                                            xmlTW.WriteString(prod.pFCPSTRet.toNFeDecimal());
                                            xmlTW.WriteEndElement();
                                        }

                                        if (prod.vFCPSTRet.isNotZero())
                                        {
                                            xmlTW.WriteStartElement("vFCPSTRet");
                                            xmlTW.WriteString(prod.vFCPSTRet.toNFeDecimal());
                                            xmlTW.WriteEndElement();
                                        }
                                    }

                                    // The effective-ICMS percentages use 4 decimal places, while
                                    // the base and value use the default precision.
                                    if (prod.IcmsEfetivoPercRedBc > 0)
                                    {
                                        xmlTW.WriteStartElement("pRedBCEfet");
                                        xmlTW.WriteString(prod.IcmsEfetivoPercRedBc.toNFeDecimal(4));
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.IcmsEfetivoBc > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCEfet");
                                        xmlTW.WriteString(prod.IcmsEfetivoBc.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.IcmsEfetivoPerc > 0)
                                    {
                                        xmlTW.WriteStartElement("pICMSEfet");
                                        xmlTW.WriteString(prod.IcmsEfetivoPerc.toNFeDecimal(4));
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.IcmsEfetivoValor > 0)
                                    {
                                        xmlTW.WriteStartElement("vICMSEfet");
                                        xmlTW.WriteString(prod.IcmsEfetivoValor.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }
                            }
                            else if (ClasseImposto.listCST_Isento.Contains(cst))
                            {
                                // The exempt branch writes only the desoneration pair, and nothing
                                // at all when both values are zero.
                                if (prod.vICMSDeson.isGreaterThanZero() || prod.motDesICMS.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vICMSDeson");
                                    xmlTW.WriteString(prod.vICMSDeson.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("motDesICMS");
                                    xmlTW.WriteString(prod.motDesICMS.ToString());
                                    xmlTW.WriteEndElement();
                                }
                            }
                            else if (ClasseImposto.listCST_Diferido.Contains(cst))
                            {
                                // modBC is always written in the deferral branch.
                                xmlTW.WriteStartElement("modBC");
                                xmlTW.WriteString(prod.modBC.ToString());
                                xmlTW.WriteEndElement();

                                // With a deferral percentage, each field is written even when it
                                // is zero, so the group stays complete.
                                if (prod.pRedBC.isNotZero() || prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("pRedBC");
                                    xmlTW.WriteString(prod.pRedBC.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                // Without a deferral percentage, each of these fields appears only
                                // when its own value is non-zero.
                                if (prod.Base_ICMS.isNotZero() || prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("vBC");
                                    xmlTW.WriteString(prod.Base_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.ICMS_Perc.isNotZero() || prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("pICMS");
                                    xmlTW.WriteString(prod.ICMS_Perc.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.vICMSOp.isNotZero() || prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("vICMSOp");
                                    xmlTW.WriteString(prod.vICMSOp.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                // pDif itself appears only when non-zero.
                                if (prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("pDif");
                                    xmlTW.WriteString(prod.pDif.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.vICMSDif.isNotZero() || prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("vICMSDif");
                                    xmlTW.WriteString(prod.vICMSDif.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.Valor_ICMS.isNotZero() || prod.pDif.isNotZero())
                                {
                                    xmlTW.WriteStartElement("vICMS");
                                    xmlTW.WriteString(prod.Valor_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                // FCP in the deferral branch follows the plain gate.
                                if (o.isConsumidorFinal() || (prod.vFCP > 0 && prod.pFCP > 0))
                                {
                                    if (prod.vBCFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCP");
                                        xmlTW.WriteString(prod.vBCFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.pFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCP");
                                        xmlTW.WriteString(prod.pFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.vFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCP");
                                        xmlTW.WriteString(prod.vFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }
                            }
                            else if (ClasseImposto.listCST_70.Contains(cst))
                            {
                                // This branch writes modBC, the base reduction, own ICMS, FCP, ST,
                                // FCPST and desoneration, in that order.
                                xmlTW.WriteStartElement("modBC");
                                xmlTW.WriteString(prod.modBC.ToString());
                                xmlTW.WriteEndElement();

                                // pRedBC is always written here, even when it is zero.
                                xmlTW.WriteStartElement("pRedBC");
                                xmlTW.WriteString(prod.pRedBC.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vBC");
                                xmlTW.WriteString(prod.Base_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMS");
                                xmlTW.WriteString(prod.ICMS_Perc.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMS");
                                xmlTW.WriteString(prod.Valor_ICMS.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                if (o.isConsumidorFinal() || (prod.vFCP > 0 && prod.pFCP > 0))
                                {
                                    if (prod.vBCFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCP");
                                        xmlTW.WriteString(prod.vBCFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.pFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCP");
                                        xmlTW.WriteString(prod.pFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.vFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCP");
                                        xmlTW.WriteString(prod.vFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }

                                // The ST part always starts with modBCST.
                                xmlTW.WriteStartElement("modBCST");
                                xmlTW.WriteString(prod.modBCST.ToString());
                                xmlTW.WriteEndElement();

                                if (prod.ICMS_BCST_MVA > 0)
                                {
                                    xmlTW.WriteStartElement("pMVAST");
                                    xmlTW.WriteString(prod.ICMS_BCST_MVA.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.pRedBCST > 0)
                                {
                                    xmlTW.WriteStartElement("pRedBCST");
                                    xmlTW.WriteString(prod.pRedBCST.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                xmlTW.WriteStartElement("vBCST");
                                xmlTW.WriteString(prod.Base_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("pICMSST");
                                xmlTW.WriteString(prod.ICMS_Perc_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vICMSST");
                                xmlTW.WriteString(prod.Valor_ICMS_ST.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // FCPST follows the plain gate.
                                if (o.isConsumidorFinal() || (prod.vFCPST > 0 && prod.pFCPST > 0))
                                {
                                    if (prod.vBCFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCPST");
                                        xmlTW.WriteString(prod.vBCFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.pFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCPST");
                                        xmlTW.WriteString(prod.pFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.vFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCPST");
                                        xmlTW.WriteString(prod.vFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }

                                // The desoneration pair follows the same rule as in the other
                                // branches.
                                if (prod.vICMSDeson.isGreaterThanZero() || prod.motDesICMS.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vICMSDeson");
                                    xmlTW.WriteString(prod.vICMSDeson.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("motDesICMS");
                                    xmlTW.WriteString(prod.motDesICMS.ToString());
                                    xmlTW.WriteEndElement();
                                }
                            }
                            else if (ClasseImposto.listCST_ICMS_10_And_Outros.Contains(cst))
                            {
                                // The ICMS part is written only if any of its values is non-zero,
                                // and the ST part is handled the same way.
                                if (prod.Base_ICMS.isNotZero() || prod.pRedBC.isNotZero() || prod.ICMS_Perc.isNotZero() || prod.Valor_ICMS.isNotZero())
                                {
                                    xmlTW.WriteStartElement("modBC");
                                    xmlTW.WriteString(prod.modBC.ToString());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vBC");
                                    xmlTW.WriteString(prod.Base_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    // Inside the own-ICMS part, pRedBC is written only when
                                    // positive.
                                    if (prod.pRedBC > 0)
                                    {
                                        xmlTW.WriteStartElement("pRedBC");
                                        xmlTW.WriteString(prod.pRedBC.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    xmlTW.WriteStartElement("pICMS");
                                    xmlTW.WriteString(prod.ICMS_Perc.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vICMS");
                                    xmlTW.WriteString(prod.Valor_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                #region FCP
                                // The same FCP rule as in the CST 10 branch, where the sharing
                                // group removes the final-consumer shortcut.
                                if ((o.isConsumidorFinal() && !prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo)) || (prod.vFCP > 0 && prod.pFCP > 0))
                                {
                                    if (prod.vBCFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCP");
                                        xmlTW.WriteString(prod.vBCFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.pFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCP");
                                        xmlTW.WriteString(prod.pFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                    if (prod.vFCP > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCP");
                                        xmlTW.WriteString(prod.vFCP.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }
                                #endregion

                                // The ST part is written only when any ST value is non-zero.
                                if (prod.ICMS_BCST_MVA.isNotZero() || prod.pRedBCST.isNotZero() || prod.Base_ICMS_ST.isNotZero() || prod.ICMS_Perc_ST.isNotZero() || prod.Valor_ICMS_ST.isNotZero())
                                {
                                    xmlTW.WriteStartElement("modBCST");
                                    xmlTW.WriteString(prod.modBCST.ToString());
                                    xmlTW.WriteEndElement();

                                    if (prod.ICMS_BCST_MVA > 0)
                                    {
                                        xmlTW.WriteStartElement("pMVAST");
                                        xmlTW.WriteString(prod.ICMS_BCST_MVA.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.pRedBCST > 0)
                                    {
                                        xmlTW.WriteStartElement("pRedBCST");
                                        xmlTW.WriteString(prod.pRedBCST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    xmlTW.WriteStartElement("vBCST");
                                    xmlTW.WriteString(prod.Base_ICMS_ST.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("pICMSST");
                                    xmlTW.WriteString(prod.ICMS_Perc_ST.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vICMSST");
                                    xmlTW.WriteString(prod.Valor_ICMS_ST.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                #region FCPST
                                // FCPST uses the same sharing-aware rule.
                                if ((o.isConsumidorFinal() && !prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo)) || (prod.pFCPST > 0 && prod.vFCPST > 0))
                                {
                                    if (prod.vBCFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vBCFCPST");
                                        xmlTW.WriteString(prod.vBCFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.pFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("pFCPST");
                                        xmlTW.WriteString(prod.pFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    if (prod.vFCPST > 0)
                                    {
                                        xmlTW.WriteStartElement("vFCPST");
                                        xmlTW.WriteString(prod.vFCPST.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }
                                }
                                #endregion

                                // Sharing adds pBCOp and UFST exactly as in the CST 10 branch.
                                if (prod.checkExigeGrupoPartilhaICMS(o.checkExigePartilhaICMS(), o.Dados_NFe.Modelo))
                                {
                                    if (prod.pICMSUFDest > 0)
                                    {
                                        xmlTW.WriteStartElement("pBCOp");
                                        xmlTW.WriteString(prod.pICMSUFDest.toNFeDecimal());
                                        xmlTW.WriteEndElement();
                                    }

                                    xmlTW.WriteStartElement("UFST");
                                    xmlTW.WriteString(o.Cli_For.UF.ToUpper());
                                    xmlTW.WriteEndElement();
                                }

                                // The desoneration pair, under the same rule as elsewhere.
                                if (prod.vICMSDeson.isGreaterThanZero() || prod.motDesICMS.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vICMSDeson");
                                    xmlTW.WriteString(prod.vICMSDeson.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("motDesICMS");
                                    xmlTW.WriteString(prod.motDesICMS.ToString());
                                    xmlTW.WriteEndElement();
                                }

                                // pCredSN and vCredICMSSN are tested separately here, so either
                                // one can appear without the other.
                                if (prod.Perc_Cred_ICMS > 0)
                                {
                                    xmlTW.WriteStartElement("pCredSN");
                                    xmlTW.WriteString(prod.Perc_Cred_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                if (prod.Valor_Cred_ICMS > 0)
                                {
                                    xmlTW.WriteStartElement("vCredICMSSN");
                                    xmlTW.WriteString(prod.Valor_Cred_ICMS.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }
                            }

                            // This call closes the ICMS subgroup named by getICMS_CST_Tag_Grupo;
                            // the next one closes ICMS.
                            xmlTW.WriteEndElement();
                            xmlTW.WriteEndElement();
                            #endregion

                            #region IPI
                            // IPI is written for NFE only, and only if not in return mode, since
                            // returns carry IPI in impostoDevol instead.
                            if (!o.checkExigeImpostoDevol())
                            {
                                // Only the NFe model gets the IPI group.
                                if (o.Dados_NFe.Modelo == (int)MODELO.NFe)
                                {
                                    // An empty IPI_CST skips the whole IPI group.
                                    if (prod.IPI_CST.isNotEmpty())
                                    {
                                        xmlTW.WriteStartElement("IPI");                                                                                     //  TAG:        IPI

                                        xmlTW.WriteStartElement("cEnq");                                                                                    //  TAG:        cEnq
                                        // cEnq is padded to three digits, so 5 becomes "005".
                                        xmlTW.WriteString(prod.CodEnqIPI.ToString("000"));
                                        xmlTW.WriteEndElement();

                                        // The inner group name comes from getGrupo_IPI_Tipo.
                                        xmlTW.WriteStartElement(prod.getGrupo_IPI_Tipo);

                                        xmlTW.WriteStartElement("CST");                                                                                     //  TAG:        CST
                                        xmlTW.WriteString(prod.IPI_CST);
                                        xmlTW.WriteEndElement();

                                        // Base, rate and value are written only for CSTs that
                                        // isCstIpiTributado accepts. For any other CST the group
                                        // holds only the CST.
                                        if (ClasseImpostoOperacao.isCstIpiTributado(prod.IPI_CST))
                                        {
                                            xmlTW.WriteStartElement("vBC");                                                                                 //  TAG:        vBC
                                            xmlTW.WriteString(prod.Base_IPI.toNFeDecimal());
                                            xmlTW.WriteEndElement();

                                            xmlTW.WriteStartElement("pIPI");                                                                                //  TAG:        pIPI
                                            xmlTW.WriteString(prod.Perc_IPI.toNFeDecimal());
                                            xmlTW.WriteEndElement();

                                            xmlTW.WriteStartElement("vIPI");                                                                                //  TAG:        vIPI
                                            xmlTW.WriteString(prod.Valor_IPI.toNFeDecimal());
                                            xmlTW.WriteEndElement();
                                        }

                                        // Closes the inner group; the next call closes IPI.
                                        xmlTW.WriteEndElement();

                                        xmlTW.WriteEndElement();
                                    }
                                }
                            }
                            #endregion
                            #region PIS
                            // PIS is written for every item, whatever the model.
                            xmlTW.WriteStartElement("PIS");                                                                                                 //  TAG:        PIS
                            // The subgroup name comes from getGrupo_PIS_Tipo.
                            xmlTW.WriteStartElement(prod.getGrupo_PIS_Tipo);
                            xmlTW.WriteStartElement("CST");                                                                                                 //  TAG:        CST
                            xmlTW.WriteString(prod.PIS_CST);
                            xmlTW.WriteEndElement();

                            // Values are written only when the CST is in the "others" list or the
                            // taxed list. Any other CST leaves only the CST element.
                            if (ClasseImpostoOperacao.cstPISCOFINSOUTROS.Any(i => i.Equals(prod.PIS_CST)) ||
                                ClasseImpostoOperacao.cstPISCOFINSTrib.Any(i => i.Equals(prod.PIS_CST)))
                            {
                                // With a zero rate, the quantity form with zero values is written
                                // instead of a percentage base.
                                if (prod.PIS_Perc.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vBC");                                                                                         //  TAG:        vBC
                                    xmlTW.WriteString(prod.Base_PIS.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("pPIS");                                                                                        //  TAG:        pPIS
                                    xmlTW.WriteString(prod.PIS_Perc.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }
                                else
                                {
                                    xmlTW.WriteStartElement("qBCProd");
                                    // Both fields of the quantity form are written as zero in the
                                    // default decimal format.
                                    xmlTW.WriteString(0M.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vAliqProd");
                                    xmlTW.WriteString(0M.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                xmlTW.WriteStartElement("vPIS");                                                                                            //  TAG:        vPIS
                                // vPIS is written in both the percentage form and the quantity
                                // form.
                                xmlTW.WriteString(prod.Valor_PIS.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }
                            // Closes the PIS subgroup; the next call closes PIS.
                            xmlTW.WriteEndElement();

                            xmlTW.WriteEndElement();
                            #endregion
                            #region COFINS
                            // COFINS repeats the PIS layout field for field, using the COFINS
                            // values and the same CST lists.
                            xmlTW.WriteStartElement("COFINS");                                                                                              // TAG:         COFINS
                            xmlTW.WriteStartElement(prod.getGrupo_COFINS_Tipo);
                            xmlTW.WriteStartElement("CST");                                                                                                 //  TAG:        CST
                            xmlTW.WriteString(prod.COFINS_CST);
                            xmlTW.WriteEndElement();

                            if (ClasseImpostoOperacao.cstPISCOFINSOUTROS.Any(i => i.Equals(prod.COFINS_CST)) ||
                                ClasseImpostoOperacao.cstPISCOFINSTrib.Any(i => i.Equals(prod.COFINS_CST)))
                            {
                                // As for PIS, a zero rate switches to the zero-valued quantity
                                // form.
                                if (prod.COFINS_Perc.isGreaterThanZero())
                                {
                                    xmlTW.WriteStartElement("vBC");                                                                                         //  TAG:        vBC
                                    xmlTW.WriteString(prod.Base_COFINS.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("pCOFINS");                                                                                     //  TAG:        pCOFINS
                                    xmlTW.WriteString(prod.COFINS_Perc.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }
                                else
                                {
                                    xmlTW.WriteStartElement("qBCProd");
                                    xmlTW.WriteString(0M.toNFeDecimal());
                                    xmlTW.WriteEndElement();

                                    xmlTW.WriteStartElement("vAliqProd");
                                    xmlTW.WriteString(0M.toNFeDecimal());
                                    xmlTW.WriteEndElement();
                                }

                                xmlTW.WriteStartElement("vCOFINS");                                                                                         //  TAG:        vCOFINS
                                xmlTW.WriteString(prod.Valor_COFINS.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }
                            // Closes the COFINS subgroup; the next call closes COFINS.
                            xmlTW.WriteEndElement();

                            xmlTW.WriteEndElement();
                            #endregion

                            // Whenever checkExigeICMSUFDest is true, every item gets all nine
                            // interstate fields, zeros included.
                            if (o.checkExigeICMSUFDest())
                            {
                                xmlTW.WriteStartElement("ICMSUFDest");
                                xmlTW.WriteElementString("vBCUFDest", prod.vBCUFDest.toNFeDecimal());
                                xmlTW.WriteElementString("vBCFCPUFDest", prod.vBCFCPUFDest.toNFeDecimal());
                                xmlTW.WriteElementString("pFCPUFDest", prod.pFCPUFDest.toNFeDecimal());
                                xmlTW.WriteElementString("pICMSUFDest", prod.pICMSUFDest.toNFeDecimal());
                                xmlTW.WriteElementString("pICMSInter", prod.pICMSInter.toNFeDecimal());
                                xmlTW.WriteElementString("pICMSInterPart", prod.pICMSInterPart.toNFeDecimal());
                                xmlTW.WriteElementString("vFCPUFDest", prod.vFCPUFDest.toNFeDecimal());
                                xmlTW.WriteElementString("vICMSUFDest", prod.vICMSUFDest.toNFeDecimal());
                                xmlTW.WriteElementString("vICMSUFRemet", prod.vICMSUFRemet.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }


                            // Closes imposto.
                            xmlTW.WriteEndElement();
                            #endregion

                            // impostoDevol follows imposto and appears only in return mode, the
                            // same condition that skipped the IPI group above.
                            if (o.checkExigeImpostoDevol())
                            {
                                xmlTW.WriteStartElement("impostoDevol");
                                xmlTW.WriteStartElement("pDevol");
                                // pDevol is always 100.00; the entire IPI is returned.
                                xmlTW.WriteString("100.00");
                                xmlTW.WriteEndElement();
                                xmlTW.WriteStartElement("IPI");
                                xmlTW.WriteStartElement("vIPIDevol");
                                // The returned IPI amount for this item.
                                xmlTW.WriteString(prod.getIPIDevol.toNFeDecimal());
                                xmlTW.WriteEndElement();
                                xmlTW.WriteEndElement();
                                xmlTW.WriteEndElement();
                            }

                            if (!string.IsNullOrEmpty(prod.getInfAdProd))
                            {
                                xmlTW.WriteStartElement("infAdProd");
                                // The text is cut to 500 characters before cleaning, so the
                                // written value can end up shorter than 500.
                                xmlTW.WriteString(prod.getInfAdProd.formatMaxLenght(500).toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }


                            // Closes det.
                            xmlTW.WriteEndElement();
                        }
                        #endregion

                        #region Totais Nota Fiscal
                        // total holds only ICMSTot. Its values come from movement-level
                        // properties, not from sums over the items, except the interstate totals.
                        xmlTW.WriteStartElement("total");                                                                                                   //  TAG:        total
                        xmlTW.WriteStartElement("ICMSTot");                                                                                                 //  TAG:        ICMSTot
                        xmlTW.WriteStartElement("vBC");                                                                                                     //  TAG:        vBC
                        // vBC and vICMS are movement totals and must agree with the item values
                        // written above.
                        xmlTW.WriteString(o.Base_ICMS.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vICMS");                                                                                                   //  TAG:        vICMS
                        xmlTW.WriteString(o.Valor_ICMS.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vICMSDeson");                                                                                             //  TAG: 			vICMSDeson
                        // vICMSDeson is always written, even when it is zero.
                        xmlTW.WriteString(o.Valor_ICMS_Desonerado.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        if (o.checkExigeICMSUFDest())
                        {
                            // The interstate totals are summed over the same product list used for
                            // the items, and written only when positive.
                            if (o.ProdutosOnlyEntradaSaida.Sum(i => i.vFCPUFDest) > 0)
                            {
                                xmlTW.WriteStartElement("vFCPUFDest");
                                // The sum is evaluated twice, once for the test and once for the
                                // value written.
                                xmlTW.WriteString(o.ProdutosOnlyEntradaSaida.Sum(i => i.vFCPUFDest).toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            if (o.ProdutosOnlyEntradaSaida.Sum(i => i.vICMSUFDest) > 0)
                            {
                                xmlTW.WriteStartElement("vICMSUFDest");
                                xmlTW.WriteString(o.ProdutosOnlyEntradaSaida.Sum(i => i.vICMSUFDest).toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            if (o.ProdutosOnlyEntradaSaida.Sum(i => i.vICMSUFRemet) > 0)
                            {
                                xmlTW.WriteStartElement("vICMSUFRemet");
                                xmlTW.WriteString(o.ProdutosOnlyEntradaSaida.Sum(i => i.vICMSUFRemet).toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }
                        }

                        xmlTW.WriteStartElement("vFCP");                                                                                                    //  TAG:        vFCP
                        // vFCP comes from o.getValorFcp().
                        xmlTW.WriteString(o.getValorFcp().toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vBCST");                                                                                                   //  TAG:        vBCST
                        // The ST base and value totals.
                        xmlTW.WriteString(o.Base_ICMS_ST.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vST");                                                                                                     //  TAG:        vST
                        xmlTW.WriteString(o.Valor_ICMS_ST.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vFCPST");                                                                                                  //  TAG:        vFCPST
                        // For a non-final consumer with nothing due, zero is written.
                        xmlTW.WriteString((o.isConsumidorFinal() || (o.vFCPST > 0)) ? o.vFCPST.toNFeDecimal() : 0M.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vFCPSTRet");                                                                                               //  TAG:        vFCPSTRet
                        // The retained-FCP total follows the same rule as vFCPST.
                        xmlTW.WriteString((o.isConsumidorFinal() || (o.vFCPSTRet > 0)) ? o.vFCPSTRet.toNFeDecimal() : 0M.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vProd");                                                                                                   //  TAG:        vProd
                        // The vProd total comes from getTotalProdutoMenosComissao.
                        xmlTW.WriteString(o.getTotalProdutoMenosComissao.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vFrete");                                                                                                  //  TAG:        vFrete
                        // The freight total comes from getValorFreteNfe on the movement.
                        xmlTW.WriteString(o.getValorFreteNfe.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vSeg");                                                                                                    //  TAG:        vSeg
                        // The insurance total.
                        xmlTW.WriteString(o.Valor_Seguro.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vDesc");                                                                                                   //  TAG:        vDesc
                        // The discount total covers discounts and promotions together.
                        xmlTW.WriteString(o.getTotalDescontoAndPromocao.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vII");                                                                                                     //  TAG:        vII
                        // vII is fixed at "0.00".
                        xmlTW.WriteString("0.00");
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vIPI");                                                                                                    //  TAG:        vIPI
                        // vIPI comes from getValor_IPINFe.
                        xmlTW.WriteString(o.getValor_IPINFe.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vIPIDevol");                                                                                               //  TAG:        vIPIDevol
                        // The returned-IPI total.
                        xmlTW.WriteString(o.getTotalIPIDevol.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vPIS");                                                                                                    //  TAG:        vPIS
                        // The PIS total; COFINS follows.
                        xmlTW.WriteString(o.Valor_PIS.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vCOFINS");                                                                                                 //  TAG:        vCOFINS
                        xmlTW.WriteString(o.Valor_COFINS.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vOutro");                                                                                                  //  TAG:        vOutro
                        // The other-charges total.
                        xmlTW.WriteString(o.getValorOutroNfe.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vNF");                                                                                                     //  TAG:        vNF
                        // vNF is Total_Final.
                        xmlTW.WriteString(o.Total_Final.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        xmlTW.WriteStartElement("vTotTrib");                                                                                                    //  TAG:        vTotTrib
                        // The approximate tax total.
                        xmlTW.WriteString(o.Valor_Aprox_Trib.toNFeDecimal());
                        xmlTW.WriteEndElement();

                        // Closes ICMSTot; the next call closes total.
                        xmlTW.WriteEndElement();

                        xmlTW.WriteEndElement();
                        #endregion

                        #region Transportadora
                        // transp always contains modFrete, even when no carrier is written.
                        xmlTW.WriteStartElement("transp");                                                                                                  //  TAG:        transp

                        xmlTW.WriteStartElement("modFrete");                                                                                                //  TAG:        modFrete
                        // modFrete comes from getFrete_TipoNF, and the same value gates transporta
                        // below.
                        xmlTW.WriteString(o.getFrete_TipoNF.ToString());
                        xmlTW.WriteEndElement();

                        // transporta needs a carrier name, a freight type other than SEM_FRETE and
                        // a movement that is not a delivery without CPF.
                        if (!String.IsNullOrEmpty(o.Transp_Por) && o.getFrete_TipoNF != (int)Movimento.TIPO_FRETE.SEM_FRETE && o.isNotDeliverySemCpf())
                        {
                            xmlTW.WriteStartElement("transporta");                                                                                          //  TAG:        transporta

                            if (!String.IsNullOrEmpty(o.Transp_CNPJ))
                            {
                                // "F" writes CPF; any other value writes CNPJ.
                                if (o.Transp_Fisica_Juridica.Equals("F"))
                                {
                                    xmlTW.WriteStartElement("CPF");                                                                                         //  TAG:        CPF
                                    xmlTW.WriteString(o.getFormatTransp_CNPJ.toNFeRemoveEspeciais());
                                    xmlTW.WriteEndElement();
                                }
                                else
                                {
                                    xmlTW.WriteStartElement("CNPJ");                                                                                        //  TAG:        CNPJ
                                    xmlTW.WriteString(o.getFormatTransp_CNPJ.toNFeRemoveEspeciais());
                                    xmlTW.WriteEndElement();
                                }
                            }

                            // xNome appears only when Transp_Nome has text.
                            if (!String.IsNullOrEmpty(o.Transp_Nome))
                            {
                                xmlTW.WriteStartElement("xNome");                                                                                           //  TAG:        xNome
                                xmlTW.WriteString(o.Transp_Nome.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(o.Transp_IE))
                            {
                                //  Só é preenchido se for juridica!
                                if (o.Transp_Fisica_Juridica.Equals("J"))
                                {
                                    // IE is written only for "J" carriers.
                                    xmlTW.WriteStartElement("IE");                                                                                          //  TAG:        IE
                                    // Dots and commas are removed before the special-character
                                    // cleaning.
                                    xmlTW.WriteString(o.Transp_IE.Replace(".", String.Empty).Replace(",", String.Empty).toNFeRemoveEspeciais());
                                    xmlTW.WriteEndElement();
                                }
                            }

                            if (!String.IsNullOrEmpty(o.Transp_Endereco))
                            {
                                xmlTW.WriteStartElement("xEnder");                                                                                          //  TAG:        xEnder
                                xmlTW.WriteString(o.getTransp_Endereco_Completo.formatMaxLenght(60).toNFeRemoveEspeciais());      // Limite de 60 caracteres no campo xEnder
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(o.Transp_Cidade))
                            {
                                xmlTW.WriteStartElement("xMun");                                                                                            //  TAG:        xMun
                                xmlTW.WriteString(o.Transp_Cidade.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(o.Transp_UF))
                            {
                                xmlTW.WriteStartElement("UF");                                                                                              //  TAG:        UF
                                // The carrier's UF is uppercased.
                                xmlTW.WriteString(o.Transp_UF.ToUpper());
                                xmlTW.WriteEndElement();
                            }

                            // Closes transporta.
                            xmlTW.WriteEndElement();
                        }
                        //  As tags seguintes de veiculo só deverão ser informadas quando o transporte for por VEÍCULO RODOVIÁRIO
                        if (!String.IsNullOrEmpty(o.Transp_Placa) && o.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFe.toInt()))
                        {
                            // veicTransp needs a plate and the NFe model.
                            xmlTW.WriteStartElement("veicTransp");                                                                                          //  TAG:        veicTransp

                            xmlTW.WriteStartElement("placa");                                                                                               //  TAG:        placa
                            // The plate is uppercased and then cleaned with
                            // removeCaracteresEspeciaisExcetoPonto.
                            xmlTW.WriteString(o.Transp_Placa.ToUpper().removeCaracteresEspeciaisExcetoPonto());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("UF");                                                                                                  //  TAG:        UF
                            // The plate's UF is uppercased and written without an emptiness check.
                            xmlTW.WriteString(o.Transp_Placa_UF.ToUpper());
                            xmlTW.WriteEndElement();

                            if (!String.IsNullOrEmpty(o.Transp_RNTC))
                            {
                                xmlTW.WriteStartElement("RNTC");                                                                                            //  TAG:        RNTC
                                // RNTC appears only when it has text.
                                xmlTW.WriteString(o.Transp_RNTC.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteEndElement();
                        }

                        if (!String.IsNullOrEmpty(o.Transp_Qtde))
                        {
                            // vol is opened only when Transp_Qtde has text.
                            xmlTW.WriteStartElement("vol");                                                                                                 //  TAG:        vol (Quantidade e especie do produto

                            if (!String.IsNullOrEmpty(o.Transp_Qtde))
                            {
                                xmlTW.WriteStartElement("qVol");                                                                                            //  TAG:        qVol
                                // qVol is written as stored text, without cleaning.
                                xmlTW.WriteString(o.Transp_Qtde);
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(o.Transp_Especie))
                            {
                                xmlTW.WriteStartElement("esp");                                                                                             //  TAG:        esp
                                // Species, brand and numbering are cleaned before writing.
                                xmlTW.WriteString(o.Transp_Especie.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(o.Transp_Marca))
                            {
                                xmlTW.WriteStartElement("marca");                                                                                           //  TAG:        marca
                                xmlTW.WriteString(o.Transp_Marca.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            if (!String.IsNullOrEmpty(o.Transp_Numeracao))
                            {
                                xmlTW.WriteStartElement("nVol");                                                                                            //  TAG:        nVol
                                xmlTW.WriteString(o.Transp_Numeracao.toNFeRemoveEspeciais());
                                xmlTW.WriteEndElement();
                            }

                            if (o.Peso_Liquido > 0)
                            {
                                xmlTW.WriteStartElement("pesoL");                                                                                           //  TAG:        pesoL
                                // Weights use 3 decimal places and appear only when positive.
                                xmlTW.WriteString(o.Peso_Liquido.toNFeDecimal(3));
                                xmlTW.WriteEndElement();
                            }

                            if (o.Peso_Bruto > 0)
                            {
                                xmlTW.WriteStartElement("pesoB");                                                                                           //  TAG:        pesoB
                                xmlTW.WriteString(o.Peso_Bruto.toNFeDecimal(3));
                                xmlTW.WriteEndElement();
                            }

                            // Closes vol.
                            xmlTW.WriteEndElement();                                                                                                        //  TAG:        vol
                        }

                        // Closes transp.
                        xmlTW.WriteEndElement();                                                                                                            //  TAG:        transp
                        #endregion

                        #region Faturamento (Cobrança)
                        // cobr needs at least one active "P" entry and the NFe model.
                        if (o.FinanceiroOnlyAtivos.Count(i => i.Tipo.Equals("P")) > 0 &&
                            (o.Dados_NFe.Modelo == (int)MODELO.NFe))
                        {
                            // The cobr block is written only for NFE with at least one active "P"
                            // installment.
                            xmlTW.WriteStartElement("cobr");                                                                                                //  TAG:        cobr (notas a vista não deve apresentar a tag de faturamento)

                            // fat summarizes the billing, followed by the installments.
                            xmlTW.WriteStartElement("fat");
                            // nFat, vOrig and vDesc are written outside production, from the
                            // cut-off date on, or for MA and GO.
                            if (o.Dados_NFe.Tipo_Ambiente != Movimento_NFe.AMBIENTE.Producao.toInt() || (DateTime.Now.Date >= new DateTime(2018, 09, 03)) || o.Filial.UF.Equals("MA") || o.Filial.UF.Equals("GO"))
                            {
                                xmlTW.WriteStartElement("nFat");
                                // nFat is the note number.
                                xmlTW.WriteString(o.Dados_NFe.Numero_Nota.ToString());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vOrig");
                                // vOrig and vLiq both take Recebido_Parcelamento and vDesc is
                                // zero, so vOrig minus vDesc equals vLiq: 500.00 gives 500.00,
                                // 0.00 and 500.00.
                                xmlTW.WriteString(o.Recebido_Parcelamento.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vDesc");
                                xmlTW.WriteString(0.00M.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteStartElement("vLiq");
                            xmlTW.WriteString(o.Recebido_Parcelamento.toNFeDecimal());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteEndElement();         //	FECHA TAG: 	fat

                            #region Parcelas
                            // Installments come from FinanceiroOnlyAtivos filtered by "P", the
                            // same list the condition above counts. nDup is the line number
                            // padded to three digits, for example 2 becomes "002".
                            foreach (var fin in o.FinanceiroOnlyAtivos.Where(i => i.Tipo.Equals("P")))
                            {
                                xmlTW.WriteStartElement("dup");                                                                                             //  TAG: dup

                                xmlTW.WriteStartElement("nDup");                                                                                            //  TAG: nDup
                                // nDup is the entry's Linha padded to three digits.
                                xmlTW.WriteString(fin.Linha.ToString("000"));
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("dVenc");                                                                                           //  TAG: dVenc
                                // The due date is formatted "yyyy-MM-dd".
                                xmlTW.WriteString(fin.Vencimento.ToString("yyyy-MM-dd"));
                                xmlTW.WriteEndElement();

                                xmlTW.WriteStartElement("vDup");                                                                                            //  TAG: vDup
                                // The installment value.
                                xmlTW.WriteString(fin.Valor.toNFeDecimal());
                                xmlTW.WriteEndElement();

                                // Closes dup.
                                xmlTW.WriteEndElement();
                            }
                            #endregion

                            xmlTW.WriteEndElement();         //	FECHA TAG: 	cobr
                        }
                        #endregion

                        #region NFC-e Pagamento
                        // pag is always written.
                        xmlTW.WriteStartElement("pag");                                                                                                         //  TAG:        pag

                        // Entry movements, and movements that are not financial with no receipt
                        // flag, get a single detPag with tPag 90 and value zero.
                        if (o.Operacao.Tipo.Equals(Operacao.TIPO.Nota_Fiscal_de_entrada.toStringDescription()) || o.Operacao.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()) || (!o.Operacao.Financeiro && !o.Operacao.Emitir_NF_Sem_Receb))
                        {
                            xmlTW.WriteStartElement("detPag");
                            // tPag 90 is written with value zero.
                            xmlTW.WriteElementString("tPag", "90");
                            xmlTW.WriteElementString("vPag", 0.00M.toNFeDecimal());
                            xmlTW.WriteEndElement();
                        }
                        else if (o.Operacao.Emitir_NF_Sem_Receb)
                        {
                            // Emitir_NF_Sem_Receb writes a single detPag for Total_Final under
                            // tPag 01.
                            xmlTW.WriteStartElement("detPag");
                            xmlTW.WriteElementString("tPag", "01");
                            xmlTW.WriteElementString("vPag", o.Total_Final.toNFeDecimal());
                            xmlTW.WriteEndElement();
                        }
                        else
                        {
                            // Each positive received amount gets its own detPag, in the order
                            // Recebido_Dinheiro, Recebido_Cheques, Recebido_Parcelamento,
                            // Recebido_CartaoCredito, Recebido_CartaoDebito, Recebido_Outro_NFe.
                            if (o.Recebido_Dinheiro > 0)
                            {
                                xmlTW.WriteStartElement("detPag");
                                xmlTW.WriteElementString("tPag", "01");
                                xmlTW.WriteElementString("vPag", o.Recebido_Dinheiro.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebido_Cheques > 0)
                            {
                                xmlTW.WriteStartElement("detPag");
                                xmlTW.WriteElementString("tPag", "02");
                                xmlTW.WriteElementString("vPag", o.Recebido_Cheques.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebido_Parcelamento > 0)
                            {
                                xmlTW.WriteStartElement("detPag");
                                xmlTW.WriteElementString("tPag", "05");
                                xmlTW.WriteElementString("vPag", o.Recebido_Parcelamento.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebido_CartaoCredito > 0)
                            {
                                xmlTW.WriteStartElement("detPag");
                                xmlTW.WriteElementString("tPag", "03");
                                xmlTW.WriteElementString("vPag", o.Recebido_CartaoCredito.toNFeDecimal());
                                // The card group always has tpIntegra 2 and tBand 99.
                                xmlTW.WriteStartElement("card");
                                {
                                    xmlTW.WriteElementString("tpIntegra", "2");
                                    xmlTW.WriteElementString("tBand", "99");
                                }
                                xmlTW.WriteEndElement();
                                // The first call closes card, the second closes detPag.
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebido_CartaoDebito > 0)
                            {
                                xmlTW.WriteStartElement("detPag");
                                xmlTW.WriteElementString("tPag", "04");
                                xmlTW.WriteElementString("vPag", o.Recebido_CartaoDebito.toNFeDecimal());
                                xmlTW.WriteStartElement("card");
                                {
                                    xmlTW.WriteElementString("tpIntegra", "2");
                                    xmlTW.WriteElementString("tBand", "99");
                                }
                                xmlTW.WriteEndElement();
                                xmlTW.WriteEndElement();
                            }

                            if (o.Recebido_Outro_NFe > 0)
                            {
                                xmlTW.WriteStartElement("detPag");
                                // Recebido_Outro_NFe uses tPag 12.
                                xmlTW.WriteElementString("tPag", "12");
                                xmlTW.WriteElementString("vPag", o.Recebido_Outro_NFe.toNFeDecimal());
                                xmlTW.WriteEndElement();
                            }

                            // vTroco is written after all detPag entries, inside pag.
                            if (o.Recebido_TrocoNFe > 0)
                                xmlTW.WriteElementString("vTroco", o.Recebido_TrocoNFe.toNFeDecimal());
                        }

                        // Closes pag.
                        xmlTW.WriteEndElement();            //	FECHA TAG: 	pag
                        #endregion

                        #region Informações
                        //  <infAdic>       Adicionais NF
                        if (!String.IsNullOrEmpty(o.Informacoes_Complementares))
                        {
                            // infAdic is written only when there is complementary information.
                            xmlTW.WriteStartElement("infAdic");                                                                                             //  TAG:        infAdic

                            xmlTW.WriteStartElement("infCpl");                                                                                              //  TAG:        infCpl
                            // The text is cleaned but not length-limited here.
                            xmlTW.WriteString(o.Informacoes_Complementares.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteEndElement();
                        }
                        #endregion

                        #region Exportação
                        // Export data is written only for UF "EX" with a set country whose code is
                        // not 1058.
                        if (o.Cli_For.UF.Equals("EX") && !o.Cli_For.Pais.Ide.Equals(Guid.Empty) && !o.Cli_For.Pais.Codigo__Pais.Equals("1058"))
                        {
                            // exporta uses the filial's state and city.
                            xmlTW.WriteStartElement("exporta");
                            xmlTW.WriteStartElement("UFSaidaPais");
                            xmlTW.WriteString(o.Filial.UF.ToUpper());
                            xmlTW.WriteEndElement();
                            xmlTW.WriteStartElement("xLocExporta");
                            // Both locations use the filial's city name, uppercased.
                            xmlTW.WriteString(o.Filial.Cidade.ToUpper());
                            xmlTW.WriteEndElement();
                            xmlTW.WriteStartElement("xLocDespacho");
                            xmlTW.WriteString(o.Filial.Cidade.ToUpper());
                            xmlTW.WriteEndElement();
                            xmlTW.WriteEndElement();
                        }
                        #endregion

                        #region Campos de compra
                        // compra is written if xNEmp, xPed or xCont has a value.
                        if (!(string.IsNullOrEmpty(o.xNEmp) && string.IsNullOrEmpty(o.xPed)) || !string.IsNullOrEmpty(o.xCont))
                        {
                            // Each compra child appears only when its own value has text.
                            xmlTW.WriteStartElement("compra");
                            if (!string.IsNullOrEmpty(o.xNEmp))
                            {
                                xmlTW.WriteStartElement("xNEmp");
                                // The values are written as stored, without cleaning.
                                xmlTW.WriteString(o.xNEmp);
                                xmlTW.WriteEndElement();
                            }

                            if (!string.IsNullOrEmpty(o.xPed))
                            {
                                xmlTW.WriteStartElement("xPed");
                                xmlTW.WriteString(o.xPed);
                                xmlTW.WriteEndElement();
                            }

                            if (!string.IsNullOrEmpty(o.xCont))
                            {
                                xmlTW.WriteStartElement("xCont");
                                xmlTW.WriteString(o.xCont);
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteEndElement();
                        }
                        #endregion


                        #region Responsável Técnico
                        // infRespTec is written only when isResponsavelTecnico is true.
                        if (o.Filial.isResponsavelTecnico)
                        {
                            xmlTW.WriteStartElement("infRespTec");
                            xmlTW.WriteStartElement("CNPJ");
                            // The technical responsible's CNPJ is cleaned before writing.
                            xmlTW.WriteString(o.Filial.ResponsavelCnpj.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("xContato");
                            xmlTW.WriteString(o.Filial.ResponsavelNome.toNFeRemoveEspeciais());
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("email");
                            // The email is written as stored, without cleaning.
                            xmlTW.WriteString(o.Filial.ResponsavelEmail);
                            xmlTW.WriteEndElement();

                            xmlTW.WriteStartElement("fone");
                            // The phone is cleaned and its spaces are removed.
                            xmlTW.WriteString(o.Filial.ResponsavelFone.toNFeRemoveEspeciais().Replace(" ", string.Empty));
                            xmlTW.WriteEndElement();

                            if (!o.Filial.ResponsavelIdCsrt.Equals(0))
                            {
                                xmlTW.WriteStartElement("idCSRT");
                                // idCSRT is left-padded to two digits, for example 1 becomes "01".
                                xmlTW.WriteString(o.Filial.ResponsavelIdCsrt.ToString().PadLeft(2,'0'));
                                xmlTW.WriteEndElement();
                            }

                            if (!string.IsNullOrEmpty(o.Filial.ResponsavelCsrt))
                            {
                                xmlTW.WriteStartElement("hashCSRT");
                                // hashCSRT is derived from the access key and the CSRT, so it must
                                // be computed after Chave_Acesso is final.
                                xmlTW.WriteString(BLL.NFe.XML.NfBLL.createHashCsrt(o.Dados_NFe.Chave_Acesso, o.Filial.ResponsavelCsrt));
                                xmlTW.WriteEndElement();
                            }

                            xmlTW.WriteEndElement();
                        }
                        #endregion
                        #endregion

                        // Closes infNFe; the next call closes NFe.
                        xmlTW.WriteEndElement();        //      FECHA TAG: infNFe

                        xmlTW.WriteEndElement();        //      FECHA TAG: NFe
                        #endregion
                        // Close flushes everything into txt.
                        xmlTW.Close();
                    }

                    return txt.ToString();
                }
            }
            catch
            {
                throw;
            }
        }


        #endregion

        #region Status Serviço SEFAZ
        /// <summary>
        /// Queries the status service for the filial with code codFilial and returns "cStat -
        /// xMotivo" as one string. Unlike the other senders it loads the filial with FilialBLL.get
        /// instead of using the session copy, and it always posts a full SOAP envelope through
        /// NfBLL.RequestWebService.
        /// </summary>
        public static string NFeStatusServico(Movimento_NFe.MODELO tipo_nfe, Int16 codFilial, int modelo)
        {
            string fResult = String.Empty;
            try
            {
                //  Busca os dados da filial que devera ser processada
                var filial = FilialBLL.get(codFilial);

                // Obtem o certificado digital
                X509Certificate2 cert = filial.getCertificado();

                //  SOAP Action
                string fAction = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4/nfeStatusServicoNF";

                //  Url do Web Service para Status da NF
                var tipoServico = NFe_WebService.Servico_ID.NFeStatusServico;
                // The environment comes from getNFe_Ambiente(tipo_nfe), and the same value goes
                // into the request body.
                var webService = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(tipo_nfe), tipoServico);
                string fURL = webService.URL;

                //  Monta o corpo da mensagem
                string fResponse = String.Empty;
                // cUF is passed as text.
                string fSoapRequest = soapXmlStatusServico(filial.Cidades.Cod_UF.ToString(), filial.getNFe_Ambiente(tipo_nfe));

                // Status uses the direct SOAP post regardless of the NFeTSL12 setting.
                fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);

                // The reply is parsed without preserving whitespace.
                XmlDocument fResult_XML = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                // Carrega a resposta recebida do WebService
                fResult_XML.LoadXml(fResponse);

                // Valida campo de resposta
                if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                // Retorna o Codigo de Status da NF
                fResult = fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText + " - " + fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;
            }
            catch (Exception e)
            {
                // This exact framework message, seen when the TLS channel cannot be built, is
                // turned into a certificate message for the user. Every other exception is
                // rethrown unchanged.
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }

            // Only a parsed reply reaches this return; every error leaves through the catch above.
            return fResult;
        }

        #endregion

        #region Inutilização
        /// <summary>
        /// Sends an already signed inutNFe to the voiding service for tipo and returns a new
        /// Movimento_NFe. It carries the reply's status and, on 102, the receipt time, protocol and
        /// raw reply. The caller's movement is not touched; sendInutilizarNF copies the values it
        /// needs.
        /// </summary>
        public static Movimento_NFe NFeInutilizacaoNFe(Movimento_NFe.MODELO tipo, string xml)
        {
            Movimento_NFe o = new Movimento_NFe();
            try
            {
                //  Copia na memoria os dados da filial que devera ser processado
                var filial = Login.get.copyFilial;

                // Obtem o certificado digital
                X509Certificate2 cert = filial.getCertificado();
                //  SOAP Action
                string fAction = "http://www.portalfiscal.inf.br/nfe/wsdl/NfeInutilizacao4/nfeInutilizacaoNF";
                // NFCe uses its own voiding service; every other model uses the NFe one.
                NFe_WebService.Servico_ID tipoServico = tipo == Movimento_NFe.MODELO.NFCe ? NFe_WebService.Servico_ID.NFCeInutilizacaoNFCe : NFe_WebService.Servico_ID.NFeInutilizacaoNFe;


                //  Url do Web Service para Status da NF
                var webService = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(tipo), tipoServico);
                // The URL depends on the filial's UF, the environment for tipo and the service id.
                string fURL = webService.URL;

                //  Monta o corpo da mensagem
                string fResponse = String.Empty;
                // With NFeTSL12, the bare payload is handed to the typed client, which builds the
                // SOAP envelope itself. Otherwise the full SOAP 1.2 envelope is built here and
                // posted directly.
                if (filial.NFeTSL12)
                {
                    // The TLS 1.2 payload keeps the XML declaration and the signed text.
                    string fSoapRequest = soapXmlInutilizacaoNFe(filial.Cidades.Cod_UF, xml, filial.getNFe_Ambiente(tipo));

                    // These ServicePointManager settings are process-wide, so they affect every
                    // later HTTP call in the application, not just this request.
                    // DefaultConnectionLimit takes the filial's timeout value.
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    // The typed client receives the URL, the certificate and the filial's timeout.
                    NFeInutilizacao4 nfewsNFeInutilizacaoNFe = new NFeInutilizacao4(fURL, cert, filial.TimeoutEnvioNota);

                    XmlDocument Request = new XmlDocument();
                    // LoadXml turns the payload into a document for the client.
                    Request.LoadXml(fSoapRequest);

                    // Execute returns the reply node.
                    XmlNode resultNFeInutilizacaoNFe = nfewsNFeInutilizacaoNFe.Execute(Request);

                    // A null result from the client is reported as a communication error instead
                    // of being parsed.
                    if (resultNFeInutilizacaoNFe == null)
                        throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                    else
                        fResponse = resultNFeInutilizacaoNFe.OuterXml;
                }
                else
                {
                    // The direct branch builds the full SOAP 1.2 envelope.
                    string fSoapRequest = soapXmlInutilizacaoNFeWS(filial.Cidades.Cod_UF, xml, filial.getNFe_Ambiente(tipo));
                    // RequestWebService posts it with the filial's certificate.
                    fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);
                }


                // The reply is parsed without preserving whitespace.
                XmlDocument fResult_XML = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                // Carrega a resposta recebida do WebService
                fResult_XML.LoadXml(fResponse);

                // Valida campo de resposta
                if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                // Retorna o Codigo de Status da NF
                o.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText);
                //  Retorna descricao do retorno
                o.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;

                //  Se satisfez requisição, retorna valores
                if (o.Codigo_Status == 102)
                {
                    // This method reuses the cancellation fields to carry the voiding protocol and
                    // return XML. sendInutilizarNF reads them back from those same fields.
                    o.Data_Hora_Recebimento = fResult_XML.GetElementsByTagName("dhRecbto").Item(0).InnerText;
                    // The reply's nProt is stored in Protocolo_Cancelamento.
                    o.Protocolo_Cancelamento = fResult_XML.GetElementsByTagName("nProt").Item(0).InnerText;
                    // XML_Retorno_Canc stores the whole reply text; in the direct branch that
                    // includes the SOAP envelope.
                    o.XML_Retorno_Canc = fResponse;
                }
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }

            // For any status other than 102, only Codigo_Status and Descricao_Status are filled.
            return o;
        }


        #endregion

        #region Cancelamento
        /// <summary>
        /// Sends a signed cancellation event and returns a new Movimento_NFe with the reply's
        /// status and, on 135, the registration time, protocol and rebuilt retEvento XML. dadosNFe
        /// is only read: Lote becomes idLote, and isSVCAnOuSVCRs picks the contingency endpoint for
        /// NFe.
        /// </summary>
        public static Movimento_NFe NFeCancelamentoNFe(Movimento_NFe.MODELO modelo, string xml, Movimento_NFe dadosNFe)
        {
            Movimento_NFe o = new Movimento_NFe();
            try
            {
                //  Copia na memoria os dados da filial que devera ser processado
                var filial = Login.get.copyFilial;

                // Obtem o certificado digital
                X509Certificate2 cert = filial.getCertificado();
                NFe_WebService.Servico_ID tipoServico;
                // NFe uses the contingency event service when isSVCAnOuSVCRs is set, NFCe has its
                // own service, and any other model throws before any request is made.
                if (modelo == Movimento_NFe.MODELO.NFe) tipoServico = dadosNFe.isSVCAnOuSVCRs ? NFe_WebService.Servico_ID.NFeRecepcaoEventoSVCAnOuSVCRs : NFe_WebService.Servico_ID.NFeRecepcaoEvento;
                else if (modelo == Movimento_NFe.MODELO.NFCe) tipoServico = NFe_WebService.Servico_ID.NFCeRecepcaoEvento;
                else throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFe");


                //  Url do Web Service para Status da NF
                var webService = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(modelo), tipoServico);
                string fURL = webService.URL;

                string fResponse = string.Empty;

                if (filial.NFeTSL12)
                {
                    // dadosNFe.Lote becomes the envEvento idLote in both branches.
                    string fSoapRequest = soapXmlCancelamentoNFe(filial.Cidades.Cod_UF, xml, dadosNFe.Lote, filial.getNFe_Ambiente(modelo));

                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    // The typed event client.
                    RecepcaoEvento4 nfewsNFeRecepcaoEventoNFe = new RecepcaoEvento4(fURL, cert, filial.TimeoutEnvioNota);

                    XmlDocument Request = new XmlDocument();
                    Request.LoadXml(fSoapRequest);

                    XmlNode resultNfeInutilizacaoNFe = nfewsNFeRecepcaoEventoNFe.Execute(Request);

                    if (resultNfeInutilizacaoNFe == null)
                        throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                    else
                        fResponse = resultNfeInutilizacaoNFe.OuterXml;
                }
                else
                {
                    // The direct branch wraps envEvento in a full envelope.
                    string fSoapRequest = soapXmlCancelamentoNFeWS(filial.Cidades.Cod_UF, xml, dadosNFe.Lote, filial.getNFe_Ambiente(modelo));
                    fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);
                }

                XmlDocument fResult_XML = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                // Carrega a resposta recebida do WebService
                fResult_XML.LoadXml(fResponse);

                // Valida campo de resposta
                if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                // Retorna o Codigo de Status do Lote da NF
                o.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText);
                //  Retorna descricao do retorno
                o.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;

                // 128 means the event batch was processed. The event's own result is in the second
                // cStat, and 135 is the only value for which the cancellation protocol is stored.
                if (o.Codigo_Status == 128)
                {
                    // Retorna o Codigo de Status do Lote da NF
                    o.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(1).InnerText);
                    //  Retorna descricao do retorno
                    o.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(1).InnerText;

                    if (o.Codigo_Status == 135)
                    {
                        // The time stored is dhRegEvento, the event's registration time.
                        o.Data_Hora_Recebimento = fResult_XML.GetElementsByTagName("dhRegEvento").Item(0).InnerText;
                        // The first nProt in the reply is taken as the cancellation protocol.
                        o.Protocolo_Cancelamento = fResult_XML.GetElementsByTagName("nProt").Item(0).InnerText;
                        // retEvento is rebuilt from its InnerXml. The outer element with namespace
                        // and version is written again so that the stored return XML stays well
                        // formed.
                        o.XML_Retorno_Canc = createXML_Ret_Cancelamento(fResult_XML.GetElementsByTagName("retEvento").Item(0).InnerXml);
                    }
                }
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }

            // For a batch status other than 128, only the first cStat/xMotivo pair is returned.
            return o;
        }

        #endregion

        #region Autorizacao
        /// <summary>
        /// Sends the signed invoice in Dados_NFe.XML_Documento for synchronous authorization, with
        /// indSinc "1" in both branches, and writes the reply into selObj.Dados_NFe. It saves
        /// nothing; sendAutorizacaoNF saves when Codigo_Status ends as 100 or 150.
        /// </summary>
        public static void NFeEnviarAutorizacao(Movimento selObj)
        {
            try
            {
                //  Copia na memoria os dados da filial que devera ser processado
                var filial = Login.get.copyFilial;

                // Obtem o certificado digital
                X509Certificate2 cert = filial.getCertificado();
                //  SOAP Action
                string fAction = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote";
                NFe_WebService.Servico_ID tipoServico;
                // NFe goes to the contingency service when isSVCAnOuSVCRs is set, NFCe has its own
                // service, and any other model throws.
                if (selObj.Dados_NFe.getModelo == MODELO.NFe) tipoServico = selObj.Dados_NFe.isSVCAnOuSVCRs ? NFe_WebService.Servico_ID.NFeAutorizacaoSincronaSVCAnOuSVCRs : NFe_WebService.Servico_ID.NFeAutorizacaoSincrona;
                else if (selObj.Dados_NFe.getModelo == MODELO.NFCe) tipoServico = NFe_WebService.Servico_ID.NFCeAutorizacaoSincrona;
                else throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFe");


                //  Url do Web Service para Status da NF
                var webService = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), tipoServico);
                string fURL = webService.URL;

                //  Monta o corpo da mensagem
                string fResponse = String.Empty;
                if (filial.NFeTSL12)
                {
                    // Lote becomes idLote.
                    string fSoapRequest = soapXmlAutorizacaoNFe(filial.Cidades.Cod_UF, selObj.Dados_NFe.XML_Documento, selObj.Dados_NFe.Lote, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), "1");

                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    // The typed authorization client.
                    NFeAutorizacao4 nfewsNFeAutorizacaoNFe = new NFeAutorizacao4(fURL, cert, filial.TimeoutEnvioNota);

                    XmlDocument Request = new XmlDocument();
                    Request.LoadXml(fSoapRequest);

                    XmlNode resultNfeInutilizacaoNFe = nfewsNFeAutorizacaoNFe.Execute(Request);

                    if (resultNfeInutilizacaoNFe == null)
                        throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                    else
                        fResponse = resultNfeInutilizacaoNFe.OuterXml;
                }
                else
                {
                    // The direct envelope carries the same idLote and indSinc.
                    string fSoapRequest = soapXmlAutorizacaoNFeWS(filial.Cidades.Cod_UF, selObj.Dados_NFe.XML_Documento, selObj.Dados_NFe.Lote, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), "1");
                    fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);
                }

                XmlDocument fResult_XML = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                // Carrega a resposta recebida do WebService
                fResult_XML.LoadXml(fResponse);

                // Valida campo de resposta
                if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                // Retorna o Codigo de Status do Lote da NF
                selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText);
                //  Retorna descricao do retorno
                selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;
                //  Codigo de mensagem
                var nodeCMsg = fResult_XML.GetElementsByTagName("cMsg").Item(0);
                // A missing cMsg becomes 0.
                selObj.Dados_NFe.cMsg = nodeCMsg == null ? 0 : nodeCMsg.InnerText.toInt();
                
                // A missing xMsg becomes an empty string.
                selObj.Dados_NFe.xMsg = fResult_XML.GetElementsByTagName("xMsg").Item(0)?.InnerText ?? string.Empty;

                // cStat 104 means the batch was processed and the per-document protocol follows.
                // The second cStat/xMotivo pair (Item(1)) then holds the status of the invoice
                // itself, which replaces the batch status set above.
                if (Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText) == 104)
                {
                    // Retorna o Codigo de Status da NF
                    selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(1).InnerText);
                    //  Retorna descricao do retorno
                    selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(1).InnerText;

                    // Only 100 and 150 carry a protocol. For any other document status, the
                    // authorization fields on Dados_NFe are left untouched.
                    if (new int[] { 100, 150 }.Contains(selObj.Dados_NFe.Codigo_Status))
                    {
                        // dhRecbto is stored as text first; Data_Autorizacao below is parsed from
                        // it.
                        selObj.Dados_NFe.Data_Hora_Recebimento = fResult_XML.GetElementsByTagName("dhRecbto").Item(0).InnerText;
                        // digVal is stored as Digest_Value.
                        selObj.Dados_NFe.Digest_Value = fResult_XML.GetElementsByTagName("digVal").Item(0).InnerText;
                        // The environment is overwritten with the reply's tpAmb.
                        selObj.Dados_NFe.Tipo_Ambiente = Int32.Parse(fResult_XML.GetElementsByTagName("tpAmb").Item(0).InnerText);
                        selObj.Dados_NFe.Protocolo_Autorizacao = fResult_XML.GetElementsByTagName("nProt").Item(0).InnerText;
                        // XML_Autorizacao, which sendAutorizacaoNF set to the signed document
                        // before sending, is replaced here with the protNFe rebuilt by
                        // getXMLAutorizacaoFormat.
                        selObj.Dados_NFe.XML_Autorizacao = getXMLAutorizacaoFormat(fResult_XML.GetElementsByTagName("protNFe").Item(0).InnerXml);
                        // Data_Autorizacao is cut by fixed offsets from dhRecbto, so it assumes
                        // the "yyyy-MM-ddTHH:mm:ss" layout. For example,
                        // "2019-03-07T14:05:09-03:00" gives 2019, 03, 07, 14, 05, 09. The offset
                        // suffix is ignored, so the result is the return's local wall-clock time.
                        selObj.Dados_NFe.Data_Autorizacao = new DateTime(
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(0, 4)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(5, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(8, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(11, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(14, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(17, 2)));
                    }

                }
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }
        }
        /// <summary>
        /// Does the same job as NFeEnviarAutorizacao but also handles a 103 reply by waiting and
        /// querying the receipt. The first send uses the same service ids as the synchronous
        /// routine. Codigo_Status ends with the document's status on 104, or with the receipt
        /// query's status otherwise.
        /// </summary>
        public static void NFeEnviarAutorizacaoAssincrona(Movimento selObj)
        {
            try
            {
                //  Copia na memoria os dados da filial que devera ser processado
                var filial = Login.get.copyFilial;

                // Obtem o certificado digital
                X509Certificate2 cert = filial.getCertificado();
                //  SOAP Action
                string fAction = "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote";
                NFe_WebService.Servico_ID tipoServico;
                if (selObj.Dados_NFe.getModelo == MODELO.NFe) tipoServico = selObj.Dados_NFe.isSVCAnOuSVCRs ? NFe_WebService.Servico_ID.NFeAutorizacaoSincronaSVCAnOuSVCRs : NFe_WebService.Servico_ID.NFeAutorizacaoSincrona;
                else if (selObj.Dados_NFe.getModelo == MODELO.NFCe) tipoServico = NFe_WebService.Servico_ID.NFCeAutorizacaoSincrona;
                else throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFe");


                //  Url do Web Service para Status da NF
                var webService = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), tipoServico);
                string fURL = webService.URL;


                //  Monta o corpo da mensagem
                string fResponse = String.Empty;
                if (filial.NFeTSL12)
                {
                    // The TLS 1.2 branch sends indSinc "1".
                    string fSoapRequest = soapXmlAutorizacaoNFe(filial.Cidades.Cod_UF, selObj.Dados_NFe.XML_Documento, selObj.Dados_NFe.Lote, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), "1");

                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    NFeAutorizacao4 nfewsNFeAutorizacaoNFe = new NFeAutorizacao4(fURL, cert, filial.TimeoutEnvioNota);

                    XmlDocument Request = new XmlDocument();
                    Request.LoadXml(fSoapRequest);

                    XmlNode resultNfeinutilizacaaNFe = nfewsNFeAutorizacaoNFe.Execute(Request);

                    if (resultNfeinutilizacaaNFe == null)
                        throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                    else
                        fResponse = resultNfeinutilizacaaNFe.OuterXml;
                }
                else
                {
                    // In the non-TLS 1.2 branch the batch is sent with indSinc "0", whereas the
                    // TLS 1.2 branch above sends "1". The response handling below covers both
                    // cases, since it accepts 103 and 104.
                    string fSoapRequest = soapXmlAutorizacaoNFeWS(filial.Cidades.Cod_UF, selObj.Dados_NFe.XML_Documento, selObj.Dados_NFe.Lote, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), "0");
                    fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);
                }

                XmlDocument fResult_XML = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                // Carrega a resposta recebida do WebService
                fResult_XML.LoadXml(fResponse);

                // Valida campo de resposta
                if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                // Retorna o Codigo de Status do Lote da NF
                selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText);
                //  Retorna descricao do retorno
                selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;

                // 103 and 104 need further handling; any other status ends the method here.
                var listaCstat = new List<int>() { 103, 104 };
                // 103 means the batch was only received, so the result must be fetched with the
                // receipt number. 104 means it was already processed in this same response. Any
                // other status leaves the batch status set above as the final result.
                if (listaCstat.Contains(selObj.Dados_NFe.Codigo_Status))
                {
                    // fResultHeader holds the text parsed in the second stage.
                    String fResultHeader = string.Empty;
                    //ASSINCRONA
                    if (selObj.Dados_NFe.Codigo_Status.Equals(103))
                    {
                        // The receipt number is stored before the query, so it stays on Dados_NFe
                        // even if the query fails.
                        selObj.Dados_NFe.Numero_Recibo = fResult_XML.GetElementsByTagName("nRec").Item(0).InnerText;
                        // Waits before querying the receipt, so the tax authority has time to
                        // process the batch. This is a single attempt with no retry.
                        System.Threading.Thread.Sleep(3000);

                        //  Url do Web Service para retorno da autorização
                        NFe_WebService.Servico_ID tipoServico1 = selObj.Dados_NFe.getModelo == MODELO.NFCe ? NFe_WebService.Servico_ID.NFCeRetAutorizacao : selObj.Dados_NFe.isSVCAnOuSVCRs ? NFe_WebService.Servico_ID.NFeRetAutorizacaoSincronaSVCAnOuSVCRs : NFe_WebService.Servico_ID.NFeRetAutorizacaoSincrona;
                        // NFCe uses NFCeRetAutorizacao; NFe picks the contingency or the normal
                        // receipt service by isSVCAnOuSVCRs.
                        var webService1 = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), tipoServico1);
                        // fURL is reused for the receipt service.
                        fURL = webService1.URL;

                        if (filial.NFeTSL12)
                        {
                            // The consReciNFe body carries the environment and the receipt number.
                            string fSoapRequester = soapXmlRetNFe(filial.Cidades.Cod_UF, selObj.Dados_NFe.Numero_Recibo, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo));

                            System.Net.ServicePointManager.Expect100Continue = true;
                            System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                            // The typed receipt client.
                            NfeRetAutorizacao4 nfewsNFeRetAutorizacaoNFe = new NfeRetAutorizacao4(fURL, cert, filial.TimeoutEnvioNota);

                            XmlDocument Request = new XmlDocument();
                            Request.LoadXml(fSoapRequester);

                            XmlNode resultNFeRetAutorizacaoNFe = nfewsNFeRetAutorizacaoNFe.Execute(Request);

                            if (resultNFeRetAutorizacaoNFe == null)
                                throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                            else
                                fResultHeader = resultNFeRetAutorizacaoNFe.OuterXml;
                        }
                        else
                        {
                            string fSoapRequester = soapXmlRetNFeWS(filial.Cidades.Cod_UF, selObj.Dados_NFe.Numero_Recibo, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo));
                            // The direct post of the receipt query.
                            fResultHeader = NfBLL.RequestWebService(filial, fURL, fSoapRequester, cert);
                        }
                    }
                    //SINCRONA
                    else if (selObj.Dados_NFe.Codigo_Status.Equals(104))
                        fResultHeader = fResponse;

                    // The second-stage document replaces the first one.
                    fResult_XML = new System.Xml.XmlDocument
                    {
                        PreserveWhitespace = false
                    };

                    // Carrega a resposta recebida do WebService
                    fResult_XML.LoadXml(fResultHeader);

                    // Valida campo de resposta
                    if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                        throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                    // Retorna o Codigo de Status do Lote da NF
                    if (Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText) == 104)
                    {
                        // Retorna o Codigo de Status da NF
                        selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(1).InnerText);
                        //  Retorna descricao do retorno
                        selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(1).InnerText;

                        // Only 100 and 150 store the protocol data.
                        if (new int[] { 100, 150 }.Contains(selObj.Dados_NFe.Codigo_Status))
                        {
                            selObj.Dados_NFe.Data_Hora_Recebimento = fResult_XML.GetElementsByTagName("dhRecbto").Item(0).InnerText;
                            selObj.Dados_NFe.Digest_Value = fResult_XML.GetElementsByTagName("digVal").Item(0).InnerText;
                            selObj.Dados_NFe.Tipo_Ambiente = Int32.Parse(fResult_XML.GetElementsByTagName("tpAmb").Item(0).InnerText);
                            selObj.Dados_NFe.Protocolo_Autorizacao = fResult_XML.GetElementsByTagName("nProt").Item(0).InnerText;
                            // protNFe is rebuilt as in the synchronous routine.
                            selObj.Dados_NFe.XML_Autorizacao = getXMLAutorizacaoFormat(fResult_XML.GetElementsByTagName("protNFe").Item(0).InnerXml);
                            // Same fixed-offset parse of dhRecbto as the synchronous path. Both
                            // authorization routines must stay in step so that Data_Autorizacao is
                            // built the same way.
                            selObj.Dados_NFe.Data_Autorizacao = new DateTime(
                                Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(0, 4)),
                                Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(5, 2)),
                                Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(8, 2)),
                                Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(11, 2)),
                                Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(14, 2)),
                                Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(17, 2)));
                        }
                    }
                    else
                    {
                        // Retorna o Codigo de Status da NF
                        selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText);
                        //  Retorna descricao do retorno
                        selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }
        }
        #endregion

        #region Consulta Protocolo
        /// <summary>
        /// Queries an invoice's status with the consSitNFe body in xml and writes the reply into
        /// selObj.Dados_NFe. On a document status of 100 or 150 it stores the protocol data like
        /// the authorization routines; nothing is saved here.
        /// </summary>
        public static void nfeConsultaProtocolo(Movimento selObj, string xml)
        {
            try
            {
                //  Copia na memoria os dados da filial que devera ser processado
                var filial = Login.get.copyFilial;

                // Obtem o certificado digital
                X509Certificate2 cert = filial.getCertificado();
                NFe_WebService.Servico_ID tipoServico;
                // The same model-to-service rule as in authorization.
                if (selObj.Dados_NFe.getModelo == MODELO.NFe) tipoServico = selObj.Dados_NFe.isSVCAnOuSVCRs ? NFe_WebService.Servico_ID.NFeConsultaProtocoloSVCAnOuSVCRs : NFe_WebService.Servico_ID.NFeConsultaProtocolo;
                else if (selObj.Dados_NFe.getModelo == MODELO.NFCe) tipoServico = NFe_WebService.Servico_ID.NFCeConsultaProtocolo;
                else throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFe");

                //  Url do Web Service para Status da NF
                var webService = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), tipoServico);
                string fURL = webService.URL;

                //  Monta o corpo da mensagem
                string fResponse = String.Empty;
                if (filial.NFeTSL12)
                {
                    //  Monta o corpo da mensagem
                    string fSoapRequest = soapXmlConsultaProtocoloNFe(selObj, xml);

                    // The same process-wide settings as in the other TLS 1.2 branches.
                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    // The typed protocol-query client.
                    NfeConsultaProtocolo4 nfewsNFeConsultaProtocolo = new NfeConsultaProtocolo4(fURL, cert, filial.TimeoutEnvioNota);

                    XmlDocument Request = new XmlDocument();
                    Request.LoadXml(fSoapRequest);

                    XmlNode resultNFeConsultaProtocolo = nfewsNFeConsultaProtocolo.Execute(Request);

                    if (resultNFeConsultaProtocolo == null)
                        throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                    else
                        fResponse = resultNFeConsultaProtocolo.OuterXml;
                }
                else
                {
                    // The direct post.
                    string fSoapRequest = soapXmlConsultaProtocoloNFeWS(selObj, xml);
                    fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);
                }

                XmlDocument fResult_XML = new XmlDocument
                {
                    PreserveWhitespace = false
                };

                // Carrega a resposta recebida do WebService
                fResult_XML.LoadXml(fResponse);

                // Valida campo de resposta
                if (fResult_XML.GetElementsByTagName("cStat").Count == 0)
                    throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                // Retorna o Codigo de Status do Lote da NF
                selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText);
                //  Retorna descricao do retorno
                selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(0).InnerText;

                // Here 100 and 104 are treated as wrappers whose inner protNFe status sits in the
                // second cStat. After this block, Codigo_Status holds the status of the document,
                // not of the query.
                if (Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText) == 100 || Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(0).InnerText) == 104)
                {
                    // Retorna o Codigo de Status da NF
                    selObj.Dados_NFe.Codigo_Status = Int32.Parse(fResult_XML.GetElementsByTagName("cStat").Item(1).InnerText);
                    //  Retorna descricao do retorno
                    selObj.Dados_NFe.Descricao_Status = fResult_XML.GetElementsByTagName("xMotivo").Item(1).InnerText;

                    // Protocol data is stored only for 100 or 150.
                    if (new int[] { 100, 150 }.Contains(selObj.Dados_NFe.Codigo_Status))
                    {
                        selObj.Dados_NFe.Data_Hora_Recebimento = fResult_XML.GetElementsByTagName("dhRecbto").Item(0).InnerText;
                        selObj.Dados_NFe.Digest_Value = fResult_XML.GetElementsByTagName("digVal").Item(0).InnerText;
                        selObj.Dados_NFe.Tipo_Ambiente = Int32.Parse(fResult_XML.GetElementsByTagName("tpAmb").Item(0).InnerText);
                        selObj.Dados_NFe.Protocolo_Autorizacao = fResult_XML.GetElementsByTagName("nProt").Item(0).InnerText;
                        // protNFe is rebuilt by getXMLAutorizacaoFormat.
                        selObj.Dados_NFe.XML_Autorizacao = getXMLAutorizacaoFormat(fResult_XML.GetElementsByTagName("protNFe").Item(0).InnerXml);
                        // The same fixed-offset parse of dhRecbto as in authorization.
                        selObj.Dados_NFe.Data_Autorizacao = new DateTime(
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(0, 4)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(5, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(8, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(11, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(14, 2)),
                            Int32.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(17, 2)));
                    }
                }
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }
        }
        #endregion

        #region Download de NF-e

        /// <summary>
        /// Captura o XML da NF-e anexado a mensagem de envio da NF-e em formato gzip(zip). Procedimento válido em ambiente de homologa e produção.
        /// Consultar - http://www.portalfiscal.inf.br/nfe/wiki/index.php?title=PL_008i#Distribui.C3.A7.C3.A3o_DFe_de_Interesse_do_Autor
        /// </summary>
        /// <param name="filial">Filial a ser consultado a NF-e</param>
        /// <param name="chave">Chave de acesso da NF-e / CT-e</param>
        /// <returns>Retorn o XML da NF-e (NF - se existir)</returns>
        public static string nfeDownloadXML(Filial filial, string chave, string xml, bool manifestaCiencia = true)
        {
            try
            {
                // By default a confirmation event is sent for the key before the download, with
                // "91" passed as the event's origin parameter. Pass false to skip that event.
                if (manifestaCiencia)
                    //  Marca para ciencia
                    ManifestoDestinatarioBLL.sendManifestoDestinatario(
                        filial,
                        chave,
                        Movimento_NFe_Evento.TIPO_EVENTO.ConfimarOperacao,
                        Movimento_NFe_Evento.NOME_EVENTO.ConfimarOperacao.toStringDescription(),
                        "91");

                //  Download XML
                XmlDocument fResult_XML = downloadXML(filial, xml);

                // An empty string means the response carried no docZip, meaning no document was
                // available for the request.
                if (fResult_XML.GetElementsByTagName("docZip").Count > 0)
                {
                    // Only the first docZip is used.
                    string GzipString = fResult_XML.GetElementsByTagName("docZip")[0].InnerText;

                    // docZip is base64. The decoded bytes are turned into text by the toString
                    // extension.
                    byte[] bytes = Convert.FromBase64String(GzipString);
                    // bytes.toString turns the decoded bytes into text.
                    string xmlNotaFiscal = bytes.toString();

                    return xmlNotaFiscal;
                }

                // An empty string means no docZip was returned.
                return string.Empty;
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }
        }

        /// <summary>
        /// Captura o XML da NF anexado a mensagem de envio da NFe em formato gzip(zip). Procedimento válido em ambiente de homologa e produção.
        /// Consultar - http://www.portalfiscal.inf.br/nfe/wiki/index.php?title=PL_008i#Distribui.C3.A7.C3.A3o_DFe_de_Interesse_do_Autor
        /// </summary>
        /// <param name="filial">Filial a ser consultado a NF-e</param>
        /// <returns>Retorna lista de distribuição das NF-e/CT-e</returns>
        public static List<ManifestoDocumentoNsu> nfeDownloadDocumentosXML(Filial filial, string xml, out int ultNSU, out int maxNSU)
        {
            try
            {
                // downloadXML returns only replies whose cStat is 137, 138 or 589.
                XmlDocument fResult_XML = downloadXML(filial, xml);
                // 138 means documents were found. Any other status stops the download with the
                // returned xMotivo as the error.
                if (!fResult_XML.GetElementsByTagName("cStat").toInt().Equals(138))
                {
                    //  Caso identifique que esta indo nas NSU primeira do CNPJ e de erro de consumo indevido da SEFAZ, ajusta o NSU e sai do loop para tentar novamente!
                    if (fResult_XML.GetElementsByTagName("cStat").toInt().Equals(589))
                    {
                        // The NSU reset is saved before the throw, so the next run starts from 0.
                        filial.NfeUltimoNsu = 0;
                        FilialBLL.upLastNsu(filial);
                    }

                    // Every status other than 138 ends in this exception, carrying the text of
                    // xMotivo.
                    throw new ExceptionFP(fResult_XML.GetElementsByTagName("xMotivo").toString());
                }
                // ultNSU and maxNSU are read only on success. A caller can compare them to decide
                // whether to request the next page.
                ultNSU = fResult_XML.GetElementsByTagName("ultNSU").toInt();
                // ultNSU and maxNSU are set only after a 138 reply; on the exception path the out
                // parameters reach no caller.
                maxNSU = fResult_XML.GetElementsByTagName("maxNSU").toInt();

                if (fResult_XML.GetElementsByTagName("docZip").Count.isGreaterThanZero())
                {
                    // One entry per docZip, in reply order.
                    var retorno = new List<ManifestoDocumentoNsu>();
                    for (int ii = 0; ii < fResult_XML.GetElementsByTagName("docZip").Count; ii++)
                    {
                        string GzipString = fResult_XML.GetElementsByTagName("docZip")[ii].InnerText;

                        byte[] bytes = Convert.FromBase64String(GzipString);

                        var item = new ManifestoDocumentoNsu();
                        // Each docZip carries its NSU attribute. The caller receives it together
                        // with the decoded document, so it can track progress per document.
                        item.Nsu = fResult_XML.GetElementsByTagName("docZip")[ii].Attributes["NSU"].Value;
                        // The document text decoded from the entry's bytes.
                        item.Documento = bytes.toString();

                        retorno.Add(item);
                    }

                    return retorno;
                }

                // An empty list when the reply holds no docZip.
                return new List<ManifestoDocumentoNsu>();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private static XmlDocument downloadXML(Filial filial, string xml)
        {
            try
            {
                // Up to three attempts, 10 s apart. 137, 138 and 589 are accepted as final answers
                // and returned to the caller to interpret; anything else is retried, and the third
                // failure throws.
                for (int ii = 1; ii <= 3; ii++)
                {
                    // Obtem o certificado digital
                    X509Certificate2 cert = filial.getCertificado();

                    //  SOAP Request
                    NFe_WebService.Servico_ID tipoServico = NFe_WebService.Servico_ID.NFeDownloadNFe;

                    //  Url do Web Service para Status da NF
                    var webService = NFe_WebServicesBLL.get(filial.UF, filial.NFe_Ambiente, tipoServico);
                    // The endpoint uses filial.NFe_Ambiente.
                    string fURL = webService.URL;

                    //  Monta o corpo da mensagem
                    string fResponse = String.Empty;

                    // A new document is created on each attempt.
                    XmlDocument fResult_XML = new XmlDocument
                    {
                        PreserveWhitespace = false
                    };

                    // The splash screen text is updated only while one is showing, so this call
                    // can run with no UI active.
                    if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                        DevExpress.Xpf.Core.DXSplashScreen.SetState($"Fazendo download do XML. Tentativa: {ii}/3");

                    // The branch is chosen on each attempt by NFeTSL12.
                    if (filial.NFeTSL12)
                    {
                        string fSoapRequest = soapXmlDownloadNFe(xml);

                        System.Net.ServicePointManager.Expect100Continue = true;
                        System.Net.ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                        // The typed distribution client.
                        NfeDistDFeInteresse nfewsNFeDownloadNFe = new NfeDistDFeInteresse(fURL, cert, filial.TimeoutEnvioNota);

                        XmlDocument Request = new XmlDocument();
                        Request.LoadXml(fSoapRequest);

                        XmlNode resultNFeDownloadXML = nfewsNFeDownloadNFe.Execute(Request);

                        if (resultNFeDownloadXML == null)
                            throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");
                        else
                            fResponse = resultNFeDownloadXML.OuterXml;
                    }
                    else
                    {
                        // The direct branch.
                        string fSoapRequest = soapXmlDownloadNFeWS(xml);
                        fResponse = NfBLL.RequestWebService(filial, fURL, fSoapRequest, cert);
                    }

                    // LoadXml throws on a reply that is not XML, which skips the remaining retries
                    // and goes straight to the catch.
                    fResult_XML.LoadXml(fResponse);

                    var listaVerificarRetorno = new List<int>() { 137, 138, 589 };
                    if (listaVerificarRetorno.Contains(fResult_XML.GetElementsByTagName("cStat").toInt()))
                        return fResult_XML;
                    else
                    {
                        // The third failure throws.
                        if (ii.Equals(3))
                            throw new ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");

                        // No sleep after the last attempt, because that attempt throws instead.
                        if (ii < 3) Thread.Sleep(10000);
                    }
                }

                return new XmlDocument
                {
                    PreserveWhitespace = false
                };
            }
            catch (Exception e)
            {
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                else
                    throw;
            }
        }
        #endregion

        #region Auxiliares
        //  Auxiliar para criação do XML gerado pela SEFAZ para cancelamento de nota fiscal
        public static string createXML_Ret_Cancelamento(string xml_conteudo)
        {
            // Wraps the inner XML of a retEvento reply in a new retEvento element with the default
            // namespace and version 1.00, writing the inner text verbatim with WriteRaw.
            // NFeCancelamentoNFe stores the result as XML_Retorno_Canc.
            string retorno = String.Empty;

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartElement("retEvento");                                                                                           //  TAG:        retEvento
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "1.00");
                    // WriteRaw copies the content unescaped.
                    xmlTW.WriteRaw(xml_conteudo);
                    xmlTW.WriteEndElement();
                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// Wraps the inner XML of a protNFe reply in a new protNFe with versao 4.00 and no xmlns.
        /// The status routines store the result as XML_Autorizacao.
        /// </summary>
        public static string getXMLAutorizacaoFormat(string xml)
        {
            string retorno = String.Empty;

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartElement("protNFe");                                                                                             //  TAG:        protNFe
                    xmlTW.WriteAttributeString("versao", "4.00");
                    // WriteRaw copies the content unescaped.
                    xmlTW.WriteRaw(xml);
                    xmlTW.WriteEndElement();
                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }
        #endregion

        #region Assinar XML
        //  Rotina para assinar uma string em XML para ser gerada a assinatura
        public static string AssinarXMLParaEventos(string pArquivoXML, string pUri, Filial selObj)
        {
            // Signs the element named pUri in pArquivoXML with the certificate from the
            // CurrentUser store whose subject matches the filial's certificate, and returns the
            // document with the Signature appended to the root.
            string _arquivoXml = pArquivoXML;
            var filial = selObj;
            // The filial's certificate is used only for its Subject.
            X509Certificate2 _x509 = filial.getCertificado();

            string _resultado = string.Empty;

            try
            {
                // Get certificate
                string sn = string.Empty;
                // A null certificate leaves sn empty.
                if (_x509 != null)
                    sn = _x509.Subject.ToString();

                // The certificate is looked up again in the CurrentUser "MY" store by the subject
                // of the filial's certificate. The first match is used for signing, and no match
                // throws.
                X509Certificate2 x509 = new X509Certificate2();
                X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
                // OpenExistingOnly means the store is not created when it is missing.
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection col = store.Certificates;
                // validOnly is false, so matches include certificates that fail validation.
                X509Certificate2Collection fcollection = col.Find(X509FindType.FindBySubjectDistinguishedName, sn, false);

                if (fcollection.Count == 0)
                    throw new Exception("Certificado inexistente.");

                // Create a new XML document.
                XmlDocument doc = new XmlDocument { PreserveWhitespace = false };

                // Load the passed XML file using it's name.
                doc.LoadXml(_arquivoXml);

                #region Possiveis ERRO

                // Verifica se a tag pUri existe e se é unica
                int qtAssinderURi = doc.GetElementsByTagName(pUri).Count;

                // The element named by pUri must occur exactly once, otherwise the reference would
                // be ambiguous.
                if (qtAssinderURi == 0)
                    throw new Exception("A tag de assinatura " + pUri.Trim() + " não existe.");

                if (qtAssinderURi > 1)
                    throw new Exception("A tag de assinatura " + pUri.Trim() + " não é unica.");

                #endregion Possiveis ERRO

                // The first match is used.
                x509 = fcollection[0];

                // Create a SignedXml object.
                SignedXml signedXml = new SignedXml(doc);

                // Add the key to the SignedXml document
                signedXml.SigningKey = x509.PrivateKey;

                // Create a reference to be signed
                Reference reference = new Reference();
                // The attributes of the first element named pUri.
                XmlAttributeCollection _Uri = doc.GetElementsByTagName(pUri).Item(0).Attributes;
                foreach (XmlAttribute _atributo in _Uri)
                {
                    // The reference URI is "#" plus the element's Id attribute. If there is no Id,
                    // the URI stays unset, which makes the whole document the reference.
                    if (_atributo.Name == "Id")
                        reference.Uri = "#" + _atributo.InnerText;
                }

                // Add an enveloped transformation to the reference.
                XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                // Enveloped-signature transform first, then C14N. Changing this order or the
                // transforms would change the digest the authority recomputes.
                reference.AddTransform(env);

                //Canonicalização
                XmlDsigC14NTransform c14 = new XmlDsigC14NTransform();
                // The C14N transform is added after the enveloped-signature transform.
                reference.AddTransform(c14);

                // Add the reference to the SignedXml object.
                signedXml.AddReference(reference);

                // Include certificate info
                KeyInfo keyInfo = new KeyInfo();
                // KeyInfo carries the certificate.
                keyInfo.AddClause(new KeyInfoX509Data(x509));
                signedXml.KeyInfo = keyInfo;

                // Compute the signature.
                signedXml.ComputeSignature();

                // Get the XML representation of the signature and save
                // it to an XmlElement object.
                XmlElement xmlDigitalSignature = signedXml.GetXml();

                // Append the element to the XML document.
                doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
                // Removes an empty xmlns that import can leave on infNFeSupl.
                _resultado = doc.OuterXml.Replace("infNFeSupl xmlns=\"\"", "infNFeSupl");
            }
            catch (Exception e)
            {
                // Every failure, including XML and tag errors, is rethrown as a certificate-access
                // error, with the original text appended.
                throw new Exception("Problema ao acessar o certificado digital - " + e.Message);
            }

            return _resultado;
        }

        /// <summary>
        /// Builds the full SOAP 1.2 envelope for the status request, writing into a MemoryStream
        /// with UTF-8 instead of a TextWriter.
        /// </summary>
        private static string soapXmlStatusServico(string cUF, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            // Encoding.UTF8 writes a byte-order mark first; the StreamReader below detects and
            // skips it, so the string starts with the XML declaration.
            using (XmlTextWriter xmlTW = new XmlTextWriter(stream, Encoding.UTF8))
            {
                // The declaration names the encoding the writer was given, here UTF-8.
                xmlTW.WriteStartDocument();
                xmlTW.WriteStartElement("soap12:Envelope");
                xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                xmlTW.WriteStartElement("soap12:Body");
                xmlTW.WriteStartElement("nfeDadosMsg");
                // nfeDadosMsg declares the status service's namespace.
                xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeStatusServico4");

                xmlTW.WriteStartElement("consStatServ");                                                                                            //  TAG:        consStatServ
                xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                xmlTW.WriteAttributeString("versao", "4.00");
                // tpAmb, cUF and xServ are written in that order.
                xmlTW.WriteElementString("tpAmb", ambiente.ToString());
                xmlTW.WriteElementString("cUF", cUF);
                xmlTW.WriteElementString("xServ", "STATUS");

                xmlTW.WriteEndElement();

                xmlTW.WriteEndElement();

                xmlTW.WriteEndElement();


                // WriteEndDocument closes every element still open, here soap12:Envelope.
                xmlTW.WriteEndDocument();

                xmlTW.Flush();
                xmlTW.Flush();

                // The stream is rewound before reading; without Seek the reader would start at the
                // end and return nothing.
                StreamReader sr = new StreamReader(stream, Encoding.UTF8, true);
                stream.Seek(0, SeekOrigin.Begin);
                retorno += sr.ReadToEnd();
            }

            return retorno;
        }


        /// <summary>
        /// Wraps the signed voiding XML in the full SOAP 1.2 envelope for the direct post.
        /// </summary>
        private static string soapXmlInutilizacaoNFeWS(int uf, string xml, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    // The declaration takes its encoding from txt.Encoding.
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteStartElement("soap12:Envelope");
                    xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                    xmlTW.WriteStartElement("soap12:Body");
                    xmlTW.WriteStartElement("nfeDadosMsg");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeInutilizacao4");

                    // WriteRaw inserts the signed XML verbatim, so it is not re-escaped. Any
                    // re-serialization here would break the signature.
                    xmlTW.WriteRaw(xml);

                    // Three closes: nfeDadosMsg, Body and Envelope.
                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndDocument();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }


        private static string soapXmlInutilizacaoNFe(int uf, string xml, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();
                    // This TLS 1.2 variant writes only an XML declaration plus the raw payload;
                    // the typed client supplies the SOAP envelope.
                    xmlTW.WriteRaw(xml);
                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// Wraps envEvento with idLote and the signed event in the full SOAP 1.2 envelope.
        /// </summary>
        private static string soapXmlCancelamentoNFeWS(int uf, string xml, string lote, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteStartElement("soap12:Envelope");
                    xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                    xmlTW.WriteStartElement("soap12:Body");
                    xmlTW.WriteStartElement("nfeDadosMsg");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4");

                    xmlTW.WriteStartElement("envEvento");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "1.00");
                    // idLote must come before the raw event XML to follow the order of the
                    // envEvento elements.
                    xmlTW.WriteElementString("idLote", lote);

                    // The raw signed event.
                    xmlTW.WriteRaw(xml);

                    xmlTW.WriteEndElement();        //      FECHA TAG: envEvento

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndDocument();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// The typed-client form of the cancellation body: envEvento only, with no declaration.
        /// </summary>
        private static string soapXmlCancelamentoNFe(int uf, string xml, string lote, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartElement("envEvento");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "1.00");
                    xmlTW.WriteElementString("idLote", lote);

                    xmlTW.WriteRaw(xml);

                    xmlTW.WriteEndElement();        //      FECHA TAG: envEvento

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// Wraps enviNFe with idLote, indSinc and the signed invoice in the full SOAP 1.2 envelope.
        /// </summary>
        public static string soapXmlAutorizacaoNFeWS(int uf, string xml, string lote, int ambiente, string indSinc = "1")
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteStartElement("soap12:Envelope");
                    xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                    xmlTW.WriteStartElement("soap12:Body");
                    xmlTW.WriteStartElement("nfeDadosMsg");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4");

                    xmlTW.WriteStartElement("enviNFe");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "4.00");
                    xmlTW.WriteElementString("idLote", lote);
                    // indSinc "1" requests synchronous processing and "0" asynchronous; both
                    // authorization routines depend on this value.
                    xmlTW.WriteElementString("indSinc", indSinc);

                    // The signed invoice follows indSinc.
                    xmlTW.WriteRaw(xml);

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndDocument();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// The typed-client form of the authorization body: enviNFe only, with no declaration.
        /// </summary>
        public static string soapXmlAutorizacaoNFe(int uf, string xml, string lote, int ambiente, string indSinc = "1")
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartElement("enviNFe");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "4.00");
                    xmlTW.WriteElementString("idLote", lote);
                    xmlTW.WriteElementString("indSinc", indSinc);

                    xmlTW.WriteRaw(xml);

                    xmlTW.WriteEndElement();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// Wraps consReciNFe in the full SOAP 1.2 envelope.
        /// </summary>
        private static string soapXmlRetNFeWS(int uf, string nRec, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteStartElement("soap12:Envelope");
                    xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                    xmlTW.WriteStartElement("soap12:Body");
                    xmlTW.WriteStartElement("nfeDadosMsg");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRetAutorizacao4");

                    xmlTW.WriteStartElement("consReciNFe");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "4.00");
                    xmlTW.WriteElementString("tpAmb", ambiente.ToString());
                    xmlTW.WriteElementString("nRec", nRec);

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndDocument();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// The typed-client form of consReciNFe, with no declaration.
        /// </summary>
        private static string soapXmlRetNFe(int uf, string nRec, int ambiente)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartElement("consReciNFe");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe");
                    xmlTW.WriteAttributeString("versao", "4.00");
                    xmlTW.WriteElementString("tpAmb", ambiente.ToString());
                    xmlTW.WriteElementString("nRec", nRec);

                    xmlTW.WriteEndElement();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// Wraps the consSitNFe payload in the full SOAP 1.2 envelope.
        /// </summary>
        private static string soapXmlConsultaProtocoloNFeWS(Movimento obj, string xml)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteStartElement("soap12:Envelope");
                    xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                    xmlTW.WriteStartElement("soap12:Body");
                    xmlTW.WriteStartElement("nfeDadosMsg");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeConsultaProtocolo4");

                    xmlTW.WriteRaw(xml);

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndDocument();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }
        /// <summary>
        /// The typed-client form of the protocol query: a declaration plus the raw payload.
        /// </summary>
        private static string soapXmlConsultaProtocoloNFe(Movimento obj, string xml)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();
                    xmlTW.WriteRaw(xml);
                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        #region Download de NF-e
        /// <summary>
        /// Wraps distDFeInt in the full SOAP 1.2 envelope for the direct post.
        /// </summary>
        private static string soapXmlDownloadNFeWS(string xml)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteStartElement("soap12:Envelope");
                    xmlTW.WriteAttributeString("xmlns:soap12", "http://www.w3.org/2003/05/soap-envelope");
                    xmlTW.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    xmlTW.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                    xmlTW.WriteStartElement("soap12:Body");
                    xmlTW.WriteStartElement("nfeDistDFeInteresse");
                    xmlTW.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe");

                    // In the distribution envelope, nfeDadosMsg is nested inside
                    // nfeDistDFeInteresse, unlike the other services, where it sits directly under
                    // Body.
                    xmlTW.WriteStartElement("nfeDadosMsg");

                    xmlTW.WriteRaw(xml);

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndElement();

                    xmlTW.WriteEndDocument();

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }

        /// <summary>
        /// The typed-client form of the distribution body: a declaration plus the raw payload.
        /// </summary>
        private static string soapXmlDownloadNFe(string xml)
        {
            string retorno = String.Empty;
            MemoryStream stream = new MemoryStream();

            using (TextWriter txt = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlTW = new XmlTextWriter(txt))
                {
                    xmlTW.WriteStartDocument();

                    xmlTW.WriteRaw(xml);

                    xmlTW.Close();
                }

                return retorno = txt.ToString();
            }
        }
        #endregion

        #endregion

        #region Codigo da NF (Emissão)
        /// <summary>
        /// Runs a full emission for a movement. It validates the movement unless
        /// Login.get.IsSyncBridge is set, makes sure a Dados_NFe record and access key exist, and
        /// builds the XML with NfAutorizacaoBLL.getXML. It then either emits through SAT (model
        /// CFe) or signs on infNFe and sends to the authority, and it saves the transaction only on
        /// a success status.
        /// </summary>
        public static void sendAutorizacaoNF(Movimento obj)
        {
            string fResult = String.Empty;

            //  Faz a validação
            if (!Login.get.IsSyncBridge)
                obj.isValid_NFe();

            #region Gerar chave primyaria dados_nfe
            //  00 | REQUISITOS - Começa gerando a chave do Nfe, ou caso seja manual / importação atualizar o registro
            if (obj.Dados_NFe.Ide.isEmpty())
            {
                try
                {
                    // The key and record are created first, so that the XML below has an access
                    // key. If saving fails, revertDadosDfe undoes what was filled in before the
                    // exception is rethrown.
                    MovimentoBLL.saveNfeTransaction(obj, false);
                }
                catch
                {
                    // revertDadosDfe undoes the fields filled in before the failed save.
                    MovimentoBLL.revertDadosDfe(obj);
                    // The original exception is rethrown.
                    throw;
                }
            }
            else
            {
                // When a record already exists and the situation is not "T" and the model is not
                // SAT, the emission date, exit date and access key are refreshed before the XML is
                // built. Their order matters: the exit date is derived from the new emission date,
                // and the key from both.
                if (!obj.Dados_NFe.NFe_Situacao.Equals("T") && !obj.setTipo_NFe_Emissao.Equals(MODELO.CFe))
                {
                    obj.Dados_NFe.Data_Emissao = DateTime.Now;
                    obj.Dados_NFe.Data_Saida = obj.getData_SaidaForNFe(obj.Dados_NFe.Data_Emissao);
                    obj.Dados_NFe.Chave_Acesso = obj.genChave_AcessoNF();
                }
            }
            #endregion
            //  01 | REQUISITOS - Gera o XML da nota fiscal em questão
            string xml = NfAutorizacaoBLL.getXML(obj);

            // CFe goes to SAT instead of the web services.
            if (obj.setTipo_NFe_Emissao.Equals(MODELO.CFe))
            {
                // XML_Documento is set before the SAT call, so the unsigned XML stays on the
                // object even if SAT fails.
                obj.Dados_NFe.XML_Documento = xml;
                // SAT returns a code, a message and the movement data it produced.
                var respostaSat = CFeBLL.EmissaoCFe(xml);

                // 6000 is the only SAT code treated as success. Only then are the SAT results
                // copied onto Dados_NFe and saved; any other code returns without saving.
                if (respostaSat.Codigo.Equals(6000))
                {
                    // Retorna o Codigo de Status da NF
                    obj.Dados_NFe.Codigo_Status = respostaSat.Codigo;
                    //  Retorna descricao do retorno
                    obj.Dados_NFe.Descricao_Status = respostaSat.Mensagem;
                    // SAT's environment, series, number, lot, key, model, serial number, digest
                    // and QR-code signature replace the local values.
                    obj.Dados_NFe.Tipo_Ambiente = respostaSat.MovimentoNFe.Tipo_Ambiente;
                    obj.Dados_NFe.Serie = respostaSat.MovimentoNFe.Serie;
                    obj.Dados_NFe.Numero_Nota = respostaSat.MovimentoNFe.Numero_Nota;
                    // For SAT, the emission time returned by the device is also used as the
                    // authorization time.
                    obj.Dados_NFe.Data_Emissao = obj.Dados_NFe.Data_Autorizacao = respostaSat.MovimentoNFe.Data_Emissao;
                    obj.Dados_NFe.Lote = respostaSat.MovimentoNFe.Lote;
                    obj.Dados_NFe.Chave_Acesso = respostaSat.MovimentoNFe.Chave_Acesso;
                    obj.Dados_NFe.Modelo = respostaSat.MovimentoNFe.Modelo;
                    obj.Dados_NFe.NumeroSerieSatEmissao = respostaSat.MovimentoNFe.NumeroSerieSatEmissao;
                    obj.Dados_NFe.Digest_Value = respostaSat.MovimentoNFe.Digest_Value;
                    obj.Dados_NFe.AssinaturaQRCodeCupom = respostaSat.MovimentoNFe.AssinaturaQRCodeCupom;
                    obj.Dados_NFe.XML_Documento = xml;
                    // XML_Autorizacao holds SAT's returned XML.
                    obj.Dados_NFe.XML_Autorizacao = respostaSat.Xml;
                    //  Grava registro
                    MovimentoBLL.saveNfeTransaction(obj, false);

                }
            }
            else
            {
                #region Tags de Assinatura do XML
                // parametro 3 - TAG do XML que deve ser assinada
                string xmlAssinado = NfBLL.AssinarXML(Login.get.Filial, xml, "infNFe", obj, true);

                #endregion

                // XML_Autorizacao and XML_Documento both hold the signed XML. The senders read
                // XML_Documento, and on 100 or 150 XML_Autorizacao is replaced by the protocol.
                obj.Dados_NFe.XML_Autorizacao = xmlAssinado;
                obj.Dados_NFe.XML_Documento = xmlAssinado;

                //  --05            Aguarda processamento da SEFAZ, para identificar se a nota foi ou não validada, caso seja validada ela terá um status de assinada
                if (obj.Dados_NFe.isAssincrona)
                    NFeBLL.NFeEnviarAutorizacaoAssincrona(obj);
                else
                    NFeBLL.NFeEnviarAutorizacao(obj);

                // The transaction is saved only on 100 or 150. Rejections leave the database as it
                // was, while the in-memory object keeps the returned status.
                if (new int[] { 100, 150 }.Contains(obj.Dados_NFe.Codigo_Status))
                    MovimentoBLL.saveNfeTransaction(obj, false);

                //  --06        Caso a SEFAZ retorne suspensão do serviço, muda o tipo de emissão e consulta a situação da nota
                else if (new int[] { 204, 539 }.Contains(obj.Dados_NFe.Codigo_Status))
                {
                    // Tipo_Emissao is switched to SCAN.
                    obj.Dados_NFe.Tipo_Emissao = Convert.ToInt32(Movimento_NFe.TIPO_EMISSAO.SCAN);
                    //  Re-gera chave de acesso
                    obj.Dados_NFe.Chave_Acesso = obj.genChave_AcessoNF();

                    //  Tenta certificar se foi processado, solicitando situação da nota.
                    var xmlCertificaProcess = NFeBLL.getXML_ConsultaProtocolo(obj);
                    // The protocol query updates Codigo_Status.
                    NFeBLL.nfeConsultaProtocolo(obj, xmlCertificaProcess);

                    // The save happens only if the query returned 100 or 150.
                    if (new int[] { 100, 150 }.Contains(obj.Dados_NFe.Codigo_Status))
                        MovimentoBLL.saveNfeTransaction(obj, false);
                }
            }
        }
        /// <summary>
        /// Voids the single number of obj's invoice: it builds inutNFe with start and end both set
        /// to Numero_Nota, signs infInut, sends it, and on 102 records the result on Dados_NFe.
        /// </summary>
        public static void sendInutilizarNF(Movimento obj)
        {
            // A fixed justification is sent for every voiding started from here.
            var justificartiva = "Inutilizar via bot";
            //  --01 Gera o XML da nota fiscal em questão
            string xml = getXML_Inutilizacao(justificartiva, obj,obj.Dados_NFe.Numero_Nota,obj.Dados_NFe.Numero_Nota);

            // The signature covers infInut.
            string xmlAssinado = NfBLL.AssinarXML(Login.get.Filial, xml, "infInut", obj, false);

            //  Envia xml para inutilizar a nota fiscal
            Movimento_NFe retorno = NFeBLL.NFeInutilizacaoNFe(obj.Dados_NFe.getModelo, xmlAssinado);

            // Dados_NFe is a reference type here, because its fields are assigned through the
            // property elsewhere in this class, so dados and obj.Dados_NFe are the same object.
            Movimento_NFe dados = obj.Dados_NFe;
            // Only 102 marks the number as voided. The date uses the same fixed-offset parse of
            // dhRecbto as authorization, so it assumes "yyyy-MM-ddTHH:mm:ss".
            if (retorno.Codigo_Status == 102)
            {
                // Marks the number as voided.
                dados.Inutilizada = true;
                // The protocol returned under Protocolo_Cancelamento.
                dados.Protocolo_Inutilizada = retorno.Protocolo_Cancelamento;
                dados.Data_Inutilizada = new DateTime(
                    Int32.Parse(retorno.Data_Hora_Recebimento.Substring(0, 4)),
                    Int32.Parse(retorno.Data_Hora_Recebimento.Substring(5, 2)),
                    Int32.Parse(retorno.Data_Hora_Recebimento.Substring(8, 2)),
                    Int32.Parse(retorno.Data_Hora_Recebimento.Substring(11, 2)),
                    Int32.Parse(retorno.Data_Hora_Recebimento.Substring(14, 2)),
                    Int32.Parse(retorno.Data_Hora_Recebimento.Substring(17, 2)));
                // The signed request is stored.
                dados.XML_Inutilizada = xmlAssinado;
                // The reply text is stored.
                dados.XML_Retorno_Inutilizada = retorno.XML_Retorno_Canc;
                // Reassigns the same reference.
                obj.Dados_NFe = dados;

                // An unsaved movement (empty Ide) keeps the voiding data in memory only.
                if (obj.Ide.isNotEmpty())
                    MovimentoBLL.saveNfeTransaction(obj, false);
            }
        }
        #endregion
    }
}
