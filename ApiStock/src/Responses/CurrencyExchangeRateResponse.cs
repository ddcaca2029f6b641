/*
 * Reply of the exchange-rate query: the currency pair, its rate and its date.
 */
using System;
using ApiStock.Models;

namespace ApiStock.Responses
{
    public class CurrencyExchangeRateResponse : ModelBaseStock
    {
        public CurrencyExRate CurrencyExRate { get; set; }

        /// <summary>
        /// Created up front, so CurrencyExRate is not null when the reply omits it.
        /// </summary>
        public CurrencyExchangeRateResponse()
        {
            CurrencyExRate = new CurrencyExRate();
        }
    }

    public class CurrencyExRate
    {
        public string FromCurrency { get; set; }
        public string ToCurrency { get; set; }
        public decimal Rate { get; set; }
        public DateTime Date { get; set; }
    }
}
