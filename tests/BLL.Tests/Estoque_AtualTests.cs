using System;
using System.Reflection;
using DALCore.Databases;
using DALCore.Tests;
using Entity;
using Util;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class Estoque_AtualTests
    {
        [Fact]
        public void ListsTheStockChangedFromAStartDateWithThatDateAsParameter()
        {
            // As MovimentoBLL.adiconarItensContagemLote does, with a change period that has only its start.
            Login.get.Filial = new Filial { Codigo = 2 };
            var periodo = new DateRange(new DateTime(2024, 5, 1, 9, 0, 0), Tool.getDefaultDateTime());
            var rec = new RecordingDatabase();
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, rec);
            try
            {
                Assert.Throws<RecordingDatabase.Stopped>(() => Estoque_AtualBLL.list(new Classe(), new Subclasse(), new Grupo(), new Familia(), new Marca(), new Classificacao_Mercadologica(), true, periodo));
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }

            Assert.EndsWith("AND ProdutoCoreDR.Ultima_Alteracao >= @Produto_Ultima_Alteracao", rec.Sql);
            Assert.Equal(new DateTime(2024, 5, 1), rec.Value("@Produto_Ultima_Alteracao"));
        }
    }
}
