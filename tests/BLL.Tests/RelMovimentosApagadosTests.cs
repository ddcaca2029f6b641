/*
 * Checks that two commercial reports bind the deleted-movement status as the value their queries
 * leave out. Each test builds a parameter for branch 1 over August 2024 and runs the report's list
 * call under RecordingDatabase.recordUntilStopped. It then reads back the value bound to
 * @Movimento_Status.
 */
using System;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class RelMovimentosApagadosTests
    {
        // Status 2 marks a deleted (cancelled) movement; the reports filter "Status <> @Movimento_Status".
        private static readonly DateRange agosto = new DateRange(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31));

        [Fact]
        public void ServiceOrdersPerCustomerLeaveCancelledMovementsOut()
        {
            var parameter = new RelOsParameter(new Filial { Codigo = 1 }, agosto, new Cli_For(), new Funcionario(), new OS_Tipo(), new OS_Situacao(), Movimento_OS.TIPO_DATA_OS.Data);
            var rec = RecordingDatabase.recordUntilStopped(() => RelOsPorClienteBLL.list(parameter));

            // If any value other than 2 were bound, cancelled movements would enter the
            // service-order report.
            Assert.Equal(2, rec.Value("@Movimento_Status"));
        }

        [Fact]
        public void CancelledItemsReportLeavesDeletedMovementsOut()
        {
            var parameter = new RelVendasProdutosCanceladosParameter(new Filial { Codigo = 1 }, agosto);
            var rec = RecordingDatabase.recordUntilStopped(() => RelVendasProdutosCanceladosBLL.list(parameter));

            Assert.Equal(2, rec.Value("@Movimento_Status"));
        }
    }
}
