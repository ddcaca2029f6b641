/*
 * The single message shown when the fingerprint scanner's memory cannot be accessed.
 */
namespace ConstantManager.Exceptions
{
    public class LeitorBiometricoExceptionConstant
    {
        public const string IMPOSSIVEL_ACESSAR_MEMORIA = "Não foi possivel acessar memoria do scanner.";
    }
}
