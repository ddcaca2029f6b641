/*
 * City lookup input; cidadeUri fixes the environment from Api.URL on first use.
 */
namespace ApiPlugNotas.Requests
{
    public class CidadeRequest : Models.BaseEntity
    {
        public static string cidadeUri = Api.URL + "nfse/cidades";

        public string codigoIbge { get; set; }
    }
}
