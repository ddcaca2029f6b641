using System;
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
    }
}
