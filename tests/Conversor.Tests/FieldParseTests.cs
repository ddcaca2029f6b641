/*
 * Checks the converter's field parsing: a blank source field becomes zero, and a numeric one is
 * parsed as a code or a decimal.
 */
using Conversor.FacilDAL;
using Xunit;

namespace Conversor.Tests
{
    public class FieldParseTests
    {
        [Fact]
        public void BlankSourceFieldImportsAsZeroFilledOneIsParsed()
        {
            Assert.Equal(0, ProdutoFacilDAL.VerificaCampoCodigo(""));
            Assert.Equal(12, ProdutoFacilDAL.VerificaCampoCodigo("12"));
            Assert.Equal(0m, ProdutoFacilDAL.VerificaCampoDecimal(""));
            Assert.Equal(7m, EstoqueFacilDAL.VerificaCampoDecimal("7"));
        }
    }
}
