/*
 * Holds the wait message shown while an address lookup runs.
 */
namespace ConstantManager.Messages
{
    public class BuscaCepMessageConstant
    {
        public const string BUSCANDO_ENDERECO = "Buscando endereço. Aguarde...";
    }
}
