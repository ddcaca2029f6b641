/*
 * Pins the exact SQL that RelTransferenciaExtratoProdutosBLL.list builds for an origin branch and
 * a period, captured with RecordingDatabase, together with its five parameters. Any change to the
 * column aliases, joins or order of the filters breaks the string comparison.
 */
using System;
using BLL.Reports;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Estoque;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class RelTransferenciaExtratoProdutosTests
    {
        [Fact]
        public void ListsTheOriginBranchsTransferredProductsOfThePeriodWithItsValuesAsParameters()
        {
            // As RelTransferenciaUI.callExtratoProdutos builds it: origin branch and dates, no destination.
            var parameter = new RelTransferenciaExtratoProdutoParameter(new Filial { Codigo = 3 },
                new DateRange(new DateTime(2024, 5, 1, 9, 0, 0), new DateTime(2024, 5, 31, 8, 0, 0)));
            var rec = RecordingDatabase.recordUntilStopped(() => RelTransferenciaExtratoProdutosBLL.list(parameter));

            // The columns carry the names RelTransferenciaExtratoProdutosDR.buildIndex reads.
            Assert.Equal("SELECT ProdutoCoreDR.Nome AS ProdutoCoreDR_Nome, ProdutoCoreDR.Codigo AS ProdutoCoreDR_Codigo, " +
                         "TransferenciaCoreDR.Efetivado_Data AS TransferenciaCoreDR_Efetivado_Data, TransferenciaCoreDR.Recebido_Data AS TransferenciaCoreDR_Recebido_Data, " +
                         "Transferencia_ProdutoCoreDR.Qtde AS Transferencia_ProdutoCoreDR_Qtde, Transferencia_ProdutoCoreDR.Valor_Unit AS Transferencia_ProdutoCoreDR_Valor_Unit " +
                         "FROM Transferencia AS TransferenciaCoreDR INNER JOIN Transferencia_Produto AS Transferencia_ProdutoCoreDR ON Transferencia_ProdutoCoreDR.Transferencia__Ide = TransferenciaCoreDR.Ide " +
                         "INNER JOIN Produto AS ProdutoCoreDR ON ProdutoCoreDR.Ide = Transferencia_ProdutoCoreDR.Produto__Ide " +
                         "WHERE (TransferenciaCoreDR.Status <> @Transferencia_Status AND CAST(TransferenciaCoreDR.Data AS DATE) BETWEEN CAST(@Transferencia_DataIN AS DATE) AND CAST(@Transferencia_DataFN AS DATE) " +
                         "AND Transferencia_ProdutoCoreDR.Tipo <> @Transferencia_Produto_Tipo) AND TransferenciaCoreDR.Filial_Origem = @Transferencia_Filial_Origem", rec.Sql);

            // The five are status, both dates, line type and origin branch; there is no
            // destination parameter, since the parameter was built without one.
            Assert.Equal(5, rec.Parameters.Count);
            // Transfers whose Status equals -1 are excluded, as are lines whose Tipo is S.
            Assert.Equal(-1, rec.Value("@Transferencia_Status"));
            Assert.Equal(new DateTime(2024, 5, 1, 9, 0, 0), rec.Value("@Transferencia_DataIN"));
            // The end moves to 23:59:59 of its day while the start keeps 9:00. The SQL casts both
            // to DATE, so either way the whole days from 1 to 31 May are covered.
            Assert.Equal(new DateTime(2024, 5, 31, 23, 59, 59), rec.Value("@Transferencia_DataFN"));
            Assert.Equal("S", rec.Value("@Transferencia_Produto_Tipo"));
            Assert.Equal(3, rec.Value("@Transferencia_Filial_Origem"));
        }
    }
}
