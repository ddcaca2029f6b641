using System.Reflection;
using DALCore.Databases;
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
            var rec = new RecordingDatabase();
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, rec);
            try
            {
                Assert.Throws<RecordingDatabase.Stopped>(() => ProdutoExportarBalancaBLL.listProdBalanca(new TabelaPreco()));
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }

            // Status 0 is the registered state of a live product and of its nutrition record.
            Assert.Contains("InformacaoNutricionalCoreDR.Status = @InformacaoNutricional_Status WHERE", rec.Sql);
            Assert.Contains("AND (ProdutoCoreDR.Status = @Produto_Status) ORDER BY", rec.Sql);
            Assert.Equal(0, rec.Value("@InformacaoNutricional_Status"));
            Assert.Equal(0, rec.Value("@Produto_Status"));
        }
    }
}
