/*
 * Declares the WCF contract for a movimento, every operation an HTTP GET whose arguments all
 * arrive as URL text and whose string result reaches the client as one JSON string literal. Reads
 * fetch a movimento by table number or by ide, and a single item by ideMovimentoProduto. Writes
 * add items, add or remove adicionais and combinados, cancel items, attach notes, print, mark a
 * table for conferência and link comandas to tables. Most writes carry macAddress and hostName
 * after the ids, and the item operations name the movimento and the item by ide.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface IMovimentoWS
    {
        /// <summary>
        /// numeroMesa reaches MovimentoWS as text and is parsed with toInt.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.GetMovimentoByMesaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string getMovimentoByMesa(string token, string droidVersion, string numeroMesa);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.GetMovimentoByIdeUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string getMovimentoByIde(string token, string droidVersion, string ideMovimento);

        /// <summary>
        /// The first item needs the table number, the number of people, ideMesaAssociada and qtde,
        /// and has no ideMovimento; addDemaisItens below identifies the movimento by ideMovimento
        /// instead.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.AddPrimeiroItemUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string addPrimeiroItem(string token, string droidVersion, string numeroMesa, string codProduto, string ideVendedor, string qtde, string qtdePessoasNaMesa, string ideMesaAssociada, string ideFuncionario, string macAddress, string hostName);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.AddDemaisItensUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string addDemaisItens(string token, string droidVersion, string ideMovimento, string ideVendedor, string codProduto, string qtde, string ideFuncionario, string macAddress, string hostName);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.GetMovimentoProdutoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string getMovimentoProduto(string token, string droidVersion, string ideMovimentoProduto);

        /// <summary>
        /// Shares ideMovimentoProduto and tipoAdicional with incluirAdicional but has none of its
        /// quantity, observation, macAddress or hostName arguments.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.ValidIncluirAdicionalUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string validIncluirAdicional(string token, string droidVersion, string ideMovimentoProduto, string tipoAdicional);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.IncluirAdicionalUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string incluirAdicional(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string codProduto, string ideVendedor, string tipoAdicional, string qtdeAdicional, string obsAdicional, string macAddress, string hostName);

        /// <summary>
        /// incluirCombinado has no quantity argument, unlike addDemaisItens and incluirAdicional.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.IncluirCombinadoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string incluirCombinado(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string codProduto, string ideVendedor, string macAddress, string hostName);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.CancelarItemUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string cancelarItem(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string ideFuncionario, string macAddress, string hostName);

        /// <summary>
        /// MovimentoWS routes this call to removerAdicionalOuCombinadoWS, with ideMovProdAdicional
        /// naming the entry inside the item given by ideMovimentoProduto.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.RemoverAdicionalUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string removerAdicional(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string ideMovProdAdicional, string macAddress, string hostName);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.IncluirObsItemUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string incluirObsItem(string token, string droidVersion, string ideMovimento, string ideMovimentoProduto, string obsItem, string macAddress, string hostName);

        /// <summary>
        /// The two print calls take no macAddress or hostName; printItemAfterSelecao works on one
        /// item and printItensAfterLeavingMesa on a whole movimento.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.PrintItemAfterSelecaoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string printItemAfterSelecao(string token, string droidVersion, string ideMovimentoProduto, string ideFuncionario);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.PrintItensAfterLeavingMesaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string printItensAfterLeavingMesa(string token, string droidVersion, string ideMovimento);

        /// <summary>
        /// MovimentoWS uses ideVendedor both as its own argument and inside the ParameterWS.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.SetMesaConferenciaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string setMesaConferencia(string token, string droidVersion, string numeroMesa, string ideVendedor);

        /// <summary>
        /// Comandas and tables are linked by their numbers, not by ide; disconnecting needs only
        /// numeroComanda.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.ConnectComandaMesaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string connectComandaMesa(string token, string droidVersion, string numeroComanda, string numeroMesa);

        [OperationContract]
        [WebGet(UriTemplate = MovimentoWsRequestConstant.DisconnectComandaMesaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string disconnectComandaMesa(string token, string droidVersion, string numeroComanda);
    }
}
