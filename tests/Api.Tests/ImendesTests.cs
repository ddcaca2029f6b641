/*
 * Tests the fiscal-rules client against the local replacement service. The constructor seeds one
 * catalog entry keyed by a product code, and the request helper builds a request for that code
 * with SC as the only state. Each test posts the request through TributosProvider and checks
 * either the parsed rule group or the error body carried by ApiRequestException. The catalog lives
 * in shared static state, so it is seeded only when it is empty.
 */
using System.Collections.Generic;
using System.Linq;
using ApiImendes.Exceptions;
using ApiImendes.Requests;
using ApiImendes.Requests.Tributos;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Api.Tests
{
    public class ImendesTests
    {
        public ImendesTests()
        {
            // Touching Replacement runs its static setup, which points the client's URLs at the
            // local server before any request is made.
            Replacement.Use();
            // xUnit builds a new instance for every test, so without this check each test would
            // add the same entry again.
            if (!Replacement.Imendes.Catalogo.Any())
                Replacement.Imendes.Catalogo.Add(JObject.Parse(@"{ codigo: 10, ncm: '2202.10.00', cest: '03.007.00', codANP: '',
                    piscofins: { cstEnt: '73', cstSai: '04', aliqPIS: 0, aliqCOFINS: 0 }, ipi: { cstEnt: '03', cstSai: '53', aliqIPI: 0, codenq: '999' },
                    regra: [ { uf: 'SC', cst: '060', csosn: '500', aliqicms: 17, pICMSPDV: 17, fcp: 0 }, { uf: 'SP', cst: '060', csosn: '500', aliqicms: 18 } ],
                    produto: [ '7891000100103' ], codIMendes: [ '555' ] }"));
        }

        private static TributosRequest request(params string[] codigos)
        {
            // Uf starts with SC, which matches the seeded rule so that getRegra("SC") finds it;
            // tipoCodigo 0 is sent for every code.
            var request = new TributosRequest { cabecalho = new CabecalhoRequest { cnpj = "01001001000101", crt = 1, amb = 1 }, Uf = new List<string> { "SC" } };
            request.produto.AddRange(codigos.Select(c => new ProdutosRequest { codigo = c, tipoCodigo = 0 }));
            return request;
        }

        [Fact]
        public void ReturnsTaxRulesForTheProductsAndStatesSent()
        {
            var response = new ApiIMendes.Providers.TributosProvider().postTributos(request("7891000100103"));
            var grupo = response.grupo.Single();
            Assert.Equal(new[] { "7891000100103" }, grupo.produto);
            Assert.Equal("060", grupo.getRegra("SC").cst);
            Assert.Equal("04", grupo.piscofins.cstSai);
        }

        [Fact]
        public void RefusalComesBackWithTheErrorBody()
        {
            var empty = request("7891000100103");
            // With the state list emptied, the service answers 400 and the provider raises
            // ApiRequestException carrying the parsed error body.
            empty.Uf.Clear();
            var ex = Assert.Throws<ApiRequestException>(() => new ApiIMendes.Providers.TributosProvider().postTributos(empty));
            Assert.Equal(400, ex.HTTPStatusCode);
            Assert.Equal("Informe ao menos uma UF", ex.Error.ExceptionMessage);
        }

        [Fact]
        public void AHandlerSetOnTheProviderServesASecondRequest()
        {
            // The same provider, with its own handler, is used for two posts, and the second post
            // must still return the SC rule.
            var provider = new ApiIMendes.Providers.TributosProvider { MessageHandler = new System.Net.Http.HttpClientHandler() };
            provider.postTributos(request("7891000100103"));
            Assert.Equal("060", provider.postTributos(request("7891000100103")).grupo.Single().getRegra("SC").cst);
        }
    }
}
