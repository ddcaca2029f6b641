/*
 * Wraps an already-built MDFe fragment in an enviMDFe element, version 3.00, with the given lote
 * as idLote, and returns the markup as a string with no XML declaration.
 */
using System.IO;
using System.Xml;
using Util.CustomClasses;

namespace BLL.NFe.SOAP.MDFe
{
    public class SoapAutorizacaoMDFeBLL
    {
        public static string soapXmlAutorizacaoMDFe(int uf, string xml, string lote, int ambiente, string indSinc = "1")
        {
            string soapAssinado = string.Empty;

            using (TextWriter tw = new Utf8StringWriter())
            {
                using (XmlTextWriter write = new XmlTextWriter(tw))
                {
                    write.WriteStartElement("enviMDFe");
                    write.WriteAttributeString("xmlns", @"http://www.portalfiscal.inf.br/mdfe");
                    write.WriteAttributeString("versao", "3.00");
                    write.WriteElementString("idLote", lote);
                    // The fragment is written unescaped and unchecked, so a malformed fragment
                    // yields malformed output without any error here.
                    write.WriteRaw(xml);
                    write.WriteEndElement();
                    write.Close();
                }
                soapAssinado = tw.ToString();
            }
            return soapAssinado;
        }
    }
}
