/*
 * Creates, updates and deletes categories. Each method builds the URI from the base URL, the
 * connected user's id and the categories endpoint, adds the category id for update or delete, and
 * passes the URI to the matching Api request helper.
 */
using ApiNuvemShop.Request;
using ApiNuvemShop.Response;
using System.Text;

namespace ApiNuvemShop.Provider
{
    public class CategoryProvider : Api
    {
        public CategoryResponse postCategory(CategoryRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, CategoryRequest.CategoryEndPoint);

            return requestPost<CategoryResponse, CategoryRequest>(uri, request);
        }

        public CategoryResponse putCategory(CategoryRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, CategoryRequest.CategoryEndPoint);
            // putCategory and deleteCategory need request.Id set, because it becomes the last path
            // segment.
            addUriPath(uri, request.Id);

            return requestPut<CategoryResponse, CategoryRequest>(uri, request);
        }

        public CategoryResponse deleteCategory(CategoryRequest request)
        {
            StringBuilder uri = new StringBuilder(URL);
            addUriPath(uri, ConnectionNuvemShopCore.get.UserId);
            addUriPath(uri, CategoryRequest.CategoryEndPoint);
            addUriPath(uri, request.Id.ToString());

            // Only the URI is sent; the request's other fields play no part in deletion.
            return requestDelete<CategoryResponse>(uri);
        }
    }
}
