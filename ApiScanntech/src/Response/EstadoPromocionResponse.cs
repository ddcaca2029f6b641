/*
 * Answer to the promotion-state query; nuevasPromociones is false when the JSON omits it.
 */
using Newtonsoft.Json;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class EstadoPromocionResponse : BaseResponseScanntech
    {
        public bool nuevasPromociones { get; set; }
    }
}
