using Entity;
using Xunit;

namespace BLL.Tests
{
    public class ProdutoEanTests
    {
        // GS1 check digit: from the right, digits weighted 3, 1, 3, ...; the digit tops the sum up
        // to a multiple of ten.
        [Fact]
        public void CheckDigitOfEan()
        {
            Assert.Equal(7, ProdutoBLL.digitoEan("789100031550"));
        }

        [Theory]
        [InlineData("7891000315507", true)]
        [InlineData("7891000315508", false)]
        [InlineData("9638507", false)]
        public void ValidEanHasAnAcceptedLengthAndItsCheckDigit(string ean, bool valido)
        {
            Assert.Equal(valido, ProdutoBLL.isValidEan(ean));
        }
    }
}
