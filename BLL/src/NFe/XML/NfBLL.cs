/*
 * Signs fiscal XML with the branch's certificate from the current user's store and builds the
 * NFC-e QR code block. It also posts SOAP requests and hashes the CSRT. AssinarXML signs the
 * single element named by pUri with an enveloped, canonicalized XML-DSig signature. For an NFC-e
 * being sent, it first calls adicionarTagQrCode, which stores the signature's DigestValue on the
 * movement. getURL_QRCode then reads that value back. All requests share one static cookie
 * container.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.IO;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Net.Security;
using Util;
using Util.Extensions;
using Entity;
using BLL;
using Util.Exceptions;



namespace BLL.NFe.XML {
    public class NfBLL {
        /// <summary>
        /// This is static, so cookies from any request are sent with every later request in the
        /// process.
        /// </summary>
        private static CookieContainer cookies = new CookieContainer();

        public static string AssinarXML(Entity.Filial filial, string pArquivoXML, string pUri, Entity.Movimento selObj, Boolean assinar_para_envio) {
            string arquivo_assinado = pArquivoXML;
            X509Certificate2 certificado = filial.getCertificado();
            string xmlAssinado = string.Empty;
            try {
                string _Subject = string.Empty;
                // A null certificate leaves the subject empty, and that empty string is what the
                // store search below uses.
                if (certificado != null) _Subject = certificado.Subject.ToString();
                X509Certificate2 X509_Certificate_2 = new X509Certificate2();
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection certColection = (X509Certificate2Collection)store.Certificates;
                // Passing validOnly as false means certificates that fail validation still match,
                // as long as the subject matches.
                X509Certificate2Collection certCollection = (X509Certificate2Collection)certColection.Find(X509FindType.FindBySubjectDistinguishedName, _Subject, false);
                if (certCollection.Count.isZero()) throw new ExceptionFP("Não foi encontrado um certificado válido!");
                XmlDocument doc = new XmlDocument() { PreserveWhitespace = false };
                doc.LoadXml(arquivo_assinado);
                // The signed element must be unique; the reference below points at its Id.
                int cont = doc.GetElementsByTagName(pUri).Count;
                if (cont.isZero()) throw new ExceptionFP("A tag de assinatura " + pUri.Trim() + " não existe.");
                if (cont > 1) throw new ExceptionFP("A tag de assinatura " + pUri.Trim() + " não é unica.");

                // When several certificates share the subject, the first one found is used.
                X509_Certificate_2 = certCollection[0];
                SignedXml signedXml = new SignedXml(doc);
                signedXml.SigningKey = X509_Certificate_2.PrivateKey;
                Reference reference = new Reference();

                XmlAttributeCollection _Uri_Atributos = doc.GetElementsByTagName(pUri).Item(0).Attributes;
                foreach (XmlAttribute atributo in _Uri_Atributos) {
                    // The reference URI becomes "#" plus the element's Id attribute, so the
                    // signature covers that element.
                    if (atributo.Name == "Id") reference.Uri = "#" + atributo.InnerText;
                }
                // The enveloped transform leaves the Signature element out of the digest, and C14N
                // canonicalizes the content before hashing.
                XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(env);
                XmlDsigC14NTransform c14 = new XmlDsigC14NTransform();
                reference.AddTransform(c14);
                signedXml.AddReference(reference);
                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(X509_Certificate_2));
                signedXml.KeyInfo = keyInfo;
                signedXml.ComputeSignature();
                XmlElement _XmlSign = signedXml.GetXml();

                ///CASO SEJA UMA NFCE E QUEIRA SER IMPRESSA O QR-CODE AUTOMATICO DESABILITAR (FALSE):
                if (selObj.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt())  & assinar_para_envio) { 
                    // The QR block needs the DigestValue, so it is built from the signature just
                    // computed.
                    XmlDocument Xsing = new XmlDocument();
                   // The call returns only the infNFeSupl element's XML, not a whole document.
                   string xml_com_QRCode =  adicionarTagQrCode(_XmlSign.OuterXml, "infNFe",   selObj);
                   Xsing.LoadXml(xml_com_QRCode);
                   XmlElement _XsingXmlElement = Xsing.DocumentElement;
                   // Appending this before the Signature element at the next step places
                   // infNFeSupl ahead of Signature in the root.
                   doc.DocumentElement.AppendChild(doc.ImportNode(_XsingXmlElement, true));
                }
                doc.DocumentElement.AppendChild(doc.ImportNode(_XmlSign, true));
               
                // infNFeSupl was built with no namespace, so serializing it under the root's
                // default namespace adds xmlns="". Removing that text lets it read as part of the
                // parent namespace.
                xmlAssinado = doc.OuterXml.Replace("infNFeSupl xmlns=\"\"", "infNFeSupl");
            }
            catch (Exception ex) {
                // Every failure, including the ExceptionFP checks above, is rewrapped with a
                // certificate-access prefix.
                throw new ExceptionFP("Problema ao acessar o certificado digital - " + ex.Message);
            }
            return xmlAssinado;
        }

        /// <summary>
        /// Any model other than NFC-e returns the input unchanged. For NFC-e, the result is the
        /// infNFeSupl element XML.
        /// </summary>
        public static string adicionarTagQrCode(string pArquivoXML, string pUri,  Entity.Movimento selObj)
        {
            var entityNotaFiscal = selObj;
            string arquivo_assinado = pArquivoXML;
            string xmlAssinado = arquivo_assinado;

            if (selObj.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt())) {
                try {
                   
                    XmlDocument doc = new XmlDocument() { PreserveWhitespace = false };
                    doc.LoadXml(arquivo_assinado);
                    // Without a DigestValue the signature is missing, and no QR hash can be built.
                    int cont = doc.GetElementsByTagName("DigestValue").Count;
                    if (cont.isZero()) throw new ExceptionFP("A nota não foi assinada. A tag de assinatura " + pUri.Trim() + " não existe.");
                    string digestValue = doc.GetElementsByTagName("DigestValue").Item(0).InnerText;
                    // The digest must be stored before getURL_QRCode_para_o_XML runs, because that
                    // code reads Digest_Value from the movement.
                    selObj.Dados_NFe.Digest_Value = digestValue ;
                    string QrCode = string.Empty;
                    using (TextWriter txtWriter = new Util.CustomClasses.Utf8StringWriter())
                    {
                        using (XmlTextWriter xmldoc = new XmlTextWriter(txtWriter))
                        {
                            xmldoc.WriteStartElement("infNFeSupl");
                            xmldoc.WriteStartElement("qrCode");
                            // WriteRaw inserts the CDATA-wrapped URL as is, so characters like '|'
                            // and '&' are not escaped.
                            xmldoc.WriteRaw(getURL_QRCode_para_o_XML(entityNotaFiscal));
                            xmldoc.WriteEndElement();
                            xmldoc.WriteStartElement("urlChave");
                            // The consultation URL depends on the branch UF and on its environment
                            // for the NFC-e model.
                            xmldoc.WriteRaw(NFe_WebServicesBLL.get(selObj.Filial.UF, selObj.Filial.getNFe_Ambiente(Entity.Movimento_NFe.MODELO.NFCe), NFe_WebService.Servico_ID._CONSULTAR_CHAVE_NFCE).URL);
                            xmldoc.WriteEndElement();
                            xmldoc.WriteEndElement();
                            xmldoc.Close();
                        }
                        QrCode = txtWriter.ToString();
                    }
                    XmlDocument _XmlQrCode = new XmlDocument();
                    _XmlQrCode.LoadXml(QrCode);
                    XmlElement _XmlElement = _XmlQrCode.DocumentElement;
                    doc.DocumentElement.AppendChild(doc.ImportNode(_XmlElement, true));

                    // Only the new element is returned; the caller imports it into its own
                    // document.
                    xmlAssinado = _XmlElement.OuterXml;
                }
                catch (Exception ex) {
                    throw new ExceptionFP("Problema ao adicionar tag QRCode: " + ex.Message);
                }
            }
            return xmlAssinado;
        }
        public static string getURL_QRCode_para_o_XML(Entity.Movimento selObj)
        {
            string eletronica = "<![CDATA[" + getURL_QRCode(selObj) + "]]>";
            return eletronica;
        }
        /// <summary>
        /// Builds the QR URL from the base URL, the p parameter, '|' and the SHA-1 hex of p plus
        /// the CSC. The CSC feeds the hash but never appears in the URL itself.
        /// </summary>
        public static string getURL_QRCode(Entity.Movimento selObj)
        {
            string dhEmi = selObj.Dados_NFe.Data_Emissao.toNFeDateTime(Entity.Login.get.Filial.Fuso_Horario);
            string dhEmi_Hex = Util.Tool.convertHex(dhEmi);
            string digestValue_Hex = Util.Tool.convertHex(selObj.Dados_NFe.Digest_Value);
            string _CSC = selObj.Filial.NFCe_Token;
            string URL = getUrlQrCode2ComParametro(selObj);
            string res = string.Empty;
            string p = string.Empty;

            // Normal emission gives key|2|environment|code. For example, key K, environment 2 and
            // code 1 give "K|2|2|1".
            if (selObj.Dados_NFe.Tipo_Emissao.Equals(Movimento_NFe.TIPO_EMISSAO.Normal.toInt())) p = string.Format("{0}|2|{1}|{2}", selObj.Dados_NFe.Chave_Acesso, selObj.Dados_NFe.Tipo_Ambiente, selObj.Filial.NFCe_Cod_Seq);
            else {
                // The day is always two digits; the 5th becomes "05".
                string dia = selObj.Dados_NFe.Data_Emissao.Day.ToString("D2");
                string vNFe = selObj.Total_Final.toNFeDecimal();
                string digVal = Util.Tool.convertHex(selObj.Dados_NFe.Digest_Value);
                // For other emission types, the day, total and hex digest are inserted between the
                // environment and the code.
                p = string.Format("{0}|2|{1}|{2}|{3}|{4}|{5}", selObj.Dados_NFe.Chave_Acesso, selObj.Dados_NFe.Tipo_Ambiente, dia, vNFe, digVal, selObj.Filial.NFCe_Cod_Seq);
            }
            string phashQRCode = p + _CSC;
            string sHashQRCode = Util.Tool.convertHexSHA1(phashQRCode);
            res = URL + p + "|" + sHashQRCode;
            return res;
        }
        /// <summary>
        /// Makes the base URL end in "?p=", so the parameter can be appended directly. For example,
        /// ".../qrcode" becomes ".../qrcode?" and then ".../qrcode?p=".
        /// </summary>
        public static string getUrlQrCode2ComParametro(Entity.Movimento selObj)
        {
            string URL = NFe_WebServicesBLL.get(selObj.Filial.UF, selObj.Filial.getNFe_Ambiente(Entity.Movimento_NFe.MODELO.NFCe), NFe_WebService.Servico_ID._CONSULTA_QR_CODE).URL;
            if (!URL.EndsWith("?")) URL += "?";
            if (!URL.EndsWith("p=")) URL += "p=";
            return URL;
        }
        /// <summary>
        /// Posts param as a SOAP 1.2 body to wsURL, presenting the given client certificate, and
        /// returns the response body as text.
        /// </summary>
        public static string RequestWebService(Entity.Filial filial, string wsURL, string param, X509Certificate2 certificado)
        {
            Uri _webURI = new Uri(wsURL);
            // These ServicePointManager settings are process-wide, so they affect every later
            // connection, not just this request.
            if (!filial.NFe_SSL) {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.DefaultConnectionLimit = filial.TimeoutEnvioNota;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            var request = (HttpWebRequest)WebRequest.Create(_webURI);
            string xmlLote = param;
            // The body is encoded as UTF-8, matching the charset the header declares.
            byte[] consultaBytes = System.Text.Encoding.UTF8.GetBytes(xmlLote);
            request.CookieContainer = cookies;
            // The timeout is 300000 ms, which is five minutes.
            request.Timeout = 300000;
            request.ContentType = "application/soap+xml; charset=utf-8";
            request.Method = "POST";
            request.ClientCertificates.Add(certificado);
            // ContentLength is the UTF-8 byte count, which can be larger than the string length
            // when accented characters are present.
            request.ContentLength = consultaBytes.Length;
            var envStream = request.GetRequestStream();
            envStream.Write(consultaBytes, 0, consultaBytes.Length);
            envStream.Close();
            var webResponse = (HttpWebResponse)request.GetResponse();
            var receiveStream = webResponse.GetResponseStream();
            // The response is decoded as ASCII.
            var readStream = new StreamReader(receiveStream, Encoding.ASCII);
            return readStream.ReadToEnd();
        }
        /// <summary>
        /// The CSRT hash is SHA-1 of the token followed by the access key, encoded as Base64. The
        /// NF-e and MDF-e writers pass the access key first.
        /// </summary>
        public static string createHashCsrt(string chave, string csrt)
        {
            // The parameters come in as (chave, csrt) but are joined token first. For example,
            // chave "123" with csrt "ABC" hashes "ABC123".
            string prehash = csrt + chave;
            string _hashBase64 = Util.Tool.convertSHA1toBase64(prehash);
            return _hashBase64;
        }

    
    }
}
