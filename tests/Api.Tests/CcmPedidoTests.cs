/*
 * Checks the CCM order client against the replacement service. An order is placed straight on the
 * replacement, then read back, imported and given two status postings through the providers, and
 * the replacement's history is compared with them. A second test checks the message that a 404
 * becomes. xUnit builds a new instance for each test, so Replacement.Use runs before every one.
 */
using System.Linq;
using ApiCcmPedido;
using ApiCcmPedido.Entities;
using ApiCcmPedido.Providers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Api.Tests
{
    public class CcmPedidoTests
    {
        public CcmPedidoTests() { Replacement.Use(); }

        /// <summary>
        /// Returns the nroPedido of the reply. The item is 2 × 10 with two adicionais of 1.5, so 13
        /// per unit, and ValorTotal 31 is 2 × 13 plus the ValorTaxa of 5.
        /// </summary>
        private static int place() => (int)Replacement.CcmPedido.Place(JObject.Parse(@"{ CodigoFilial: '1', DataHoraPedido: '2026-12-14 12:00:00', retira: '1', ValorTaxa: 5, ValorTotal: 31,
            cliente: { codigo: '77', nome: 'Ana' }, endereco: { rua: 'Rua A', cidade: 'Curitiba' },
            itens: [ { Codigo: '1', CodPdv: '100', NomeItem: 'Pizza', Quantidade: 2, ValorUnit: 10, adicionais: [ { CodPdv: '200', ValorUnit: 1.5, Quantidade: 2 } ] } ], brindes: [] }"))["nroPedido"];

        [Fact]
        public void PendingOrdersAreReadImportedAndFollowedByStatus()
        {
            Assert.StartsWith("pong", new PingProvider().getPing(new Ping()).mensagem);
            int nro = place();
            var pedido = new PedidoProvider().getPedidos().pedidos.Single(p => p.nroPedido == nro.ToString());
            Assert.Equal(13m, pedido.itens.Single().ValorUnitarioMaisAdicionais);
            Assert.Equal("Ana", pedido.cliente.nome);
            Assert.Equal(Pedido.RETIRAR_TIPO.Loja, (Pedido.RETIRAR_TIPO)int.Parse(pedido.retira));

            // Passes as long as the import does not throw; nothing it returns is checked.
            new PedidoProvider().importPedido(nro);

            new StatusPedidoProvider().postStatusPedido(new StatusPedido { pedido = nro, funcao = "EmSeparacao" });
            new StatusAcompanhamentoProvider().postStatusAcompanhamento(new StatusAcompanhamento { pedido = nro, valor = (int)StatusAcompanhamento.VALOR_STATUS.Transporte });
            // Takes the value of each history entry's first property, in order: the status posting
            // gives its funcao text, and the follow-up posting must show as "1".
            Assert.Equal(new[] { "EmSeparacao", "1" }, Replacement.CcmPedido.Pedido(nro)["historico"].Select(h => h.First.First.ToString()));
        }

        [Fact]
        public void UnknownOrderGivesA404Message()
        {
            var ex = Assert.Throws<ApiRequestException>(() => new StatusAcompanhamentoProvider().postStatusAcompanhamento(new StatusAcompanhamento { pedido = 999, valor = 2 }));
            Assert.Equal("Erro na requisição (HTTP Code 404): Pedido não encontrado", ex.Message);
        }
    }
}
