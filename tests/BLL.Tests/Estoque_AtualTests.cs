/*
 * Checks that Estoque_AtualBLL.list, given a change period with only a start, filters on products
 * changed since that start. The start goes into the SQL as a date-only parameter, and
 * RecordingDatabase captures the command instead of running it.
 */
using System;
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
            var rec = RecordingDatabase.recordUntilStopped(() => Estoque_AtualBLL.list(new Classe(), new Subclasse(), new Grupo(), new Familia(), new Marca(), new Classificacao_Mercadologica(), true, periodo));

            Assert.EndsWith("AND ProdutoCoreDR.Ultima_Alteracao >= @Produto_Ultima_Alteracao", rec.Sql);
            // The 9:00 start is cut to 1 May, so the filter covers the whole starting day.
            Assert.Equal(new DateTime(2024, 5, 1), rec.Value("@Produto_Ultima_Alteracao"));
        }
    }
}
