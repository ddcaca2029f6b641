/*
 * Creates and updates variants of a product. The URI nests the variants endpoint under products
 * and request.ProductId, and appends the variant Id for updates.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using System.Text;


namespace ApiNuvemShop.Provider
{
    public class ProductVariantProvider : Api
    {
        public ProductVariantResponse postVariant(ProductVariantRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            addUriPath(uri, request.ProductId.ToString());
            addUriPath(uri, ProductVariantRequest.VariantEndPoint);

            return requestPost<ProductVariantResponse, ProductVariantRequest>(uri, request);
        }

        public ProductVariantResponse putVariant(ProductVariantRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            addUriPath(uri, request.ProductId.ToString());
            addUriPath(uri, ProductVariantRequest.VariantEndPoint);
            // Both ProductId and Id must be filled for the path to name the variant being updated.
            addUriPath(uri, request.Id);

            return requestPut<ProductVariantResponse, ProductVariantRequest>(uri, request);
        }
    }
}
