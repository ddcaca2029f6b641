/*
 * Default currency as an ISO 4217 code, here the Brazilian real.
 */
namespace ConstantManager.Messages
{
    public class MoedaMessageConstant
    {
        public const string CURRENCY_DEFAULT = "BRL";
    }
}
