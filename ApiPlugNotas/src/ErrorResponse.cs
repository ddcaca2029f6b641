/*
 * Shape of a JSON error body, turned into one message text for ApiRequestException.
 */
using Util.Extensions;
using ApiPlugNotas.Entities;

namespace ApiPlugNotas
{
    public class ErrorResponse
    {
        public Error error { get; set; }

        /// <summary>
        /// Joins error.message, then ". " and campo when isNotEmpty holds, then ". key:value" for
        /// each fields entry: message "X", campo "Y" and fields {a:1} give "X. Y. a:1". Needs
        /// error, its data and fields to be set.
        /// </summary>
        public string getMessageError()
        {
            string retorno = this.error.message;
            retorno += this.error.data.campo.isNotEmpty() == true ? (". " + this.error.data.campo) : string.Empty;
            foreach (var item in this.error.data.fields)
            {
                retorno += ". " + item.Key + ":" + item.Value;
            }

            return retorno;
        }
    }
}
