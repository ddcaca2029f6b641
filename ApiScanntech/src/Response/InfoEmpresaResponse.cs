/*
 * Holds the description of the company that authored a promotion.
 */
using Newtonsoft.Json;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class InfoEmpresaResponse
    {
        public string descripcion { get; set; }
    }
}
