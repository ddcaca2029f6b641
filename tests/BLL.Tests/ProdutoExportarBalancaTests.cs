/*
 * Checks that the query ProdutoExportarBalancaBLL.listProdBalanca builds for the scale export
 * joins nutrition records on their status and keeps only products with status 0, as captured by
 * RecordingDatabase.
 */
using DALCore.Tests;
using Entity;
using Xunit;

namespace BLL.Tests
{
    public class ProdutoExportarBalancaTests
    {
        [Fact]
        public void ExportListsTheRegisteredProductsAndNutritionRecords()
        {
            var rec = RecordingDatabase.recordUntilStopped(() => ProdutoExportarBalancaBLL.listProdBalanca(new TabelaPreco()));

            // Status 0 is the registered state of a live product and of its nutrition record.
            Assert.Contains("InformacaoNutricionalCoreDR.Status = @InformacaoNutricional_Status WHERE", rec.Sql);
            // The product status test sits in the WHERE just before ORDER BY, while the nutrition
            // status is part of the join condition.
            Assert.Contains("AND (ProdutoCoreDR.Status = @Produto_Status) ORDER BY", rec.Sql);
            Assert.Equal(0, rec.Value("@InformacaoNutricional_Status"));
            Assert.Equal(0, rec.Value("@Produto_Status"));
        }
    }
}
