/*
 * Checks that the sales totaliser, filtered by record creation date over August 2024, binds
 * @Movimento_DataFN on 31 August but later than 23:00. Records created during the last day
 * therefore still fall inside the range.
 */
using System;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Util.Enumerators;
using Xunit;

namespace BLL.Tests
{
    public class RelTotalizadorVendasTests
    {
        [Fact]
        public void CreationDateRangeTakesInTheWholeLastDay()
        {
            var parameter = new RelTotalizadorVendaParameter(new Filial { Codigo = 1 }, new DateRange(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31))) { TipoData = TipoData.CriacaoRegistro };
            var rec = RecordingDatabase.recordUntilStopped(() => RelTotalizadorVendasBLL.list(parameter));

            Assert.Equal(new DateTime(2024, 8, 31), ((DateTime)rec.Value("@Movimento_DataFN")).Date);
            Assert.True(((DateTime)rec.Value("@Movimento_DataFN")).TimeOfDay > TimeSpan.FromHours(23));
        }
    }
}
