/*
 * Captures the query Rel_Entregas_DetalhadoBLL.listEntregaDetalhado builds for July 2024 and
 * checks that it excludes status-2 movements and filters by branch.
 */
using System;
using BLL.Reports.GerencialRelatorioBLL;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Gourmet;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class RelEntregasDetalhadoTests
    {
        [Fact]
        public void ListsTheBranchsMovementsLeavingOutDeletedOnes()
        {
            // The branch comes from the shared Login.get.Filial and not from the parameter, so
            // code 5 must reappear as @Movimento_Filial__Codigo.
            Login.get.Filial = new Filial { Codigo = 5 };
            var parameter = new RelEntregaParameter(new DateRange(new DateTime(2024, 7, 1), new DateTime(2024, 7, 31)));
            var rec = RecordingDatabase.recordUntilStopped(() => Rel_Entregas_DetalhadoBLL.listEntregaDetalhado(parameter));

            Assert.Contains(" AND MovimentoCoreDR.Status <> @Movimento_Status AND ", rec.Sql);
            Assert.Equal(2, rec.Value("@Movimento_Status"));
            Assert.Equal(5, rec.Value("@Movimento_Filial__Codigo"));
        }
    }
}
