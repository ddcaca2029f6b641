/*
 * Exercises the Mercos client end to end against the local replacement. Customers are created,
 * read, updated and listed by change time, and a price is posted for a product in a price table.
 * Lists longer than one page are read in full, and refusals for maintenance or a bad token become
 * ApiRequestException. The constructor resets the company token and the maintenance flag before
 * each test, because both live in shared static state that the last test changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiMercos;
using ApiMercos.Providers;
using ApiMercos.Requests;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Api.Tests
{
    public class MercosTests
    {
        public MercosTests()
        {
            Replacement.Use();
            // These are reset here rather than in the test that changes them, so any test order
            // starts from a valid token and a service that is up.
            ConnectionMercosCore.get.CompanyToken = Replacement.Mercos.CompanyToken;
            Replacement.Mercos.EmManutencao = false;
        }

        [Fact]
        public void CustomerIsCreatedReadChangedAndListedAsChanged()
        {
            var cliente = new Entity.Cli_For { Nome = "Mercado Bom", CNPJ = "11.222.333/0001-81", FisicaJuridica = "J", Email = "a@example.com; b@example.com", Fone1 = "4733330000", Contatos = new List<Entity.Cli_For_Contato>() };
            var provider = new ClienteProvider();
            // The service returns the new id as a string. It is parsed and stored on the entity
            // because the read and the update below find the customer by IdMercos.
            cliente.IdMercos = int.Parse(provider.insertCliente(new ClienteRequest().createClienteRequest(cliente)).IdMercos);
            var lido = provider.getClienteMercos(cliente);
            // The read-back shows that the CNPJ sent with punctuation came back as its 14 digits,
            // and that the two addresses joined by "; " came back as two entries.
            Assert.Equal(("11222333000181", 2), (lido.cnpj, lido.emails.Count));

            cliente.Nome = "Mercado Melhor";
            provider.putCliente(new ClienteRequest().createClienteRequest(cliente));
            // Only customers changed in the last five minutes are listed, and that window includes
            // the update just made.
            Assert.Contains(provider.listClienteMercos(DateTime.Now.AddMinutes(-5)), c => c.id == cliente.IdMercos && c.razao_social == "Mercado Melhor");
        }

        [Fact]
        public void PriceOfAProductInATableIsSent()
        {
            var tabela = new Entity.TabelaPreco { Nome = "Atacado" };
            // The table's new id is kept because the price below is sent for that table and
            // product.
            tabela.IdMercos = int.Parse(new TabelaPrecoProvider().insertTabelaPreco(new TabelaPrecoRequest().createTabelaPrecoRequest(tabela)).IdMercos);
            var produto = new Entity.Produto { Codigo = "M1", Nome = "Arroz", Produto_Preco1 = new Entity.ProdutoPreco { Preco = 20m } };
            // The product is sent with "UN" and 0 as given, and its id is kept for the price
            // request.
            produto.IdMercos = int.Parse(new ProdutoProvider().insertProduto(new ProdutoRequest().createProdutoRequest(produto, "UN", 0)).IdMercos);
            var preco = new Entity.ProdutoPreco { Preco = 18m };
            Assert.NotEmpty(new ProdutoPrecoProvider().insertProdutoPreco(new ProdutoPrecoRequest().createProdutoPrecoRequest(preco, tabela.IdMercos, produto.IdMercos)).IdMercos);
        }

        [Fact]
        public void OrdersAndUsersAreReadAcrossCutShortLists()
        {
            // The user and the orders are added after this moment, so reading since this moment
            // returns them.
            var desde = DateTime.Now.AddSeconds(-1);
            // AddInApp returns the new id, which is used as the creator of each order and to find
            // the user below.
            int vendedor = Replacement.Mercos.AddInApp("usuarios", JObject.Parse("{ nome: 'joao', email: 'joao@example.com' }"));
            // Three orders are numbered 1 to 3; order 2 gets status "1" and the others get "2".
            for (int i = 1; i <= 3; i++)
                Replacement.Mercos.AddInApp("pedidos", JObject.Parse($"{{ numero: {i}, status: '{(i == 2 ? "1" : "2")}', criador_id: {vendedor}, total: 10, itens: [ {{ produto_id: 1, quantidade: 2, preco_tabela: 5, subtotal: 10 }} ] }}"));
            // With two items per page, the three orders span two pages, so getMovimento must go on
            // to the second page to return all three.
            Replacement.Mercos.PageSize = 2;
            // The page size is shared server state, so the finally block restores it even when an
            // assertion fails.
            try
            {
                var pedidos = new MovimentoProvider().getMovimento(desde);
                Assert.Equal(new[] { 1, 2, 3 }, pedidos.Select(p => p.numero));
                Assert.Equal(new[] { 1, 3 }, pedidos.Where(p => p.status == "2").Select(p => p.numero));
                Assert.Equal("joao", new UsuarioProvider().getUsuario(desde).Single(u => u.id == vendedor).nome);
            }
            finally { Replacement.Mercos.PageSize = 50; }
        }

        [Fact]
        public void MaintenanceAndWrongTokenAreRefused()
        {
            Replacement.Mercos.EmManutencao = true;
            // With the maintenance flag on, the service's message text reaches the exception.
            Assert.Contains("Sistema em manutenção", Assert.Throws<ApiRequestException>(() => new UsuarioProvider().getUsuario(DateTime.MinValue)).Message);
            Replacement.Mercos.EmManutencao = false;
            // A token the server does not know gives 401 with the server's text; the constructor
            // restores the token for the next test.
            ConnectionMercosCore.get.CompanyToken = "outro";
            var ex = Assert.Throws<ApiRequestException>(() => new UsuarioProvider().getUsuario(DateTime.MinValue));
            Assert.Equal(401, ex.HTTPStatusCode);
            Assert.Contains("Token inválido", ex.Message);
        }
    }
}
