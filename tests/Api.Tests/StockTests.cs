/*
 * Tests the currency-rate client against the local replacement, which the constructor gives a USD
 * to BRL quote of 5. A pair with no quote is refused, with the service's text inside
 * ApiRequestException.
 */
using ApiStock;
using ApiStock.Providers;
using Xunit;

namespace Api.Tests
{
    public class StockTests
    {
        public StockTests()
        {
            Replacement.Use();
            Replacement.Stock.Quote("USD", "BRL", 5m);
        }

        private static decimal rate(string from, string to) =>
            new CurrencyExchangeProvider().getCurrencyExchangeRate(new CurrencyExchangeRateRequest { FromCurrency = from, ToCurrency = to }).CurrencyExRate.Rate;

        [Fact]
        public void ReadsTheRateOfAPair()
        {
            Assert.Equal(5m, rate("USD", "BRL"));
        }

        [Fact]
        public void UnknownPairIsRefusedWithTheServiceMessage()
        {
            var ex = Assert.Throws<ApiRequestException>(() => rate("USD", "JPY"));
            // The status is 404, and the service's message is wrapped in the client's standard
            // text.
            Assert.Equal((404, "Erro na requisição (HTTP Code 404): No quote for USD/JPY"), (ex.HTTPStatusCode, ex.Message));
        }
    }
}
