/*
 * Address record whose property names match the JSON fields of the ViaCEP postal-code lookup
 * service, and getUrl builds that service's request URL for a given code.
 */
namespace Entity.BuscaCep
{
    public class Endereco
    {
        /// <summary>
        /// The cep argument is inserted into the path as given, so any cleanup or validation of the
        /// code must happen before this call.
        /// </summary>
        public static string getUrl(string cep) => "http://viacep.com.br/ws/" + cep + "/json/";
        public string cep { get; set; }
        public string logradouro { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string localidade { get; set; }
        public string uf { get; set; }
        public string unidade { get; set; }
        public string ibge { get; set; }
        public string gia { get; set; }
        public bool erro { get; set; }
    }


}
