/*
 * Links or unlinks items to a category identified by its external code. Both methods build a
 * category URI and post a CategoriaLinkRequest through the inherited requestPost helper, and
 * differ only in the final path segment.
 */
using ApiIfood.Requests;
using ApiIfood.Responses;
using System;
using System.Text;

namespace ApiIfood.Providers
{
    public class CategoriaLinkProvider : API
    {
        public CategoriaLinkProvider()
        {

        }

        public CategoriaLinkResponse postCategoriaLink(CategoriaLinkRequest categoria, String categoryExternalCode)
        {
            StringBuilder uri = new StringBuilder(CategoriaRequest.categoriaUri);
            // The external code is added before the link segment, so the path ends with the code
            // and then the link segment; swapping these calls changes the target.
            addUriPathParameter(uri, categoryExternalCode);
            addUriPathParameter(uri, ProdutoRequest.linkEndPoint);
            return requestPost<CategoriaLinkResponse, CategoriaLinkRequest>(uri, categoria);
        }

        public CategoriaLinkResponse postCategoriaUnlink(CategoriaLinkRequest categoria, String categoryExternalCode)
        {
            StringBuilder uri = new StringBuilder(CategoriaRequest.categoriaUri);
            addUriPathParameter(uri, categoryExternalCode);
            addUriPathParameter(uri, ProdutoRequest.unlinkEndPoint);
            return requestPost<CategoriaLinkResponse, CategoriaLinkRequest>(uri, categoria);
        }

    }
}
