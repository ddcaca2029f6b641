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
        public void UnknownPairOrTokenIsRefused()
        {
            Assert.Equal(404, Assert.Throws<ApiRequestException>(() => rate("USD", "JPY")).HTTPStatusCode);
            ConnectionStockCore.get.Token = "wrong";
            try { Assert.Equal(401, Assert.Throws<ApiRequestException>(() => rate("USD", "BRL")).HTTPStatusCode); }
            finally { ConnectionStockCore.get.Token = Replacement.Stock.Token; }
        }
    }
}
