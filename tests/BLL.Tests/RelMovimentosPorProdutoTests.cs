/*
 * Records the SQL that RelMovimentosPorProdutoBLL.listMovimentos builds for branch 1 over February
 * 2024 and checks two settings. With the default finalisation option, neither the SQL nor the
 * parameters name Efetivado. With TipoData set to DATA_FINALIZACAO_MOV, the period is applied to
 * Efetivado_Data and not to Data.
 */
using System;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using Util.Collections;
using Util.Enumerators;
using Xunit;

namespace BLL.Tests
{
    public class RelMovimentosPorProdutoTests
    {
        [Fact]
        public void TheAllOptionLeavesTheFinalisationStateUnfiltered()
        {
            // The parameter's default Efetivacao is TODOS, as the report window starts with it.
            var parameter = new RelMovimentoPorProdutoParameter(MenuReportItem.AgrupadoPorProduto, new Filial { Codigo = 1 },
                new DateRange(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)));
            var rec = RecordingDatabase.recordUntilStopped(() => RelMovimentosPorProdutoBLL.listMovimentos(parameter));

            Assert.DoesNotContain("MovimentoCoreDR.Efetivado = @", rec.Sql);
            // Both checks are needed, because the SQL text and the bound parameters could each
            // carry the filter on their own.
            Assert.DoesNotContain(rec.Parameters, p => p.ParameterName.Contains("Efetivado"));
        }

        [Fact]
        public void TheFinalisationDateFilterUsesTheFinalisationDate()
        {
            var parameter = new RelMovimentoPorProdutoParameter(MenuReportItem.AgrupadoPorProduto, new Filial { Codigo = 1 },
                new DateRange(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29))) { TipoData = TipoData.DATA_FINALIZACAO_MOV };
            var rec = RecordingDatabase.recordUntilStopped(() => RelMovimentosPorProdutoBLL.listMovimentos(parameter));

            Assert.Contains("MovimentoCoreDR.Efetivado_Data BETWEEN", rec.Sql);
            // This check fails if the period were applied to the movement date as well as to the
            // finalisation date.
            Assert.DoesNotContain("MovimentoCoreDR.Data BETWEEN", rec.Sql);
        }
    }
}
