/*
 * One product entry of a tax-rule request; codIMendes and tipoCodigo are omitted from toJson
 * output when left null.
 */
using Newtonsoft.Json;

namespace ApiImendes.Requests.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ProdutosRequest
    {
        public string codigo { get; set; }
        public int? codIMendes { get; set; }
        public string descricao { get; set; }
        public string refeicao { get; set; }
        public int? tipoCodigo { get; set; }
    }
}
