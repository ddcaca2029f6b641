using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using ApiDroid;
using ApiDroid.Providers;
using ApiDroid.Requests;
using BLL.WS;
using ConstantManager.Requests.Ws;
using Entity;
using Xunit;

namespace Api.Tests
{
    /// <summary>
    /// The handheld's calls through ApiDroid to the services of WS, opened here on 127.0.0.1 as IIS opens them.
    /// </summary>
    public class DroidTests : IDisposable
    {
        private readonly WebServiceHost host;

        public DroidTests()
        {
            // The connection file the services read in the site's folder (joined with a backslash, as ArqID does): no database answers there.
            File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + "\\" + ArqID.getArqIdFileName(), new[] { "127.0.0.1", "sa", "x", "2" });
            // The server's branch, which the Gourmet settings file gives it (a Windows path Mono does not follow).
            Login.get.Filial = new Filial { Codigo = 1 };
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            host = new WebServiceHost(typeof(WS.LoginDroidWS), new Uri("http://127.0.0.1:" + porta + LoginWsRequestConstant.ServiceName));
            host.AddServiceEndpoint(typeof(WS.ILoginDroidWS), new WebHttpBinding(), "");
            host.Open();
            ConnectionWSCore.get.Host = "127.0.0.1";
            ConnectionWSCore.get.Port = porta;
            ConnectionWSCore.get.Token = Guid.NewGuid();
        }

        public void Dispose() => host.Close();

        [Fact]
        public void OutdatedAppIsRefusedAndCurrentOneStopsAtTheDroidChecks()
        {
            string desatualizada = Assert.ThrowsAny<Exception>(() => LoginWsBLL.checkDroidVersion("8")).Message;
            var login = LoginRequest.fillForStartLogin(Guid.NewGuid(), "1234");
            var provider = new LoginProvider();
            ApiDroid.Api.VERSION = "8";
            Assert.Equal(desatualizada, provider.startLogin(login).Error);

            // A new provider sends the app's own version, 9: the device and licence checks then ask the database.
            var response = new LoginProvider().startLogin(login);
            Assert.False(string.IsNullOrEmpty(response.Error));
            Assert.NotEqual(desatualizada, response.Error);
        }

        [Fact]
        public void PasswordWithSymbolsReachesTheServiceAsTyped()
        {
            var enviada = new Enviada();
            new LoginProvider { MessageHandler = enviada }.startLogin(LoginRequest.fillForStartLogin(Guid.NewGuid(), "12+34&5"));
            Assert.Equal("12+34&5", HttpUtility.ParseQueryString(enviada.Uri.Query)[LoginWsRequestConstant.SenhaParameter]);
        }

        /// <summary>Keeps the address a request is sent to, and answers it as the services do, with an empty response as JSON text.</summary>
        private class Enviada : HttpMessageHandler
        {
            public Uri Uri;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Uri = request.RequestUri;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("\"{}\"") });
            }
        }
    }
}
