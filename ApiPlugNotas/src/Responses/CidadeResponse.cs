/*
 * City data parsed from JSON; the int and bool members keep 0 or false when the JSON omits them or
 * gives null.
 */
namespace ApiPlugNotas.Responses
{
    public class CidadeResponse : BaseResponse
    {
        public int id { get; set; }
        public string nome { get; set; }
        public string uf { get; set; }
        public string padrao { get; set; }
        public bool certificado { get; set; }
        public bool multiservicos { get; set; }
        public bool login { get; set; }
        public bool senha { get; set; }
    }
}
