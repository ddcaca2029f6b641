/*
 * Creates, updates and deletes products. Each method joins the base URL, the connected user's id
 * and the products endpoint, adds the product Id for update and delete, and hands the URI to the
 * Api request helpers, which return a ProductResponse.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using System.Text;

namespace ApiNuvemShop.Provider
{
    public class ProductProvider : Api
    {
        public ProductResponse postProduct(ProductRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);

            return requestPost<ProductResponse, ProductRequest>(uri, request);
        }

        public ProductResponse putProduct(ProductRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            // request.Id is appended as-is, since the model base already stores it as a string.
            addUriPath(uri, request.Id);

            return requestPut<ProductResponse, ProductRequest>(uri, request);
        }

        public ProductResponse deleteProduct(ProductRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            addUriPath(uri, request.Id);

            // The product is identified by the path alone; no body is sent.
            return requestDelete<ProductResponse>(uri);
        }
    }
}
