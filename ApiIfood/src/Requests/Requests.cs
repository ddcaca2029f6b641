/*
 * Builds the JSON bodies that the iFood providers send, together with the relative paths they use.
 * Each class pairs a static path with factory methods that copy fields from local entities or the
 * connection settings into a fresh request. The factories are instance methods, so callers invoke
 * them on a throwaway instance. Paths declared with => are recomputed on every read, and those
 * built on ConnectionIfoodCore.get.merchantUri follow whatever merchant the settings hold at that
 * moment. toJson drops null properties, so fields a factory leaves unset are absent from the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiIfood.Enums;
using Newtonsoft.Json;

namespace ApiIfood.Requests
{
    public class TokenRequest : ModelBaseIfood
    {
        public static string tokenUri = "oauth/token";

        public string client_id { get; set; }
        public string grant_type { get; set; }
        public string client_secret { get; set; }
        public string username { get; set; }
        public string password { get; set; }

        /// <summary>
        /// The app credentials and the restaurant login from the connection settings.
        /// </summary>
        public TokenRequest createRequest()
        {
            var c = ConnectionIfoodCore.get;
            // The settings object is read once into c, so all five fields come from the same
            // instance.
            return new TokenRequest { client_id = c.ClientId, grant_type = c.GrantType, client_secret = c.ClientSecret, username = c.UsernameRestaurante, password = c.PasswordRestaurante };
        }
    }

    public class PollingRequest : ModelBaseIfood
    {
        public static string pollingUri => "events/polling";
    }

    public class AcknowledgmentRequest : ModelBaseIfood
    {
        public static string ackUri => "events/acknowledgment";

        public Guid id { get; set; }

        /// <summary>
        /// Creates one request per id, in the list's order and with duplicates kept; a null list
        /// throws from Select.
        /// </summary>
        public List<AcknowledgmentRequest> createRequest(List<Guid> listIdEventos)
        {
            return listIdEventos.Select(i => new AcknowledgmentRequest { id = i }).ToList();
        }
    }

    public class CancellationRequest : ModelBaseIfood
    {
        public static string cancellationUri => "orders";
        public static string cancellationEndPoint = "requestCancellation";

        public string reason { get; set; }
        public string cancellationCode { get; set; }

        public CancellationRequest createRequest(CANCELLATION motivo)
        {
            // Looks up the enum member's field to read its Description. For a value with no named
            // member, ToString gives digits, GetField finds nothing, and description stays null.
            var field = typeof(CANCELLATION).GetField(motivo.ToString());
            var description = field == null ? null : (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            // cancellationCode is the member's numeric value as text, so a member numbered 3 sends
            // "3". reason is the member's description, or its ToString text when no description is
            // found.
            return new CancellationRequest { cancellationCode = ((int)motivo).ToString(), reason = description?.Description ?? motivo.ToString() };
        }
    }

    public class MerchantRequest : ModelBaseIfood
    {
        public static string statusUri => ConnectionIfoodCore.get.merchantUri + "/status";

        public string status { get; set; }
        public string reason { get; set; }

        /// <summary>
        /// Opens the restaurant; the caller turns it into a closing by setting status and reason.
        /// </summary>
        public MerchantRequest createRequest()
        {
            // reason stays null, so toJson omits it.
            return new MerchantRequest { status = AVAILABILITY.AVAILABLE.ToString() };
        }
    }

    public class CategoriaRequest : ModelBaseIfood
    {
        public static string categoriaUri => ConnectionIfoodCore.get.merchantUri + "/categories";

        public string externalCode { get; set; }
        public string name { get; set; }
        public string availability { get; set; }

        public CategoriaRequest createRequestForInsert(Entity.Classificacao_Mercadologica obj)
        {
            // The external code is the classification's Ide as text, which is the same key that
            // putCategoria places in the path.
            return new CategoriaRequest { externalCode = obj.Ide.ToString(), name = obj.getNomeForIfood, availability = AVAILABILITY.AVAILABLE.ToString() };
        }

        /// <summary>
        /// An update sends exactly the insert body, availability included.
        /// </summary>
        public CategoriaRequest createRequestForUpdate(Entity.Classificacao_Mercadologica obj) => createRequestForInsert(obj);
    }

    public class CategoriaLinkRequest : ModelBaseIfood
    {
        public string externalCode { get; set; }

        /// <summary>
        /// The link and unlink bodies are identical: just the product code.
        /// </summary>
        public CategoriaLinkRequest createLinkRequest(Entity.Produto produto) => new CategoriaLinkRequest { externalCode = produto.Codigo };

        public CategoriaLinkRequest createUnlinkRequest(Entity.Produto produto) => new CategoriaLinkRequest { externalCode = produto.Codigo };
    }

    public class ProdutoRequest : ModelBaseIfood
    {
        public static string produtoUri => ConnectionIfoodCore.get.merchantUri + "/skus";
        public static string linkEndPoint = "link";
        public static string unlinkEndPoint = "unlink";
        public static string statusEndPoint = "status";

        public string externalCode { get; set; }
        public string name { get; set; }
        public decimal? price { get; set; }
        public string availability { get; set; }
        public string image { get; set; }

        /// <summary>
        /// Price from the iFood price table; a product marked for removal goes out unavailable.
        /// </summary>
        public ProdutoRequest createRequestForInsert(Entity.Produto produto)
        {
            // Price order: first the Precos entry whose table matches TabelaPrecoPadrao__Ide, then
            // Produto_Preco1, then 0. A null Precos list or no matching entry falls through to the
            // next step; for example, with no match and Produto_Preco1 at 12.50, the price is
            // 12.50.
            decimal preco = produto.Precos?.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(ConnectionIfoodCore.get.TabelaPrecoPadrao__Ide))?.Preco ?? produto.Produto_Preco1?.Preco ?? 0m;
            // A SincronizarIfood equal to APAGAR sends UNAVAILABLE; any other value sends
            // AVAILABLE. image is left unset.
            return new ProdutoRequest
            {
                externalCode = produto.Codigo,
                name = produto.Nome,
                price = preco,
                availability = (produto.SincronizarIfood == (int)Entity.Produto.SINCRONIZAR_IFOOD.APAGAR ? AVAILABILITY.UNAVAILABLE : AVAILABILITY.AVAILABLE).ToString()
            };
        }

        /// <summary>
        /// Same as the insert, plus the main picture.
        /// </summary>
        public ProdutoRequest createRequestForUpdate(Entity.Produto produto)
        {
            var request = createRequestForInsert(produto);
            var foto = produto.FotoPrincipal?.Imagem;
            // A null or empty picture leaves image null, so toJson omits it from the body.
            if (foto != null && foto.Length > 0)
                request.image = Convert.ToBase64String(foto);
            return request;
        }

        /// <summary>
        /// Only availability is set; price is nullable, so it also stays out of the JSON, leaving a
        /// body that holds availability alone.
        /// </summary>
        public ProdutoRequest createRequestForAvailabilityUpdate(string availability) => new ProdutoRequest { availability = availability };
    }

    public class OptionGroupRequest : ModelBaseIfood
    {
        public static string optionGroupUri => ConnectionIfoodCore.get.merchantUri + "/option-groups";

        public string externalCode { get; set; }
        public string name { get; set; }
        public int minQuantity { get; set; }
        public int maxQuantity { get; set; }
        public string availability { get; set; }

        public OptionGroupRequest createRequestForInsert(Entity.Classificacao_Mercadologica obj, int totalAdicionalProdutoPai)
        {
            // minQuantity is always 0, and maxQuantity is the caller's count as given, 0 included.
            return new OptionGroupRequest { externalCode = obj.Ide.ToString(), name = obj.getNomeForIfood, minQuantity = 0, maxQuantity = totalAdicionalProdutoPai, availability = AVAILABILITY.AVAILABLE.ToString() };
        }

        public OptionGroupRequest createRequestForUpdate(Entity.Classificacao_Mercadologica obj, int totalAdicionalProdutoPai) => createRequestForInsert(obj, totalAdicionalProdutoPai);
    }

    /// <summary>
    /// Links an option group (the add-on's classification) to the main product.
    /// </summary>
    public class OptionGroupLinkWithPaiRequest : ModelBaseIfood
    {
        public static string linkEndPoint = "option-groups";

        public string externalCode { get; set; }
        public int order { get; set; }

        public OptionGroupLinkWithPaiRequest createRequest(Entity.Adicional adicional)
        {
            // The group is named by the Ide of the add-on product's classification, which matches
            // the externalCode that OptionGroupRequest gives that classification.
            return new OptionGroupLinkWithPaiRequest { externalCode = adicional.ProdutoAdicional.Classificacao_Mercadologica.Ide.ToString(), order = adicional.Ordem };
        }
    }

    /// <summary>
    /// Puts the add-on product into its option group, at the add-on's price.
    /// </summary>
    public class OptionGroupLinkComplementoRequest : ModelBaseIfood
    {
        public string externalCode { get; set; }
        public decimal price { get; set; }
        public int order { get; set; }

        public OptionGroupLinkComplementoRequest createRequest(Entity.Adicional adicional)
        {
            // price is the add-on's own Valor, not a value from the product's price tables.
            return new OptionGroupLinkComplementoRequest { externalCode = adicional.ProdutoAdicional.Codigo, price = adicional.Valor, order = adicional.Ordem };
        }
    }
}
