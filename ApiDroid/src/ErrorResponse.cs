/*
 * Maps a JSON object's "Error Message" key, space included, onto ErrorMessage.
 */
using Newtonsoft.Json;

namespace ApiDroid
{
    public class ErrorResponse
    {
        [JsonProperty(PropertyName = "Error Message")]
        public string ErrorMessage { get; set; }
    }
}
