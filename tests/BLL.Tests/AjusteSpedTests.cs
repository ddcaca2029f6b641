using System.Collections.ObjectModel;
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
                throw new RecordingDatabase.Stopped();
            });
        }

        [Fact]
        public void ReplacesTheCofinsCodeOnGoodsReceiptLinesOnly()
        {
            var rec = record(new AjusteSpedCofinsCstBLL(), new FromToCollection("01", "50"));

            Assert.Contains(" AND MovimentoCoreDR.Tipo = @Movimento_Tipo", rec.Sql);
            Assert.Equal(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription(), rec.Value("@Movimento_Tipo"));
        }
    }
}
