/*
 * Adds, updates and deletes a product's images. Images sit under their product, so each URI runs
 * base URL, user id, products endpoint, request.ProductId and images endpoint. Update and delete
 * also append the image Id. The built URI goes to the Api post, put or delete helper.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using System.Text;

namespace ApiNuvemShop.Provider
{
    public class ProductImageProvider : Api
    {
        public ProductImageResponse postImage(ProductImageRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            addUriPath(uri, request.ProductId.ToString());
            addUriPath(uri, ProductImageRequest.ImageEndPoint);

            // ProductId must be set even on create, since it places the image under its product.
            return requestPost<ProductImageResponse, ProductImageRequest>(uri, request);
        }

        public ProductImageResponse putImage(ProductImageRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            addUriPath(uri, request.ProductId.ToString());
            addUriPath(uri, ProductImageRequest.ImageEndPoint);
            addUriPath(uri, request.Id);

            return requestPut<ProductImageResponse, ProductImageRequest>(uri, request);
        }

        public ProductImageResponse deleteImage(ProductImageRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, ProductRequest.ProductEndPoint);
            addUriPath(uri, request.ProductId.ToString());
            addUriPath(uri, ProductImageRequest.ImageEndPoint);        
            // Delete sends no body; the request only supplies ProductId and Id for the path.
            addUriPath(uri, request.Id);

            return requestDelete<ProductImageResponse>(uri);
        }
    }
}
