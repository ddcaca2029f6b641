/*
 * Holds the message for a TEF library that could not be initialized.
 */
namespace ConstantManager.Exceptions
{
    public class TefExceptionConstant
    {
        public const string BibliotecaNaoInicializada = "Não foi possível inicializar a biblioteca";
    }
}
