using System.Collections.Generic;
using DALCore.Tests;
using Xunit;

namespace BLL.Tests
{
    public class Filial_FotoTests
    {
        [Fact]
        public void ListsTheBranchLogosWithTheColumnsTheRecordReads()
        {
            // As EtiquetaBLL does for the carnê: the logos of the branches of the accounts.
            var rec = RecordingDatabase.recordUntilStopped(() => Filial_FotoBLL.listLogoFilialByCodigo(new List<int> { 1, 2 }));

            // The columns carry the names Filial_FotoCoreDR.buildIndex reads.
            Assert.StartsWith("SELECT Filial_FotoCoreDR.Filial AS Filial_FotoCoreDR_Filial, Filial_FotoCoreDR.Foto AS Filial_FotoCoreDR_Foto, " +
                              "Filial_FotoCoreDR.Data_Alteracao AS Filial_FotoCoreDR_Data_Alteracao FROM Filial_Foto AS Filial_FotoCoreDR WHERE ", rec.Sql);
        }
    }
}
