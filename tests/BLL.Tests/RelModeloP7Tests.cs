/*
 * Captures the query RelModeloP7BLL.list builds for the stock book as of 30 April 2024. Related
 * movement lines and compositions are left-joined, so products without them stay in the result.
 * Movements are taken from the following day onward.
 */
using System;
using System.Collections.Generic;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Estoque;
using Xunit;

namespace BLL.Tests
{
    public class RelModeloP7Tests
    {
        [Fact]
        public void KeepsProductsWithoutARelatedMovementAndTakesBackOnlyTheMovementsAfterTheChosenDay()
        {
            var parameter = new RelModeloP7Parameter(new Filial { Codigo = 2 }, new DateTime(2024, 4, 30), new TabelaPreco { Ide = Guid.NewGuid() }, new List<ClasseImposto>(), false, false, 0, false);
            var rec = RecordingDatabase.recordUntilStopped(() => RelModeloP7BLL.list(parameter));

            Assert.Contains("LEFT JOIN Movimento_Produto AS Movimento_ProdutoCoreDRrelacionado ON", rec.Sql);
            Assert.Contains("LEFT JOIN ProdutoComposicao AS ProdutoComposicaoCoreDR ON", rec.Sql);
            // The range is compared by date, so it starts on the day after the chosen one.
            Assert.Equal(new DateTime(2024, 5, 1), ((DateTime)rec.Value("@Movimento_DataIN")).Date);
        }
    }
}
