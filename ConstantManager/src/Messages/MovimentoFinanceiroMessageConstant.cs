/*
 * One progress text shown while a customer's credit is checked on the server.
 */
namespace ConstantManager.Messages
{
    public class MovimentoFinanceiroMessageConstant
    {
        public const string VERIFICANDO_CREDITO_SERVIDOR = "Verificando as informações de crédito do cliente no servidor...";
    }
}
