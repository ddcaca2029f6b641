/*
 * Holds an article named in a promotion's conditions or benefits, by name and barcode.
 */
using Newtonsoft.Json;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class ArticuloResponse
    {
        public string nombre { get; set; }
        public string codigoBarras { get; set; }
    }
}
