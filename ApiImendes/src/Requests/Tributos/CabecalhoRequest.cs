/*
 * Header of a tax-rule request. Only contribuinte is nullable, so under TributosRequest.toJson a
 * null contribuinte is omitted while unset int fields are written as 0.
 */
using Newtonsoft.Json;

namespace ApiImendes.Requests.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CabecalhoRequest
    {
        public string cnpj { get; set; }
        public string cnae { get; set; }
        public int crt { get; set; }
        public string regimeEspecial { get; set; }
        public int codFaixa { get; set; }
        public string regimeTrib { get; set; }
        public int amb { get; set; }
        public int? contribuinte { get; set; }
    }
}
