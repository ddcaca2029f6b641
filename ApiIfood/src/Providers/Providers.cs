/*
 * Clients for the iFood endpoints, one class per resource, all inheriting the request helpers of
 * API. Every method starts a StringBuilder from a static path, appends segments with
 * addUriPathParameter, and makes one call whose reply is read into the named response type. Paths
 * for merchant-scoped resources come from the request classes, which read the merchant path from
 * ConnectionIfoodCore.get each time they are accessed.
 */
using System.Collections.Generic;
using System.Text;
using ApiIfood.Enums;
using ApiIfood.Requests;
using ApiIfood.Responses;

namespace ApiIfood.Providers
{
    public class TokenProvider : API
    {
        /// <summary>
        /// The credentials go as query parameters of the token call.
        /// </summary>
        public TokenResponse postCredencias(TokenRequest token)
        {
            StringBuilder uri = new StringBuilder(TokenRequest.tokenUri);
            // addRequestParameters builds the query from the token request under the
            // POST_CREDENCIAIS_FOR_TOKEN kind.
            addRequestParameters(uri, REQUEST_TYPE.POST_CREDENCIAIS_FOR_TOKEN, token);
            // The body is null because everything was already placed in the URI.
            return requestPost<TokenResponse, TokenRequest>(uri, null);
        }
    }

    public class OrderProvider : API
    {
        public static string orderUri = "orders";

        /// <summary>
        /// Builds orders/{correlationId} and adds endPoint as one more segment when it is given; a
        /// null endPoint adds nothing. For example, postDispatch("abc") yields orders, abc, then
        /// statuses/dispatch as a single appended string.
        /// </summary>
        private StringBuilder uri(string correlationId, string endPoint = null)
        {
            var uri = new StringBuilder(orderUri);
            addUriPathParameter(uri, correlationId);
            if (endPoint != null) addUriPathParameter(uri, endPoint);
            return uri;
        }

        public OrderResponse get(string correlationId) => requestGet<OrderResponse>(uri(correlationId));

        /// <summary>
        /// Each status change is a bodiless POST to its own statuses sub-path. The four methods
        /// differ only in the last segment, and each reply is read as an OrderResponse.
        /// </summary>
        public OrderResponse postIntegration(string correlationId) => requestPost<OrderResponse, OrderResponse>(uri(correlationId, "statuses/integration"), null);

        public OrderResponse postConfirmation(string correlationId) => requestPost<OrderResponse, OrderResponse>(uri(correlationId, "statuses/confirmation"), null);

        public OrderResponse postDispatch(string correlationId) => requestPost<OrderResponse, OrderResponse>(uri(correlationId, "statuses/dispatch"), null);

        public OrderResponse postReadyToDeliver(string correlationId) => requestPost<OrderResponse, OrderResponse>(uri(correlationId, "statuses/readyToDeliver"), null);
    }

    public class CancellationProvider : API
    {
        public CancellationResponse postCancellationRequest(CancellationRequest request, string reference)
        {
            StringBuilder uri = new StringBuilder(CancellationRequest.cancellationUri);
            // The order is addressed here by the reference passed in, giving
            // orders/{reference}/requestCancellation, with the reason and code in the body.
            addUriPathParameter(uri, reference);
            addUriPathParameter(uri, CancellationRequest.cancellationEndPoint);
            return requestPost<CancellationResponse, CancellationRequest>(uri, request);
        }
    }

    public class MerchantProvider : API
    {
        public MerchantResponse putMerchantStatus(MerchantRequest request)
        {
            // The status path sits under the merchant path from the settings, so no id segment is
            // added; the request carries the new status and reason.
            return requestPut<MerchantResponse, MerchantRequest>(new StringBuilder(MerchantRequest.statusUri), request);
        }
    }

    public class CategoriaProvider : API
    {
        public List<CategoriaResponse> listCategoria() => requestGetList<CategoriaResponse>(new StringBuilder(CategoriaRequest.categoriaUri));

        public CategoriaResponse postCategoria(CategoriaRequest request) => requestPost<CategoriaResponse, CategoriaRequest>(new StringBuilder(CategoriaRequest.categoriaUri), request);

        /// <summary>
        /// The category is addressed by its external code.
        /// </summary>
        public CategoriaResponse putCategoria(CategoriaRequest request)
        {
            StringBuilder uri = new StringBuilder(CategoriaRequest.categoriaUri);
            // The path segment and the body's externalCode come from the same field, so the two
            // always agree.
            addUriPathParameter(uri, request.externalCode);
            return requestPut<CategoriaResponse, CategoriaRequest>(uri, request);
        }

        /// <summary>
        /// One category by its iFood id, with its skus.
        /// </summary>
        public CategoriaResponse listItensByCategoria(string categoryId)
        {
            StringBuilder uri = new StringBuilder(CategoriaRequest.categoriaUri);
            addUriPathParameter(uri, categoryId);
            return requestGet<CategoriaResponse>(uri);
        }
    }

    public class ProdutoProvider : API
    {
        public ProdutoResponse postProduto(ProdutoRequest request) => requestPost<ProdutoResponse, ProdutoRequest>(new StringBuilder(ProdutoRequest.produtoUri), request);

        public ProdutoResponse patchProduto(ProdutoRequest request, string codigoProduto)
        {
            StringBuilder uri = new StringBuilder(ProdutoRequest.produtoUri);
            addUriPathParameter(uri, codigoProduto);
            return requestPatch<ProdutoResponse, ProdutoRequest>(uri, request);
        }

        public ProdutoResponse patchStatusProduto(ProdutoRequest request, string codigoProduto)
        {
            StringBuilder uri = new StringBuilder(ProdutoRequest.produtoUri);
            addUriPathParameter(uri, codigoProduto);
            // Same path as patchProduto plus a status segment, giving skus/{code}/status.
            addUriPathParameter(uri, ProdutoRequest.statusEndPoint);
            return requestPatch<ProdutoResponse, ProdutoRequest>(uri, request);
        }
    }

    public class OptionGroupProvider : API
    {
        public OptionGroupResponse postOptionGroup(OptionGroupRequest request) => requestPost<OptionGroupResponse, OptionGroupRequest>(new StringBuilder(OptionGroupRequest.optionGroupUri), request);

        public OptionGroupResponse putOptionGroup(OptionGroupRequest request, string externalCode)
        {
            StringBuilder uri = new StringBuilder(OptionGroupRequest.optionGroupUri);
            // Option groups are addressed by externalCode; for groups built by OptionGroupRequest,
            // this is the classification Ide as text.
            addUriPathParameter(uri, externalCode);
            return requestPut<OptionGroupResponse, OptionGroupRequest>(uri, request);
        }

        /// <summary>
        /// The option groups linked to a main product, given by its iFood id, with their options.
        /// </summary>
        public List<OptionGroupResponse> listOptionGroups(string idProdutoPai)
        {
            // The path starts from the skus path, not from option-groups: it becomes
            // skus/{idProdutoPai}/option-groups, reusing the link segment from
            // OptionGroupLinkWithPaiRequest.
            StringBuilder uri = new StringBuilder(ProdutoRequest.produtoUri);
            addUriPathParameter(uri, idProdutoPai);
            addUriPathParameter(uri, OptionGroupLinkWithPaiRequest.linkEndPoint);
            return requestGetList<OptionGroupResponse>(uri);
        }
    }
}
