using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Security.Cryptography.Xml;
using Entity;
using Util.Exceptions;
using Util.Extensions;


namespace BLL.NFe.XML.NFSe
{
    /// <summary>
    /// Signs NFSe XML with the branch certificate found in the current user's personal store.
    /// </summary>
    public class NfseBLL
    {
        /// <summary>
        /// Assinatura digital do XML para envio a SEFAZ
        /// </summary>
        /// <param name="filial">Filial cujo certificado digital será utilizado</param>
        /// <param name="pArquivoXML">string com o conteúdo XML a ser assinado</param>
        /// <param name="pUri">Tag do XML onde a assinatura será adicionada</param>
        public static string signXML(Filial filial, string pArquivoXML, string pUri)
        {
            string arquivoXML = pArquivoXML;
            X509Certificate2 ObjCert = filial.getCertificado();

            // With PreserveWhitespace false, whitespace-only text between elements is dropped on
            // load, so indented input is signed and returned compacted.
            var doc = new XmlDocument {PreserveWhitespace = false};

            // Verifica se o usuário foi passado o certificado para assinar a NFe
            try
            {
                string nome = string.Empty;
                // The branch certificate is used only for its subject name. The signing key comes
                // from the matching store entry.
                if (ObjCert != null)
                    nome = ObjCert.Subject.ToString();
                X509Certificate2 certificado = new X509Certificate2();
                X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection storecollection = store.Certificates;
                // Exact distinguished-name match. validOnly false means expired or untrusted
                // certificates still match, and the first match is used.
                X509Certificate2Collection foundcollection = storecollection.Find(X509FindType.FindBySubjectDistinguishedName, nome, false);

                if (foundcollection.Count.isZero())
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");

                doc.LoadXml(arquivoXML);

                // Existe apenas uma assinatura
                if (doc.GetElementsByTagName(pUri).Count.isZero())
                    throw new ExceptionFP("A tag de assinatura " + pUri.Trim() + " não existe.");
                if (doc.GetElementsByTagName(pUri).Count > 1)
                    throw new ExceptionFP("A tag de assinatura " + pUri.Trim() + " não é unica.");
                // Recupera o certificado do repositório
                certificado = foundcollection[0];
                // The store certificate must expose an accessible private key.
                var key = new SignedXml(doc) {SigningKey = certificado.PrivateKey};
                // Recupera a chave privada do certificado
                // Canonicalização
                key.SignedInfo.CanonicalizationMethod = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
                // URI vazia, assinatura de todo o conteúdo
                var reference = new Reference {Uri = string.Empty};
                // Excludes the Signature element itself from the digest, so appending it
                // afterwards does not invalidate the signature.
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                key.AddReference(reference);
                // Adiciona o X509Data
                var keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));
                key.KeyInfo = keyInfo;
                key.ComputeSignature();
                // Constroi a tag de assinatura
                XmlElement sig = key.GetXml();
                // Adiciona a assinatura ao XMLDocument
                XmlNode xNode = doc.GetElementsByTagName(pUri)[0];
                // The signature becomes the last child of the single pUri element.
                xNode.AppendChild(doc.ImportNode(sig, true));
            }
            catch (Exception ex)
            {
                // Every failure above, including the ExceptionFP ones, is rethrown with this
                // prefix plus the original message text.
                throw new ExceptionFP("Problema ao acessar o certificado digital - " + ex.Message);
            }

            return doc.OuterXml;
        }
    }
}
