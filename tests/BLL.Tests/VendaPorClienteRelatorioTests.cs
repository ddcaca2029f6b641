/*
 * Checks the ORDER BY of the SQL that the sales-by-customer report sends for branch 2 in June
 * 2024, captured by running the listing under RecordingDatabase.recordUntilStopped, which keeps
 * the command text.
 */
using System;
using BLL.Reports.ComercialRelatorioBLL.VendaPorClienteRelatorioBLL;
using DALCore.Tests;
using Entity;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorClienteParameter;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class VendaPorClienteRelatorioTests
    {
        [Fact]
        public void DefaultOrderSortsEachGroupByItsLatestMovementDate()
        {
            var parameter = new VendaPorClienteRelatorioBaseParameter(new Filial { Codigo = 2 },
                new DateRange(new DateTime(2024, 6, 1), new DateTime(2024, 6, 30)));
            var rec = RecordingDatabase.recordUntilStopped(() => VendaPorClienteRelatorioBLL.list(parameter));

            // The movement date is neither grouped nor summed, so the order takes each group's latest.
            Assert.EndsWith(" ORDER BY MAX(MovimentoCoreDR.Data) DESC, ProdutoCoreDR.Codigo_Ordenacao ASC", rec.Sql);
        }
    }
}
