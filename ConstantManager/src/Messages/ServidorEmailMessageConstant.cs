/*
 * Holds the display label for the default e-mail server option.
 */
namespace ConstantManager.Messages
{
    public class ServidorEmailMessageConstant
    {
        public const string PadraoMibevio = "Padrão do E-Trade";
    }
}
