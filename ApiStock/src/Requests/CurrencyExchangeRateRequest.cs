/*
 * Holds the currency pair to look up and the relative path of that query.
 */
using ApiStock.Models;

namespace ApiStock
{
    public class CurrencyExchangeRateRequest : ModelBaseStock
    {
        public static string exchangeRateUri = "exchange-rate";

        public string FromCurrency { get; set; }
        public string ToCurrency { get; set; }
    }
}
