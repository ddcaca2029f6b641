/*
 * Checks that the bank account movement report leaves out deleted accounts and deleted movements,
 * each through its own status filter.
 */
using System;
using System.Linq;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Financeiro;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class RelMovContaBancariaTests
    {
        [Fact]
        public void LeavesDeletedAccountsAndMovementsOut()
        {
            // The user is given access to all branches, for the report run with branch 1.
            Login.get.User = new Funcionario { Permissao_Grupo = new Permissao_Grupo { Acessa_Todas_Filiais = true } };
            var parameter = new RelMovContaBancariaParameter(new Filial { Codigo = 1 }, new DateRange(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31)));
            var rec = RecordingDatabase.recordUntilStopped(() => RelMovContaBancariaBLL.list(parameter));

            // Both filters read "Status <> @..._Status"; status 2 marks a deleted account or movement.
            var status = rec.Parameters.Where(p => p.ParameterName.EndsWith("_Status")).ToList();
            // Exactly two status filters are sent: one for the account and one for the movement.
            Assert.Equal(2, status.Count);
            Assert.All(status, p => Assert.Equal(2, p.Value));
        }
    }
}
