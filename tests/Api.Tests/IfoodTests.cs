/*
 * Drives the iFood client against the replacement service. The constructor points the shared
 * ConnectionIfoodCore at the replacement with its client credentials and registers a merchant
 * whose login matches the one set on the connection. It then gets a token before any test runs.
 * The tests cover a refused login, a catalog of categories, products and option groups, an order
 * from polling to dispatch, and a cancellation with a merchant status change. Each checks what the
 * providers return or the state the replacement holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiIfood;
using ApiIfood.Enums;
using ApiIfood.Providers;
using ApiIfood.Requests;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Api.Tests
{
    public class IfoodTests
    {
        private const string Merchant = "merchant-1";

        public IfoodTests()
        {
            Replacement.Use();
            // ConnectionIfoodCore.get is one object shared by all tests, so every field is set
            // again here. A value a test changes, such as the wrong password in
            // TokenIsIssuedForTheRestaurantLogin, is restored for the next test.
            var c = ConnectionIfoodCore.get;
            c.Host = API.URL;
            c.ClientId = Replacement.Ifood.ClientId;
            c.ClientSecret = Replacement.Ifood.ClientSecret;
            c.GrantType = "password";
            c.MerchantId = Merchant;
            c.UsernameRestaurante = "loja";
            c.PasswordRestaurante = "senha";
            Replacement.Ifood.AddMerchant(Merchant, "loja", "senha");
            c.SessionToken = string.Empty;
            // As IfoodBLL.runSyncIfood does: its worker, then the token before any request.
            BLL.Ifood.IfoodBLL.worker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            BLL.Ifood.TokenIfoodBLL.generateAuthToken();
        }

        /// <summary>
        /// Each call gets a new Guid. Its text is the external code the tests use to find
        /// categories and option groups, so two calls never share one.
        /// </summary>
        private static Entity.Classificacao_Mercadologica classificacao(string nome) => new Entity.Classificacao_Mercadologica
        {
            Ide = Guid.NewGuid(), Classe = new Entity.Classe { Codigo = 1, Nome = nome }, Subclasse = new Entity.Subclasse(), Grupo = new Entity.Grupo(), Familia = new Entity.Familia()
        };

        private static Entity.Produto produto(string codigo, decimal preco) => new Entity.Produto
        {
            Codigo = codigo, Nome = "Produto " + codigo, Produto_Preco1 = new Entity.ProdutoPreco { Preco = preco }, Fotos = new List<Entity.Foto>()
        };

        [Fact]
        public void TokenIsIssuedForTheRestaurantLogin()
        {
            Assert.True(ConnectionIfoodCore.get.isValidToken);
            // Only the password now differs from what AddMerchant registered, so the new token
            // request must be refused with 401.
            ConnectionIfoodCore.get.PasswordRestaurante = "errada";
            var ex = Assert.Throws<ApiRequestException>(() => new TokenProvider().postCredencias(new TokenRequest().createRequest()));
            Assert.Equal("HttpResponse:401 - Unauthorized Invalid username or password", ex.Message);
        }

        [Fact]
        public void CatalogOfCategoriesProductsAndOptionGroupsIsKept()
        {
            var lanches = classificacao("Lanches");
            new CategoriaProvider().postCategoria(new CategoriaRequest().createRequestForInsert(lanches));
            var xburger = produto("X1", 25m);
            new ProdutoProvider().postProduto(new ProdutoRequest().createRequestForInsert(xburger));
            new CategoriaLinkProvider().postCategoriaLink(new CategoriaLinkRequest().createLinkRequest(xburger), lanches.Ide.ToString());

            // The name is changed after the insert and the availability is patched. The listing
            // below must show the new name, the inserted price 25 and UNAVAILABLE.
            xburger.Nome = "X-Burger";
            new ProdutoProvider().patchProduto(new ProdutoRequest().createRequestForUpdate(xburger), "X1");
            new ProdutoProvider().patchStatusProduto(new ProdutoRequest().createRequestForAvailabilityUpdate(AVAILABILITY.UNAVAILABLE.ToString()), "X1");

            var categoria = new CategoriaProvider().listCategoria().Single(i => i.externalCode == lanches.Ide.ToString());
            Assert.Equal("Lanches", categoria.name);
            var sku = new CategoriaProvider().listItensByCategoria(categoria.id).skus.Single();
            Assert.Equal(("X-Burger", 25m, "UNAVAILABLE"), (sku.name, sku.price, sku.availability));

            var adicionais = classificacao("Adicionais");
            var bacon = produto("B1", 3m);
            new ProdutoProvider().postProduto(new ProdutoRequest().createRequestForInsert(bacon));
            new OptionGroupProvider().postOptionGroup(new OptionGroupRequest().createRequestForInsert(adicionais, 2));
            // Valor 4 differs from bacon's own price of 3. The option is expected at 4, so its
            // price comes from the Adicional and not from the product.
            var adicional = new Entity.Adicional { Produto = xburger, ProdutoAdicional = new Entity.Produto { Codigo = "B1", Classificacao_Mercadologica = adicionais }, Valor = 4m };
            new OptionGroupLinkProvider().postOptionGroupLinkWithProdutoPai(new OptionGroupLinkWithPaiRequest().createRequest(adicional), "X1");
            new OptionGroupLinkProvider().postOptionGroupLinkWithComplementos(new OptionGroupLinkComplementoRequest().createRequest(adicional), adicionais.Ide.ToString());

            var grupo = new OptionGroupProvider().listOptionGroups(sku.id).Single();
            // 2 is the value passed to createRequestForInsert for this option group.
            Assert.Equal(2, grupo.maxQuantity);
            Assert.Equal(("B1", 4m), (grupo.options.Single().externalCode, grupo.options.Single().price));
        }

        [Fact]
        public void OrderIsPolledAcknowledgedReadConfirmedAndDispatched()
        {
            // The payment of 60 is the items' 50 (2 × 25) plus the sub-item's 4 and the delivery
            // fee of 6. changeFor 100 leaves the 40 of change checked below.
            string reference = Replacement.Ifood.PlaceOrder(Merchant, JObject.Parse(@"{ deliveryFee: 6, deliveryMethod: { mode: 'DEFAULT', deliveredBy: 'MERCHANT' },
                customer: { uuid: '" + Guid.NewGuid() + @"', name: 'Ana', phone: '4899999', taxPayerIdentificationNumber: '' },
                deliveryAddress: { streetName: 'Rua A', streetNumber: '10', city: 'Joinville', state: 'SC', postalCode: '89200000' },
                items: [ { externalCode: 'X1', name: 'X-Burger', quantity: 2, price: 25, totalPrice: 50, subItems: [ { externalCode: 'B1', name: 'Bacon', quantity: 1, price: 4 } ] } ],
                payments: [ { code: 'DIN', prepaid: false, value: 60, changeFor: 100 } ], benefits: [] }"));

            var eventos = new PollingProvider().getPolling(new PollingRequest());
            var placed = eventos.Single(e => e.correlationId == reference);
            Assert.Equal("PLACED", placed.code);
            // Every polled event is acknowledged, not only the PLACED one.
            new AcknowledgmentProvider().postAcknowledgment(new AcknowledgmentRequest().createRequest(eventos.Select(e => e.id).ToList()));

            var order = new OrderProvider().get(reference);
            Assert.Equal(reference, order.reference);
            Assert.Equal("B1", order.items.Single().subItems.Single().externalCode);
            // The payment has code DIN and is not prepaid, and isCashOffline must hold for it.
            Assert.True(order.payments.Single().isCashOffline());
            Assert.Equal(40m, order.payments.Single().changeFor - order.payments.Single().value);

            new OrderProvider().postIntegration(reference);
            new OrderProvider().postConfirmation(reference);
            new OrderProvider().postDispatch(reference);
            // Each post adds one status, and the statuses must appear in the order they were
            // posted.
            Assert.Equal(new[] { "INTEGRATED", "CONFIRMED", "DISPATCHED" }, Replacement.Ifood.Order(Merchant, reference)["statuses"].Select(s => (string)s));
        }

        [Fact]
        public void CancellationAndRestaurantStatus()
        {
            // An empty order is enough here, since only its cancellation is checked.
            string reference = Replacement.Ifood.PlaceOrder(Merchant, new JObject());
            // 503 is cast to CANCELLATION, and the replacement must hold it as the text "503".
            new CancellationProvider().postCancellationRequest(new CancellationRequest().createRequest((CANCELLATION)503), reference);
            Assert.Equal("503", (string)Replacement.Ifood.Order(Merchant, reference)["cancellation"]["cancellationCode"]);

            var request = new MerchantRequest().createRequest();
            request.status = AVAILABILITY.UNAVAILABLE.ToString();
            new MerchantProvider().putMerchantStatus(request);
            Assert.Equal("UNAVAILABLE", Replacement.Ifood.MerchantStatus(Merchant));
        }
    }
}
