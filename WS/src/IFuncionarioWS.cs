/*
 * Declares the WCF GET contract behind FuncionarioWS.listGarcom, where macAddress and hostName
 * travel in the URL alongside token and droidVersion.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface IFuncionarioWS
    {
        [OperationContract]
        [WebGet(UriTemplate = FuncionarioWsRequestConstant.ListGarcomUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listGarcom(string token, string droidVersion, string macAddress, string hostName);
    }
}
