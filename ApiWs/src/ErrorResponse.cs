using Newtonsoft.Json;

namespace ApiWs
{
    /// <summary>
    /// Entidade que pode ser utilizada pra identificar as respostas de erro da API
    /// </summary>
    public class ErrorResponse
    {
        /// <summary>
        /// Mensagem de erro
        /// </summary>
        [JsonProperty(PropertyName = "Error Message")]
        public string ErrorMessage { get; set; }
    }
}
