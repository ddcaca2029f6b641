/*
 * Request body for creating or updating a product variant, plus fillForSave, which copies a local
 * product record's ids, price, stock flag, dimensions, SKU and barcode into it.
 */
using Newtonsoft.Json;

namespace ApiNuvemShop.Request
{
    public class ProductVariantRequest : Model.ModelBaseNuvemShop
    {
        [JsonProperty("image_id")]
        public int Image_Id { get; set; }

        [JsonProperty("product_id")]
        public int ProductId { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("promotional_price")]
        public int Promotional_Price { get; set; }

        [JsonProperty("stock_management")]
        public bool StockManagement { get; set; }

        [JsonProperty("stock")]
        public decimal Stock { get; set; }

        [JsonProperty("weight")]
        public decimal Weight { get; set; }

        [JsonProperty("width")]
        public decimal Width { get; set; }

        [JsonProperty("height")]
        public decimal Height { get; set; }

        [JsonProperty("depth")]
        public decimal Depth { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("barcode")]
        public string Barcode { get; set; }

        /// <summary>
        /// IdVariantNuvemShop becomes the string Id and IdNuvemShop the ProductId that
        /// ProductVariantProvider puts in the URI path. Fields left unset here, such as Stock,
        /// Image_Id and Promotional_Price, are still written as zero by ToJson because they are
        /// value types.
        /// </summary>
        public static ProductVariantRequest fillForSave(Entity.Produto obj)
        {
            var request = new ProductVariantRequest();

            request.Id = obj.IdVariantNuvemShop.ToString();
            request.ProductId = obj.IdNuvemShop;
            request.Price = obj.Produto_Preco1.Preco;
            request.StockManagement = obj.Controlar_Estoque;
            request.Weight = obj.Peso_Liquido;
            request.Width = obj.Largura;
            request.Height = obj.Altura;
            request.Depth = obj.Comprimento;
            request.Sku = obj.getCodigo_PadraoFilial;
            request.Barcode = obj.Codigo_EAN;

            return request;
        }

        /// <summary>
        /// Path segment that ProductVariantProvider appends after the product id.
        /// </summary>
        public static string VariantEndPoint = "variants";
    }
}
