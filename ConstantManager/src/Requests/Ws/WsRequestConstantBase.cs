/*
 * Supplies the query keys shared by the Ws request classes derived from it.
 */
namespace ConstantManager.Requests.Ws
{
    public class WsRequestConstantBase
    {
        public const string TokenParameter = "token";

        public const string DroidVersionParameter = "droidVersion";

        public const string MacAddressParameter = "macAddress";

        public const string HostNameParameter = "hostName";

        /// <summary>
        /// Expands to "token={token}&amp;droidVersion={droidVersion}", the start of every derived
        /// template except checkServidor's.
        /// </summary>
        public const string DefaultParameters = TokenParameter + "={" + TokenParameter + "}&" + DroidVersionParameter + "={" + DroidVersionParameter + "}";
    }
}
