/*
 * Checks the SQL that the AjusteSpedBLL subclasses send when replacing tax codes on movement
 * lines. RecordingDatabase records each command instead of running it. The record helper passes
 * the from/to pairs to updateFields, and the test reads the recorded SQL and parameters.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BLL.AjusteSped;
using DALCore.Tests;
using Entity;
using Util.Collections;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class AjusteSpedTests
    {
        private static RecordingDatabase record(AjusteSpedBLL ajuste, params FromToCollection[] pares)
        {
            // The update sends no query, so the run stops itself once the update has been sent.
            return RecordingDatabase.recordUntilStopped(() =>
            {
                ajuste.updateFields(new ObservableCollection<FromToCollection>(pares), null);
                // Without this throw, recordUntilStopped would not end, because no query follows
                // the update.
                throw new RecordingDatabase.Stopped();
            });
        }

        [Fact]
        public void ReplacesTheCofinsCodeOnGoodsReceiptLinesOnly()
        {
            // Replaces COFINS code 01 with 50.
            var rec = record(new AjusteSpedCofinsCstBLL(), new FromToCollection("01", "50"));

            // The update is limited to one movement type.
            Assert.Contains(" AND MovimentoCoreDR.Tipo = @Movimento_Tipo", rec.Sql);
            // The type is sent as the description text of ENTRADA.
            Assert.Equal(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription(), rec.Value("@Movimento_Tipo"));
        }

        [Fact]
        public void SwapsTwoIcmsCodesInOneUpdate()
        {
            var rec = record(new AjusteSpedIcmsCstBLL(), new FromToCollection("00", "60"), new FromToCollection("60", "00"));

            // Each row is matched by the code it had before the update, so "00" rows end as "60"
            // and "60" rows as "00".
            var update = Assert.Single(rec.Sent);
            // Parameter suffixes follow the order of the pairs. The "old" parameters hold each
            // pair's from-code and the plain ones its to-code, so pair 0 maps "00" to "60" and
            // pair 1 maps "60" to "00".
            Assert.Contains("ICMS_CST = CASE ICMS_CST WHEN @Movimento_Produto_ICMS_CSTold0 THEN @Movimento_Produto_ICMS_CST0 WHEN @Movimento_Produto_ICMS_CSTold1 THEN @Movimento_Produto_ICMS_CST1 END", rec.Sql);
            var values = update.Value.ToDictionary(p => p.ParameterName, p => p.Value);
            Assert.Equal("00", values["@Movimento_Produto_ICMS_CSTold0"]);
            Assert.Equal("60", values["@Movimento_Produto_ICMS_CST0"]);
            Assert.Equal("60", values["@Movimento_Produto_ICMS_CSTold1"]);
            Assert.Equal("00", values["@Movimento_Produto_ICMS_CST1"]);
        }
    }
}
