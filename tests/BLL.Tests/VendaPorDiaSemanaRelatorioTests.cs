using System;
using System.Reflection;
using BLL.Reports;
using DALCore.Databases;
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
            var rec = new RecordingDatabase();
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            Login.get.User = new Funcionario { Permissao_Grupo = new Permissao_Grupo { Acessa_Todas_Filiais = true } };
            var parameter = new VendaPorDiaSemanaRelatorioParameter(new Filial { Codigo = 4 },
                new DateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)), GraficoRelatorioBaseParameter.ExibirGrafico.Valor);

            dbAtual.SetValue(null, rec);
            try
            {
                Assert.Throws<RecordingDatabase.Stopped>(() => VendaPorDiaSemanaRelatorioBLL.listResumido(parameter));
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }

            Assert.Contains("MovimentoCoreDR.Status <> @Movimento_Status", rec.Sql);
            Assert.Equal(2, rec.Value("@Movimento_Status"));
        }
    }
}
