/*
 * Wraps the item list of a promotion's conditions or benefits; items stays null when the JSON
 * omits it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class CondicioneBenficioResponse
    {
        public List<ItemCondicioneBenficioResponse> items { get; set; }
    }
}
