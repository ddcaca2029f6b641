/*
 * Builds the JSON bodies sent to the NuvemShop store API from the local entities. Each request
 * type has a static endpoint path and a static fillForSave factory that copies an entity's name,
 * store id and links into the request, while Newtonsoft attributes give the JSON field names. The
 * store id becomes the string Id of the shared base type, and names go into the Pt field of
 * Model.Language.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ApiNuvemShop.Request
{
    public class CategoryRequest : Model.ModelBaseNuvemShop
    {
        public static string CategoryEndPoint = "categories";

        [JsonProperty("name")]
        public Model.Language Name { get; set; }

        /// <summary>
        /// Null for a top-level category.
        /// </summary>
        [JsonProperty("parent")]
        public int? Parent { get; set; }

        /// <summary>
        /// Shared mapping for every category level. A parent of 0 means none and becomes null, so
        /// the category is sent as top level: parent 0 gives null, parent 42 gives 42. An entity
        /// with store id 0 gets Id "0".
        /// </summary>
        private static CategoryRequest fill(int idNuvemShop, string nome, int parent)
        {
            return new CategoryRequest
            {
                Id = idNuvemShop.ToString(),
                Name = new Model.Language { Pt = nome },
                Parent = parent == 0 ? (int?)null : parent
            };
        }

        /// <summary>
        /// One overload per level of the local classification; all four levels need only
        /// IdNuvemShop and Nome, so they forward to fill.
        /// </summary>
        public static CategoryRequest fillForSave(Entity.Classe obj, int parent) => fill(obj.IdNuvemShop, obj.Nome, parent);
        public static CategoryRequest fillForSave(Entity.Subclasse obj, int parent) => fill(obj.IdNuvemShop, obj.Nome, parent);
        public static CategoryRequest fillForSave(Entity.Grupo obj, int parent) => fill(obj.IdNuvemShop, obj.Nome, parent);
        public static CategoryRequest fillForSave(Entity.Familia obj, int parent) => fill(obj.IdNuvemShop, obj.Nome, parent);
    }

    public class ProductRequest : Model.ModelBaseNuvemShop
    {
        public static string ProductEndPoint = "products";

        [JsonProperty("name")]
        public Model.Language Name { get; set; }

        [JsonProperty("categories")]
        public List<int> Categories { get; set; }

        [JsonProperty("published")]
        public bool Published { get; set; }

        /// <summary>
        /// The store id goes in Id for put and delete; the category is the deepest level that was sent.
        /// </summary>
        public static ProductRequest fillForSave(Entity.Produto obj)
        {
            var request = new ProductRequest();
            request.Id = obj.IdNuvemShop.ToString();
            request.Name = new Model.Language { Pt = obj.Nome };
            request.Categories = new List<int>();
            // The classification is added only when it exists and already has a nonzero store id;
            // otherwise the product goes out with an empty category list, not null.
            if ((obj.Classificacao_Mercadologica?.IdNuvemShop ?? 0) != 0)
                request.Categories.Add(obj.Classificacao_Mercadologica.IdNuvemShop);
            // Visibility in the store follows the local sync flag, so a product set not to sync is
            // sent unpublished.
            request.Published = obj.SincronizarNuvemShop;
            return request;
        }
    }

    public class ProductImageRequest : Model.ModelBaseNuvemShop
    {
        public static string ImageEndPoint = "images";

        [JsonProperty("product_id")]
        public int ProductId { get; set; }

        [JsonProperty("src")]
        public string Src { get; set; }

        [JsonProperty("attachment")]
        public string Attachment { get; set; }

        [JsonProperty("filename")]
        public string Filename { get; set; }

        [JsonProperty("position")]
        public int Position { get; set; }

        /// <summary>
        /// Sends the stored picture as base64, or its URL when there are no bytes; the main photo goes first.
        /// </summary>
        public static ProductImageRequest fillForSave(Entity.Foto foto, int productId)
        {
            var request = new ProductImageRequest();
            request.Id = foto.IdNuvemShop.ToString();
            request.ProductId = productId;
            // Null and zero-length bytes both fall back to the URL, and then Attachment and
            // Filename stay null.
            if (foto.Imagem != null && foto.Imagem.Length > 0)
            {
                request.Attachment = Convert.ToBase64String(foto.Imagem);
                // The filename is always the photo Ide plus .jpg, whatever the format of the
                // bytes.
                request.Filename = foto.Ide + ".jpg";
            }
            else
                request.Src = foto.FotoUrl;
            // Only two positions are used: 1 for the main photo and 2 for every other one, so
            // several secondary photos share position 2.
            request.Position = foto.Principal ? 1 : 2;
            return request;
        }
    }

    public class CustomerRequest : Model.ModelBaseNuvemShop
    {
        public static string CustomerEndPoint = "customers";

        /// <summary>
        /// Opens the query string, so it comes before PerPage.
        /// </summary>
        public static string Page = "?page=";

        /// <summary>
        /// Left out of the JSON body by JsonIgnore, so it never reaches the request sent to the
        /// store.
        /// </summary>
        [JsonIgnore]
        public int CustomerPage { get; set; }
    }
}
