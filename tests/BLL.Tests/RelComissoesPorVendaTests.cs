/*
 * Captures the SQL that RelComissoesPorVendaBLL.list builds for one branch, August 2024 and
 * emission date. It checks that movements with status 2 are excluded through a parameter and not a
 * literal.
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
    public class RelComissoesPorVendaTests
    {
        [Fact]
        public void LeavesCancelledSalesOutOfTheCommissions()
        {
            var parameter = new RelComissaoPorVendaParameter(new Filial { Codigo = 1 },
                new DateRange(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31)), new Funcionario(), TipoData.Emissao);
            var rec = RecordingDatabase.recordUntilStopped(() => RelComissoesPorVendaBLL.list(parameter));

            // Status 2 marks a cancelled (deleted) movement.
            Assert.Contains(" AND MovimentoCoreDR.Status <> @Movimento_Status AND ", rec.Sql);
            Assert.Equal(2, rec.Value("@Movimento_Status"));
        }
    }
}
