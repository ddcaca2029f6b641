/*
 * Client calls for the classification levels classe, subclasse, grupo and familia, plus their
 * products, all on the ClassificacaoMercadologicaWS service. Every method appends its operation
 * name to Api.URL in a StringBuilder. It passes that builder, a RequestType and the request to
 * addRequestParameters, and then returns request's result typed as
 * ClassificacaoMercadologicaResponseDroid. The request objects come from the fill factories of
 * ClassificacaoMercadologicaRequest, each of which sets only the ids its level needs.
 */
using ApiDroid.Requests;
using ApiDroid.Responses;
using System.Text;

namespace ApiDroid.Providers
{
    public class ClassificacaoMercadologicaProvider : Api
    {
        #region Constructor
        public ClassificacaoMercadologicaProvider() : base() { }
        #endregion

        #region Public Methods
        public ClassificacaoMercadologicaResponseDroid listClasse(ClassificacaoMercadologicaRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ClassificacaoMercadologicaWS.svc/listClasse");

            // Each method pairs exactly one operation path with one RequestType value; changing
            // one without the other sends mismatched parameters for that endpoint.
            addRequestParameters(requestUri, RequestType.LIST_CLASSE, obj);

            return request<ClassificacaoMercadologicaResponseDroid>(requestUri);
        }

        public ClassificacaoMercadologicaResponseDroid listSubclasse(ClassificacaoMercadologicaRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ClassificacaoMercadologicaWS.svc/listSubclasse");

            addRequestParameters(requestUri, RequestType.LIST_SUBCLASSE, obj);

            return request<ClassificacaoMercadologicaResponseDroid>(requestUri);
        }

        public ClassificacaoMercadologicaResponseDroid listGrupo(ClassificacaoMercadologicaRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ClassificacaoMercadologicaWS.svc/listGrupo");

            addRequestParameters(requestUri, RequestType.LIST_GRUPO, obj);

            return request<ClassificacaoMercadologicaResponseDroid>(requestUri);
        }

        public ClassificacaoMercadologicaResponseDroid listFamilia(ClassificacaoMercadologicaRequest obj)
        {
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ClassificacaoMercadologicaWS.svc/listFamilia");

            addRequestParameters(requestUri, RequestType.LIST_FAMILIA, obj);

            return request<ClassificacaoMercadologicaResponseDroid>(requestUri);
        }

        public ClassificacaoMercadologicaResponseDroid listProduto(ClassificacaoMercadologicaRequest obj)
        {
            // The service path is listProdutoByClassificacaoMercadologica, which differs from this
            // method's name.
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ClassificacaoMercadologicaWS.svc/listProdutoByClassificacaoMercadologica");

            addRequestParameters(requestUri, RequestType.LIST_PRODUTO, obj);

            return request<ClassificacaoMercadologicaResponseDroid>(requestUri);
        }

        public ClassificacaoMercadologicaResponseDroid getClassificacaoMercadologica(ClassificacaoMercadologicaRequest obj)
        {
            // All six calls return the same response type, so the caller decides which of its
            // members the call filled.
            StringBuilder requestUri = new StringBuilder(Api.URL + "/ClassificacaoMercadologicaWS.svc/getClassificacaoMercadologica");

            addRequestParameters(requestUri, RequestType.GET_CLASS_MERCAD, obj);

            return request<ClassificacaoMercadologicaResponseDroid>(requestUri);
        }

        #endregion
    }
}
