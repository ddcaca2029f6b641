/*
 * IPI data for a response group: entry and exit CST codes, the rate held as a double, plus codenq
 * and ex.
 */
using Newtonsoft.Json;

namespace ApiImendes.Responses.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class IpiResponse
    {
        public string cstEnt { get; set; }
        public string cstSai { get; set; }
        public double aliqIPI { get; set; }
        public string codenq { get; set; }
        public string ex { get; set; }
    }
}
