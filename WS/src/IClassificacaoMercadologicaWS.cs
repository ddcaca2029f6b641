/*
 * Declares the WCF GET contract for the classificação mercadológica levels classe, subclasse,
 * grupo and família. Each list call takes the ids of every level above the one it lists, plus
 * ideClassMercad. getClassificacaoMercadologica takes all four level ids instead, and
 * listProdutoByClassificacaoMercadologica lists products under an ideClassMercad.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface IClassificacaoMercadologicaWS
    {
        /// <summary>
        /// The UriTemplate must be a compile-time constant, as every attribute argument is, and its
        /// variables must match these parameter names, or WCF rejects the contract when the service
        /// opens, so renaming a parameter means renaming it in the template constant too.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = ClassificacaoMercadologicaWsRequestConstant.ListClasseUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listClasse(string token, string droidVersion);

        [OperationContract]
        [WebGet(UriTemplate = ClassificacaoMercadologicaWsRequestConstant.ListSubclasseUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listSubclasse(string token, string droidVersion, string idClasse, string ideClassMercad);

        [OperationContract]
        [WebGet(UriTemplate = ClassificacaoMercadologicaWsRequestConstant.ListGrupoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listGrupo(string token, string droidVersion, string idClasse, string idSubclasse, string ideClassMercad);

        [OperationContract]
        [WebGet(UriTemplate = ClassificacaoMercadologicaWsRequestConstant.ListFamiliaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listFamilia(string token, string droidVersion, string idClasse, string idSubclasse, string idGrupo, string ideClassMercad);

        [OperationContract]
        [WebGet(UriTemplate = ClassificacaoMercadologicaWsRequestConstant.ListProdutoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listProdutoByClassificacaoMercadologica(string token, string droidVersion, string ideClassMercad, string combinado);

        [OperationContract]
        [WebGet(UriTemplate = ClassificacaoMercadologicaWsRequestConstant.GetClassMercadUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string getClassificacaoMercadologica(string token, string droidVersion, string idClasse, string idSubclasse, string idGrupo, string idFamilia);
    }
}
