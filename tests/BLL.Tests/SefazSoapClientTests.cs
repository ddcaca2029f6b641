/*
 * Runs the SEFAZ SOAP clients against a loopback HttpListener. call starts the listener on a free
 * port and answers exactly one request with a fixed SOAP 1.2 envelope. It hands back the request
 * body and Content-Type, while the client gets its parsed reply. Each test parses the captured
 * request to check the wrapper elements, namespaces and headers the client wrote. It then reads
 * cStat from the node the client returned, to show the client unwrapped the right element.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// The SEFAZ web-service clients that NFeBLL and the MDF-e classes call on the TLS 1.2 path,
    /// against a local HTTP listener that records the request and answers with a fixed envelope.
    /// </summary>
    public class SefazSoapClientTests
    {
        static string call(string resposta, Func<string, XmlNode> enviar, out string contentType, out XmlNode retorno)
        {
            // Binding a TcpListener to port 0 lets the system pick a free port, which is released
            // before HttpListener takes it.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int porta = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            var listener = new HttpListener();
            // HttpListener prefixes must end in a slash.
            listener.Prefixes.Add($"http://127.0.0.1:{porta}/ws/");
            listener.Start();
            // The finally closes the listener even when the client throws, so the port is freed
            // for the next test.
            try
            {
                // The server side runs on a pool thread and handles one request. It reads the body
                // with StreamReader's default UTF-8 and returns the Content-Type and body as a
                // pair.
                var servidor = Task.Run(() =>
                {
                    var c = listener.GetContext();
                    var pedido = new StreamReader(c.Request.InputStream).ReadToEnd();
                    var b = Encoding.UTF8.GetBytes(resposta);
                    c.Response.ContentType = "application/soap+xml; charset=utf-8";
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                    return Tuple.Create(c.Request.ContentType, pedido);
                });
                // The client call runs on the test thread once the listener has started; only then
                // does reading Result wait for the server task.
                retorno = enviar($"http://127.0.0.1:{porta}/ws/");
                contentType = servidor.Result.Item1;
                return servidor.Result.Item2;
            }
            finally { listener.Close(); }
        }

        static XmlDocument doc(string xml)
        {
            var d = new XmlDocument();
            d.LoadXml(xml);
            return d;
        }

        [Fact]
        public void NFeAuthorizationPostsTheBatchInNfeDadosMsgAndReturnsTheReplyInsideNfeResultMsg()
        {
            var lote = doc("<?xml version=\"1.0\" encoding=\"utf-8\"?><enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><idLote>7</idLote><indSinc>1</indSinc></enviNFe>");
            string pedido = call("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>" +
                "<nfeResultMsg xmlns=\"http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4\"><retEnviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><cStat>104</cStat><xMotivo>Lote processado</xMotivo></retEnviNFe></nfeResultMsg></soap:Body></soap:Envelope>",
                url => new NFe.Evento.NFeAutorizacao4(url, new X509Certificate2(), 9999).Execute(lote), out string contentType, out XmlNode retorno);

            // SOAP 1.2 carries the action as a parameter of the application/soap+xml Content-Type,
            // so the operation name must appear there.
            Assert.Contains("application/soap+xml", contentType);
            Assert.Contains("http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4/nfeAutorizacaoLote", contentType);
            var enviado = doc(pedido);
            // The enviNFe batch must be the first child of nfeDadosMsg in the service's wsdl
            // namespace and keep its idLote.
            var dados = enviado.GetElementsByTagName("nfeDadosMsg", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeAutorizacao4");
            Assert.Equal(1, dados.Count);
            Assert.Equal("enviNFe", dados[0].FirstChild.LocalName);
            Assert.Equal("7", dados[0].FirstChild["idLote"].InnerText);
            // retorno is what the client took out of nfeResultMsg, so the reply's cStat 104 must
            // be inside it.
            Assert.Equal("104", doc(retorno.OuterXml).GetElementsByTagName("cStat")[0].InnerText);
        }

        [Fact]
        public void NFeDistributionWrapsNfeDadosMsgInNfeDistDFeInteresse()
        {
            var pedidoDist = doc("<distDFeInt xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.01\"><tpAmb>2</tpAmb></distDFeInt>");
            string pedido = call("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>" +
                "<nfeDistDFeInteresseResponse xmlns=\"http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe\"><nfeDistDFeInteresseResult><retDistDFeInt xmlns=\"http://www.portalfiscal.inf.br/nfe\"><cStat>138</cStat></retDistDFeInt></nfeDistDFeInteresseResult></nfeDistDFeInteresseResponse></soap:Body></soap:Envelope>",
                url => new NFe.Evento.NfeDistDFeInteresse(url, new X509Certificate2(), 9999).Execute(pedidoDist), out _, out XmlNode retorno);

            // Unlike authorization, the distribution service puts nfeDadosMsg inside an
            // nfeDistDFeInteresse element, with the request as its first child.
            var wrapper = doc(pedido).GetElementsByTagName("nfeDistDFeInteresse", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe");
            Assert.Equal(1, wrapper.Count);
            Assert.Equal("nfeDadosMsg", wrapper[0].FirstChild.LocalName);
            Assert.Equal("distDFeInt", wrapper[0].FirstChild.FirstChild.LocalName);
            // The reply is unwrapped through nfeDistDFeInteresseResponse and its Result element.
            Assert.Equal("138", doc(retorno.OuterXml).GetElementsByTagName("cStat")[0].InnerText);
        }

        [Fact]
        public void MDFeEventCarriesTheStateAndVersionHeader()
        {
            var evento = doc("<eventoMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\" versao=\"3.00\"><infEvento/></eventoMDFe>");
            string pedido = call("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>" +
                "<mdfeRecepcaoEventoResult xmlns=\"http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento\"><retEventoMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\"><infEvento><cStat>135</cStat></infEvento></retEventoMDFe></mdfeRecepcaoEventoResult></soap:Body></soap:Envelope>",
                url => new NFe.Evento.MDFe.RecepcaoEvento.MDFeRecepcaoEvento(url, new X509Certificate2(), 9999, "41", "3.00").mdfeRecepcaoEvento(evento), out _, out XmlNode retorno);

            var enviado = doc(pedido);
            const string ns = "http://www.portalfiscal.inf.br/mdfe/wsdl/MDFeRecepcaoEvento";
            // The state code and data version given to the constructor must appear in an
            // mdfeCabecMsg element of the SOAP Header, not the Body.
            var cabecalho = (XmlElement)enviado.GetElementsByTagName("mdfeCabecMsg", ns)[0];
            Assert.Equal("Header", cabecalho.ParentNode.LocalName);
            Assert.Equal("41", cabecalho["cUF"].InnerText);
            Assert.Equal("3.00", cabecalho["versaoDados"].InnerText);
            Assert.Equal("eventoMDFe", enviado.GetElementsByTagName("mdfeDadosMsg", ns)[0].FirstChild.LocalName);
            Assert.Equal("135", doc(retorno.OuterXml).GetElementsByTagName("cStat")[0].InnerText);
        }

        [Fact]
        public void RequestWebServicePostsTheBodyInTheUtf8ItsHeaderDeclares()
        {
            const string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body><xNome>Padaria S\u00e3o Jo\u00e3o</xNome></soap:Body></soap:Envelope>";
            // Only the request matters here, so the lambda discards the client's result and
            // returns null.
            string pedido = call("<retorno/>", url => { NFe.XML.NfBLL.RequestWebService(new Entity.Filial { NFe_SSL = true }, url, envelope, new X509Certificate2()); return null; }, out string contentType, out _);

            Assert.Contains("charset=utf-8", contentType);
            // The accented letters make the encoding visible: the server decodes the body as
            // UTF-8, so the text compares equal only if the client encoded it as UTF-8 as well.
            Assert.Equal(envelope, pedido);
        }
    }
}
