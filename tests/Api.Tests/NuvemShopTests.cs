/*
 * Tests the NuvemShop client against the local replacement store. The constructor exchanges an
 * authorization code for an access token and stores it in the shared connection settings. The
 * tests then create, change and delete categories, send a product with its variant and image, and
 * read a page of customers. Ids come back as strings and are parsed onto the entities, because
 * later requests for the same record take the id from the entity.
 */
using System.Collections.Generic;
using System.Linq;
using ApiNuvemShop;
using ApiNuvemShop.Exceptions;
using ApiNuvemShop.Provider;
using ApiNuvemShop.Request;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Api.Tests
{
    public class NuvemShopTests
    {
        public NuvemShopTests()
        {
            Replacement.Use();
            // Authorize registers "777" on the replacement store, and generateAccessToken trades
            // the code it returns for the token; customers added later use the same store key.
            var token = new TokenProvider().generateAccessToken(new TokenRequest(Replacement.NuvemShop.Authorize("777")));
            // The store connection settings, which NuvemShopBLL's sync loads from the saved authorization.
            ConnectionNuvemShopCore.get.AccessToken = token.AccessToken;
            ConnectionNuvemShopCore.get.UserId = token.UserId;
        }

        [Fact]
        public void UnknownAuthorizationCodeIsRefusedWithTheStoreMessage()
        {
            // A code that was never issued is refused, and the message is built from the status
            // code and the reason phrase.
            var ex = Assert.Throws<ApiRequestException>(() => new TokenProvider().generateAccessToken(new TokenRequest("codigo-invalido")));
            Assert.Equal((400, "Erro na requisição (HTTP Status Code 400): Bad Request"), (ex.HTTPStatusCode, ex.Message));
        }

        [Fact]
        public void CategoryTreeIsCreatedUpdatedAndDeleted()
        {
            var provider = new CategoryProvider();
            var classe = new Entity.Classe { Codigo = 1, Nome = "Bebidas" };
            // Parent 0 creates a top-level category, and its id becomes the parent of the
            // subcategory.
            classe.IdNuvemShop = int.Parse(provider.postCategory(CategoryRequest.fillForSave(classe, 0)).Id);
            var subclasse = new Entity.Subclasse { Codigo = 2, Nome = "Sucos" };
            var sub = provider.postCategory(CategoryRequest.fillForSave(subclasse, classe.IdNuvemShop));
            Assert.Equal(classe.IdNuvemShop, sub.Parent);
            subclasse.IdNuvemShop = int.Parse(sub.Id);
            subclasse.Nome = "Sucos naturais";
            // The update sends the same id with the new name, and the name is read back from the
            // Portuguese name field.
            Assert.Equal("Sucos naturais", provider.putCategory(CategoryRequest.fillForSave(subclasse, classe.IdNuvemShop)).Name.Pt);

            // The parent passed here is 0; the deletion goes by the subcategory's id set above.
            provider.deleteCategory(CategoryRequest.fillForSave(subclasse, 0));
        }

        [Fact]
        public void ProductGoesWithItsVariantAndImage()
        {
            // Keeps any Filial already on the shared login and creates one only when none is set,
            // before the product request is built.
            Entity.Login.get.Filial = Entity.Login.get.Filial ?? new Entity.Filial();
            var produto = new Entity.Produto { Codigo = "P1", Nome = "Suco de uva", SincronizarNuvemShop = true, Produto_Preco1 = new Entity.ProdutoPreco { Preco = 9.9m }, Fotos = new List<Entity.Foto>() };
            var response = new ProductProvider().postProduct(ProductRequest.fillForSave(produto));
            produto.IdNuvemShop = int.Parse(response.Id);
            // The first variant's id is stored so that putVariant addresses that variant.
            produto.IdVariantNuvemShop = int.Parse(response.Variants[0].Id);

            var variant = new ProductVariantProvider().putVariant(ProductVariantRequest.fillForSave(produto));
            // The price comes from Produto_Preco1 and the SKU comes from Codigo.
            Assert.Equal(9.9m, variant.Price);
            Assert.Equal("P1", variant.Sku);

            var foto = new Entity.Foto { Imagem = new byte[] { 1, 2, 3 }, Principal = true };
            // A principal photo on a product with no other images comes back at position 1.
            var image = new ProductImageProvider().postImage(ProductImageRequest.fillForSave(foto, produto.IdNuvemShop));
            foto.IdNuvemShop = int.Parse(image.Id);
            Assert.Equal(1, image.Position);
            new ProductImageProvider().deleteImage(ProductImageRequest.fillForSave(foto, produto.IdNuvemShop));

            new ProductProvider().deleteProduct(ProductRequest.fillForSave(produto));
        }

        [Fact]
        public void CustomerPageCarriesTheStoreTotal()
        {
            for (int i = 1; i <= 7; i++)
                Replacement.NuvemShop.AddCustomer("777", JObject.Parse($"{{ name: 'Cliente {i}', identification: '0000000000{i}', active: true, addresses: [ {{ address: 'Rua {i}' }} ] }}"));
            var page = new CustomerProvider().getCustomer(new CustomerRequest { CustomerPage = 1 });
            // With seven customers added, the first entry on page 1 carries itemsTotal 7, which is
            // the store's count.
            Assert.Equal(7, page.First().itemsTotal);
            Assert.Equal("Rua 1", page.First().Addresses.Single().Address);
        }
    }
}
