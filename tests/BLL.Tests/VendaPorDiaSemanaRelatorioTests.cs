/*
 * Checks that the sales-by-weekday summary leaves out movements whose status equals the
 * @Movimento_Status parameter, using the command recorded by RecordingDatabase.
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
    public class VendaPorDiaSemanaRelatorioTests
    {
        [Fact]
        public void TheSummaryLeavesOutDeletedSales()
        {
            // The report reads its user from Login.get; this user's group reaches all branches.
            Login.get.User = new Funcionario { Permissao_Grupo = new Permissao_Grupo { Acessa_Todas_Filiais = true } };
            var parameter = new VendaPorDiaSemanaRelatorioParameter(new Filial { Codigo = 4 },
                new DateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)), GraficoRelatorioBaseParameter.ExibirGrafico.Valor);

            var rec = RecordingDatabase.recordUntilStopped(() => VendaPorDiaSemanaRelatorioBLL.listResumido(parameter));

            Assert.Contains("MovimentoCoreDR.Status <> @Movimento_Status", rec.Sql);
            // Status 2 is what the test name calls deleted, and it travels as a parameter rather
            // than a literal.
            Assert.Equal(2, rec.Value("@Movimento_Status"));
        }
    }
}
