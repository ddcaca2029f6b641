using System;
using DALCore.Tests;
using Xunit;

namespace BLL.Tests
{
    public class Classificacao_MercadologicaTests
    {
        [Fact]
        public void TheFamiliesOfAGroupAreListedInTheOrderOfTheirNames()
        {
            // As Gourmet's Pedido lists the families of the chosen class, subclass and group.
            var rec = RecordingDatabase.recordUntilStopped(() => Classificacao_MercadologicaBLL.listByFamilia(1, 2, 3, Guid.NewGuid()));

            Assert.EndsWith("ORDER BY FamiliaCoreDR.Nome ASC", rec.Sql);
            Assert.Equal(3, rec.Value("@Classificacao_Mercadologica_GrupoId"));
        }
    }
}
