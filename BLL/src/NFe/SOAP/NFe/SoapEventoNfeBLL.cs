/*
 * Wraps an already-built event fragment in an envEvento request, version 1.00 in the NFe
 * namespace, either bare or inside a SOAP 1.2 envelope whose nfeDadosMsg element uses the
 * NFeRecepcaoEvento4 namespace. Both methods write through an XmlTextWriter onto a
 * Utf8StringWriter and return its text once the writer is closed. Each call stamps its own idLote
 * from the current clock.
 */
using System;
using System.IO;
using System.Xml;
using Util.CustomClasses;

namespace BLL.NFe.SOAP.NFe
{
    public class SoapEventoNfeBLL
    {
        public static string soapXmlEnvioEventoNfe(string xml)
        {
            string soapAssinado = string.Empty;

            using (TextWriter tw = new Utf8StringWriter())
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    // Unlike the MDFe wrapper, this emits an XML declaration, whose encoding comes
                    // from the underlying TextWriter.
                    write.WriteStartDocument();
                    write.WriteStartElement("envEvento");
                    write.WriteAttributeString("xmlns", @"http://www.portalfiscal.inf.br/nfe");
                    write.WriteAttributeString("versao", "1.00");
                    // The lote number comes from DateTime.Now, so calls within the same second get
                    // the same idLote.
                    write.WriteElementString("idLote", DateTime.Now.ToString("yyyymmddhhmmss"));
                    // The fragment is copied verbatim between idLote and the closing tag; no
                    // escaping or validation happens here.
                    write.WriteRaw(xml);
                    write.WriteEndElement();
                    write.Close();
                }
                soapAssinado = tw.ToString();
            }
            return soapAssinado;
        }

        public static string soapXmlEnvioEventoNfeWS(string xml)
        {
            string soapAssinado = string.Empty;

            using (TextWriter tw = new Utf8StringWriter())
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.WriteStartDocument();

                    write.WriteStartElement("soap12:Envelope");
                    write.WriteAttributeString("xmlns:soap12", @"http://www.w3.org/2003/05/soap-envelope");
                    write.WriteAttributeString("xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");
                    write.WriteAttributeString("xmlns:xsd", @"http://www.w3.org/2001/XMLSchema");

                    write.WriteStartElement("soap12:Body");
                    write.WriteStartElement("nfeDadosMsg");

                    write.WriteAttributeString("xmlns", @"http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4");

                    write.WriteStartElement("envEvento");
                    write.WriteAttributeString("xmlns", @"http://www.portalfiscal.inf.br/nfe");
                    write.WriteAttributeString("versao", "1.00");
                    write.WriteElementString("idLote", DateTime.Now.ToString("yyyymmddhhmmss"));
                    write.WriteRaw(xml);
                    // Closes envEvento, then nfeDadosMsg, soap12:Body and the envelope, mirroring
                    // the order they were opened.
                    write.WriteEndElement();

                    write.WriteEndElement();
                    write.WriteEndElement();
                    write.WriteEndElement(); //soap12:Envelope

                    write.WriteEndDocument();
                    write.Close();
                }
                soapAssinado = tw.ToString();
            }
            return soapAssinado;
        }
    }
}
