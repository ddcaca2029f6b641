/*
 * Holds one local server for the whole test run, with a replacement for each remote service. Its
 * static constructor writes the server's per-service URLs and tokens into the clients' static
 * settings and then starts the server. Tests call Use only to trigger that setup. Test
 * parallelization is turned off for the assembly because every test shares these services and
 * settings.
 */
using ServicesReplacement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Api.Tests
{
    /// <summary>
    /// Starts the local replacement of the remote services once and points each client's settings at it,
    /// before any request class reads its base URL.
    /// </summary>
    public static partial class Replacement
    {
        /// <summary>
        /// Static fields are initialized in textual order before the constructor body runs, so
        /// every service is added to the server before any URL is read from it.
        /// </summary>
        public static readonly Server Server = new Server();
        /// <summary>
        /// The service accepts the client's production token, and PlugNotasTests relies on this
        /// when it swaps the key.
        /// </summary>
        public static readonly PlugNotasService PlugNotas = Server.Add(new PlugNotasService(ApiPlugNotas.Api.APPLICATION_TOKEN_PRODUCAO));
        public static readonly ImendesService Imendes = Server.Add(new ImendesService(ApiImendes.Api.CnpjParceiro, ApiImendes.Api.SenhaParceiro));
        public static readonly StockService Stock = Server.Add(new StockService("stock-token"));
        public static readonly CcmPedidoService CcmPedido = Server.Add(new CcmPedidoService("ccm-token"));
        public static readonly ScanntechService Scanntech = Server.Add(new ScanntechService("integrador", "segredo"));
        /// <summary>
        /// A const may be used above its declaration because its value is fixed at compile time.
        /// </summary>
        public static readonly NuvemShopService NuvemShop = Server.Add(new NuvemShopService(ApiNuvemShopClientId, "app-secret"));
        public static readonly IfoodService Ifood = Server.Add(new IfoodService("ifood-client", "ifood-secret"));
        public static readonly MercosService Mercos = Server.Add(new MercosService("mercos-app", "mercos-company"));

        private const string ApiNuvemShopClientId = "app-client";

        static Replacement()
        {
            // The production and sandbox URLs both point at the same service, so either
            // environment setting reaches it.
            ApiPlugNotas.Api.URL_PRODUCAO = ApiPlugNotas.Api.URL_SANDBOX = Server.Url(PlugNotas);
            ApiImendes.Api.Url = Server.Url(Imendes);
            // TributosUri is set from the new Url as well, so it also points at the local server.
            ApiImendes.Requests.TributosRequest.TributosUri = ApiImendes.Api.Url + "RegrasFiscais";
            ApiStock.Api.URL = Server.Url(Stock);
            ApiStock.ConnectionStockCore.get.Token = Stock.Token;
            ApiCcmPedido.Api.URL = Server.Url(CcmPedido);
            ApiCcmPedido.ConnectionCcmPedidosCore.get.TokenCcmPedido = CcmPedido.Token;
            pointEntityClients();
            // The server is started last, after every client setting is in place.
            Server.Start();
        }

        /// <summary>Points the clients that are built on Entity (ReplacementEntityClients.cs).</summary>
        static partial void pointEntityClients();

        /// <summary>
        /// The method has no body. Its first call triggers the static constructor, which runs once
        /// per run.
        /// </summary>
        public static void Use() { }
    }
}
