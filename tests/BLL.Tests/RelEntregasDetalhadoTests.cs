using System;
using System.Reflection;
using BLL.Reports.GerencialRelatorioBLL;
using DALCore.Databases;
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
            Login.get.Filial = new Filial { Codigo = 5 };
            var parameter = new RelEntregaParameter(new DateRange(new DateTime(2024, 7, 1), new DateTime(2024, 7, 31)));
            var rec = new RecordingDatabase();
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, rec);
            try
            {
                Assert.Throws<RecordingDatabase.Stopped>(() => Rel_Entregas_DetalhadoBLL.listEntregaDetalhado(parameter));
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }

            Assert.Contains(" AND MovimentoCoreDR.Status <> @Movimento_Status AND ", rec.Sql);
            Assert.Equal(2, rec.Value("@Movimento_Status"));
            Assert.Equal(5, rec.Value("@Movimento_Filial__Codigo"));
        }
    }
}
