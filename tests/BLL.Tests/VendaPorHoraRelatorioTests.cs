/*
 * Checks the whole sales-per-hour query: its columns, filters, grouping and order, and that every
 * value reaches SQL Server as a parameter. The BLL's list runs under
 * RecordingDatabase.recordUntilStopped, which keeps the text and the parameters of the command
 * sent.
 */
using System;
using System.Linq;
using BLL.Reports;
using DALCore.Databases;
using DALCore.Tests;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Util.Collections;
using Xunit;

namespace BLL.Tests
{
    public class VendaPorHoraRelatorioTests
    {
        [Fact]
        public void ListsTheBranchsSalesOfThePeriodPerHourWithItsValuesAsParameters()
        {
            // DataWorker builds its database from the connection file (ArqIdDeTeste); a RecordingDatabase takes its place.
            Login.get.User = new Funcionario { Permissao_Grupo = new Permissao_Grupo { Acessa_Todas_Filiais = true } };
            // The range carries times of day, 10:30 and 18:00, which the parameter values below
            // show cut to whole dates.
            var parameter = new VendaPorHoraRelatorioParameter(new Filial { Codigo = 4 },
                new DateRange(new DateTime(2024, 3, 1, 10, 30, 0), new DateTime(2024, 3, 31, 18, 0, 0)), GraficoRelatorioBaseParameter.ExibirGrafico.Valor);

            var rec = RecordingDatabase.recordUntilStopped(() => VendaPorHoraRelatorioBLL.list(parameter));

            // The columns carry the names the record's buildIndex reads; a return takes its value off.
            const string hora = "RIGHT(100 + DATEPART(HOUR, MovimentoCoreDR.Data) , 2)";
            // Movements whose Tipo matches the parameter, S, count 1 and add their final total;
            // any other type counts 0 and subtracts its total.
            Assert.StartsWith("SELECT " + hora + " AS VendaPorHoraRelatorioDR_Hora, " +
                              "COALESCE(SUM(CASE WHEN MovimentoCoreDR.Tipo = @Movimento_Tipo THEN 1 ELSE 0 END), 0) AS VendaPorHoraRelatorioDR_QtdeVenda, " +
                              "COALESCE(SUM(CASE WHEN MovimentoCoreDR.Tipo = @Movimento_Tipo THEN MovimentoCoreDR.Total_Final ELSE MovimentoCoreDR.Total_Final * - 1 END), 0) AS VendaPorHoraRelatorioDR_ValorFinalVenda " +
                              "FROM Movimento AS MovimentoCoreDR WHERE CAST(MovimentoCoreDR.Data AS DATE) BETWEEN CAST(@Movimento_DataIN AS DATE) AND CAST(@Movimento_DataFN AS DATE) " +
                              "AND MovimentoCoreDR.Filial__Codigo = @Movimento_Filial__Codigo AND MovimentoCoreDR.Efetivado = @Movimento_Efetivado " +
                              "AND MovimentoCoreDR.Desefetivado = @Movimento_Desefetivado AND MovimentoCoreDR.Status <> @Movimento_Status " +
                              "AND MovimentoCoreDR.Tipo_Operacao IN (@SqlFilter_", rec.Sql);
            Assert.EndsWith(" GROUP BY " + hora + " ORDER BY " + hora, rec.Sql);
            // Having no quote at all shows that no value was written into the SQL as a string
            // literal.
            Assert.DoesNotContain("'", rec.Sql);

            // Only the dates are sent, and the query also casts the column to DATE, so every hour
            // of the last day falls inside the range.
            Assert.Equal(new DateTime(2024, 3, 1), rec.Value("@Movimento_DataIN"));
            Assert.Equal(new DateTime(2024, 3, 31), rec.Value("@Movimento_DataFN"));
            Assert.Equal(4, rec.Value("@Movimento_Filial__Codigo"));
            Assert.Equal(true, rec.Value("@Movimento_Efetivado"));
            Assert.Equal(false, rec.Value("@Movimento_Desefetivado"));
            Assert.Equal(2, rec.Value("@Movimento_Status"));
            Assert.Equal("S", rec.Value("@Movimento_Tipo"));
            // The operation types of the IN list become generated @SqlFilter_ parameters, in list
            // order.
            Assert.Equal(new object[] { "VND", "DEV", "E", "S" }, rec.Parameters.Where(p => p.ParameterName.StartsWith("@SqlFilter_")).Select(p => p.Value));
        }
    }
}
