/*
 * Request model that sends only the inherited MacAddress and HostName fields, which
 * fillForListGarcom sets.
 */
namespace ApiDroid.Requests
{
    public class FuncionarioRequest : BaseEntity
    {
        #region Factories
        public static FuncionarioRequest fillForListGarcom(string macAddress, string hostName)
        {
            return new FuncionarioRequest
            {
                MacAddress = macAddress,
                HostName = hostName
            };
        }
        #endregion
    }
}
