/*
 * Defines the waiter list call. Its template adds the inherited macAddress and hostName keys,
 * giving
 * "listGarcom?token={token}&droidVersion={droidVersion}&macAddress={macAddress}&hostName={hostName}".
 */
namespace ConstantManager.Requests.Ws
{
    public class FuncionarioWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/FuncionarioWS.svc/";

        public const string FunctionListGarcom = "listGarcom";

        public const string FunctionListGarcomRequest = ServiceName + FunctionListGarcom;

        public const string ListGarcomUriTemplate = FunctionListGarcom + "?" + DefaultParameters + "&" + MacAddressParameter + "={" + MacAddressParameter + "}&" + HostNameParameter + "={" + HostNameParameter + "}";
    }
}
