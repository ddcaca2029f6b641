/*
 * Tests the Scanntech client against the local replacement. The constructor writes the
 * credentials, the company, store and till ids, and the URL list into the shared connection
 * settings. Each test sends sales or a daily closing, or reads promotions, and checks the error
 * reported in the answer rather than an exception. Payments are also computed locally from a
 * movement's financial entries. A silent socket shows that a timeout moves on to the next URL and
 * that running out of URLs throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ApiScanntech;
using ApiScanntech.Enums;
using ApiScanntech.Providers;
using ApiScanntech.Requests;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Api.Tests
{
    public class ScanntechTests
    {
        /// <summary>
        /// Taken without its trailing slash and used as the single URL that the constructor sets.
        /// </summary>
        private static readonly string Url = Replacement.Server.Url(Replacement.Scanntech).TrimEnd('/');

        public ScanntechTests()
        {
            Replacement.Use();
            // The settings are reset for every test because the last test changes the URL list and
            // the password.
            var c = ConnectionScanntechCore.get;
            c.Username = Replacement.Scanntech.Username;
            c.Password = Replacement.Scanntech.Password;
            // Company 1 and store 2 match the ids used when the promotion is added in
            // PromotionsAreRead.
            c.IdEmpresa = 1; c.IdLocal = 2; c.IdCaja = 3;
            c.Urls = new List<string> { Url };
        }

        /// <summary>
        /// Builds a sale with one item at the full total and one payment of pago, so a pago that
        /// differs from total makes a sale whose payments don't add up.
        /// </summary>
        private static MovimientoRequest venda(string numero, string fecha, decimal total, decimal pago) => new MovimientoRequest
        {
            numero = numero, fecha = fecha, total = total, codigoMoneda = "986", cotizacion = 1,
            detalles = new List<MovimientoDetalleRequest> { new MovimientoDetalleRequest { codigoArticulo = "1", cantidad = 1, importeUnitario = total, importe = total } },
            pagos = new List<MovimientoPagoRequest> { new MovimientoPagoRequest { codigoTipoPago = 9, codigoMoneda = "986", importe = pago, cotizacion = 1 } }
        };

        [Fact]
        public void SaleIsSentAndARepeatIsAcceptedAsAlreadyReported()
        {
            Assert.False(new MovimientoProvider().sendMovimiento(venda("1", "2026-12-01T10:00:00.000-0300", 10m, 10m)).hasError());
            // The same number and time sent again is accepted without an error.
            Assert.False(new MovimientoProvider().sendMovimiento(venda("1", "2026-12-01T10:00:00.000-0300", 10m, 10m)).hasError());

            // Paying 8 against a total of 10 makes the service reject the payment sum.
            var rejected = new MovimientoProvider().sendMovimiento(venda("2", "2026-12-01T11:00:00.000-0300", 10m, 8m));
            Assert.True(rejected.hasError());
            Assert.Equal("Erro no valor da soma do dados de pagamento do movimento", rejected.getErrorMessage());
        }

        [Fact]
        public void ChangeComesOffTheCashAndOnlyRealPaymentsAreSent()
        {
            // The entries are D 50, R 10, V 20 and A 5, against a total of 55.
            var mov = new Entity.Movimento { Total_Final = 55m, Financeiro = new List<Entity.Movimento_Financeiro>() };
            foreach (var (tipo, valor) in new[] { ("D", 50m), ("R", 10m), ("V", 20m), ("A", 5m) })
                mov.Financeiro.Add(new Entity.Movimento_Financeiro { Tipo = tipo, Valor = valor });

            // Each remaining entry is mapped to its payment code and paired with its value, so the
            // result can be compared as pairs.
            var pagos = MovimientoRequest.getFinanceiroToScanntech(mov)
                .Select(i => (ApiScanntech.Utilities.ToolScanntech.getCodigoMonedaByTipoMovimentoFinanceiro(i), i.Valor)).ToList();
            // Only D and V remain, with codes 9 and 12. D drops from 50 to 35, a cut of 15, which
            // equals both R plus A and the amount by which D plus V (70) exceeds the total of 55.
            Assert.Equal(new[] { (9, 35m), (12, 20m) }, pagos);
        }

        [Fact]
        public void DailyClosingIsSent()
        {
            // A closing with no movements and zero sales is still accepted.
            var cierre = new CierreDiarioRequest { fechaVentas = "2026-12-02", cantidadMovimientos = 0, montoVentaLiquida = 0m };
            Assert.False(new CierreDiarioProvider().sendCierreDiario(cierre).hasError());
        }

        [Fact]
        public void PromotionsAreRead()
        {
            // The promotion is added for company 1, store 2 with the state "aceptada", which is
            // the state the list request asks for.
            Replacement.Scanntech.AddPromocion(1, 2, "aceptada", JObject.Parse("{ titulo: 'Leve 3 pague 2', tipo: 'LLEVA_PAGA', vigenciaDesde: '2026-12-01T00:00:00', vigenciaHasta: '2026-12-31T00:00:00' }"));
            var lista = new PromocionProvider().listNovas(PromocionRequest.fillForListPromocoes(ESTADO_PROMOCION.ACEPTADA));
            var promocao = lista.results.Single();
            Assert.Equal(("Leve 3 pague 2", TIPO_PROMOCION.LLEVA_PAGA), (promocao.titulo, promocao.tipo));
        }

        [Fact]
        public void TimeoutMovesToTheNextUrlAndWrongPasswordIsReported()
        {
            // Port 0 lets the system pick a free port. The listener accepts connections but never
            // answers, so requests sent to it time out.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                ConnectionScanntechCore.get.Urls = new List<string> { $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}", Url };
                // A one-second timeout keeps the failed attempt short.
                var provider = new MovimientoProvider { TIMEOUT = TimeSpan.FromSeconds(1) };
                Assert.False(provider.sendMovimiento(venda("20", "2026-12-03T10:00:00.000-0300", 1m, 1m)).hasError());
                // ActiveUrl 1 shows that the second URL, the working one, served the sale.
                Assert.Equal(1, API.ActiveUrl);

                // With only the silent URL, every attempt times out and ExceptionFP reports that
                // the attempts were used up.
                ConnectionScanntechCore.get.Urls = new List<string> { $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}" };
                var exhausted = Assert.Throws<Util.Exceptions.ExceptionFP>(() => new MovimientoProvider { TIMEOUT = TimeSpan.FromSeconds(1) }.sendMovimiento(venda("21", "2026-12-03T10:00:00.000-0300", 1m, 1m)));
                Assert.Contains("Esgotadas tentativas", exhausted.Message);
            }
            finally { silent.Stop(); }

            // Restores the working URL after the listener is stopped. The wrong password is then
            // reported in appErrorCode rather than thrown.
            ConnectionScanntechCore.get.Urls = new List<string> { Url };
            ConnectionScanntechCore.get.Password = "errada";
            Assert.Contains("incorretos", new MovimientoProvider().sendMovimiento(venda("22", "2026-12-03T10:00:00.000-0300", 1m, 1m)).appErrorCode);
        }
    }
}
