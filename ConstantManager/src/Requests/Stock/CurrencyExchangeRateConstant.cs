/*
 * Holds the snake_case query keys that name the source and target currency.
 */
namespace ConstantManager.Requests.Stock
{
    public class CurrencyExchangeRateConstant
    {
        public const string FROM_CURRENCY = "from_currency";

        public const string TO_CURRENCY = "to_currency";
    }
}
