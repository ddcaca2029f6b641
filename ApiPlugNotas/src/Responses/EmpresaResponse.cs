/*
 * Company reply; cpfCnpj stays an empty string when the body lacks it.
 */
namespace ApiPlugNotas.Responses
{
    public class EmpresaResponse : BaseResponse
    {
        public string cpfCnpj { get; set; }

        public EmpresaResponse()
        {
            cpfCnpj = string.Empty;
        }
    }
}
