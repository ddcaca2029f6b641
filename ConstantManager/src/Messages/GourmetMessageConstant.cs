/*
 * Holds one success text confirming that the cover charge was turned off.
 */
namespace ConstantManager.Messages
{
    public class GourmetMessageConstant
    {
        public const string COUVERT_DESABILITADO_COM_SUCESSO = "A cobrança de couvert foi desabilitada com sucesso!";
    }
}
