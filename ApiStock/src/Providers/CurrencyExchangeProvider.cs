/*
 * Builds the exchange-rate query from the request's currency pair and the shared token, then
 * passes the URI to the GET of the base Api and returns the parsed reply.
 */
using System.Text;
using ApiStock.Responses;
using ConstantManager.Requests.Stock;

namespace ApiStock.Providers
{
    public class CurrencyExchangeProvider : Api
    {
        /// <summary>
        /// Asks the service for the current rate of one currency pair.
        /// </summary>
        public CurrencyExchangeRateResponse getCurrencyExchangeRate(CurrencyExchangeRateRequest request)
        {
            var uri = new StringBuilder(CurrencyExchangeRateRequest.exchangeRateUri);
            addUriQueryParameter(uri, CurrencyExchangeRateConstant.FROM_CURRENCY, request.FromCurrency);
            addUriQueryParameter(uri, CurrencyExchangeRateConstant.TO_CURRENCY, request.ToCurrency);
            // Read from the shared settings on every call, so Token must be set before the first
            // request.
            addUriQueryParameter(uri, "token", ConnectionStockCore.get.Token);
            return requestGet<CurrencyExchangeRateResponse>(uri);
        }
    }
}
