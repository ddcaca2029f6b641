/*
 * Checks that both the monthly cash-flow listing and the one-day detail filter out deleted entries
 * by their status parameter.
 */
using System;
using DALCore.Tests;
using Entity;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class CalendarioContaTests
    {
        [Fact]
        public void LeavesDeletedEntriesOutOfTheCashFlow()
        {
            // Sets the branch on the shared login before the listings are recorded.
            Login.get.Filial = new Filial { Codigo = 1 };
            // Records the query for August 2024 as a whole.
            var dia = RecordingDatabase.recordUntilStopped(() => CalendarioContaBLL.listFluxoCaixa(new DateRange(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31)), true));
            var detalhe = RecordingDatabase.recordUntilStopped(() => CalendarioContaDetalheBLL.listFluxoCaixaDetahe(new DateTime(2024, 8, 5), false));

            // Status 2 marks a deleted entry.
            Assert.Equal(2, dia.Value("@Financeiro_Conta_Status"));
            // The detail for 5 August uses the same filter as the monthly listing.
            Assert.Equal(2, detalhe.Value("@Financeiro_Conta_Status"));
        }
    }
}
