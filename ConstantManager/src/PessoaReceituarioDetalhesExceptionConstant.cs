/*
 * Holds the exception text stating that the eye is required.
 */
namespace ConstantManager
{
    public class PessoaReceituarioDetalhesExceptionConstant
    {
        public const string OLHO_OBRIGATORIO = "O olho é obrigatório.";
    }
}
