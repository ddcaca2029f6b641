using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class RelTicketMedioTests
    {
        private static RecordingDatabase record() =>
            RecordingDatabase.recordUntilStopped(() => RelTicketMedioBLL.listTicketMedio(
                new RelVendasTicketMedioParameter(new Filial { Codigo = 1 }, new DateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)))));

        [Fact]
        public void KeepsPaymentsWithoutACardAdministrator()
        {
            // Cash, cheque and the other kinds have no card administrator: an inner join would drop them.
            Assert.Contains("LEFT JOIN AdministradoraCartao AS", record().Sql);
        }

        [Fact]
        public void ReadsTheReturnCreditTotalsAsReturnCredit()
        {
            // The reader takes the first column of each name: the kind summed there must be the return credit (U), not other (O).
            var primeiro = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(record().Sql, @"SUM\(CASE WHEN Movimento_FinanceiroCoreDR\.Tipo = '(\w)'.*? AS RelTicketMedioDR_(\w+)"))
                if (!primeiro.ContainsKey(m.Groups[2].Value)) primeiro.Add(m.Groups[2].Value, m.Groups[1].Value);

            Assert.Equal("U", primeiro["Credito_Devolucao"]);
            Assert.Equal("U", primeiro["QtdCredito_Devolucao"]);
            Assert.Equal("O", primeiro["Outro"]);
        }
    }
}
