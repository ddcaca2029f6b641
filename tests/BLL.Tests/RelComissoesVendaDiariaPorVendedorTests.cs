/*
 * Checks that a commission report filtered by typing date widens the range's end to the last
 * moment of its final day.
 */
using System;
using BLL.Reports.ComercialRelatorioBLL.ComissaoRelatorioBLL;
using DALCore.Tests;
using Entity;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;
using Util.Collections;
using Util.Enumerators;
using Xunit;

namespace BLL.Tests
{
    public class RelComissoesVendaDiariaPorVendedorTests
    {
        [Fact]
        public void TypingDateRangeTakesInTheWholeLastDay()
        {
            // TipoData.DIGITACAO selects the typing date, and the range runs from 1 to 31 August
            // 2024.
            var parameter = new RelComissaoVendaDiariaPorVendedorParameter(new Filial { Codigo = 1 },
                new DateRange(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31)), new Funcionario(), TipoData.DIGITACAO);
            var rec = RecordingDatabase.recordUntilStopped(() => RelComissoesVendaDiariaPorVendedorBLL.list(parameter));

            // The end stays on 31 August rather than moving to 1 September.
            Assert.Equal(new DateTime(2024, 8, 31), ((DateTime)rec.Value("@Movimento_DataFN")).Date);
            // A time after 23:00, for example 23:59:59, takes in the sales typed late on the 31st
            // that midnight would miss.
            Assert.True(((DateTime)rec.Value("@Movimento_DataFN")).TimeOfDay > TimeSpan.FromHours(23));
        }
    }
}
