/*
 * Holds the message reporting that a contact is referenced by a movement as its receiver.
 */
namespace ConstantManager.Exceptions
{
    public class CliForContatoExceptionConstant
    {
        public const string RECEBEDOR_RELACIONADO_EM_MOVIMENTO = "Contato está relacionado a um movimento como Recebedor.";
    }
}
