/*
 * The outgoing view's coupon column, bound to CFe.getCfeNumeroNota, is sorted by the Numero_Nota
 * column.
 */
using Xunit;

namespace BLL.Tests
{
    public class MovimentoOrdenacaoTests
    {
        [Fact]
        public void SortsTheOutgoingViewsCouponColumnByTheNoteNumber()
        {
            Assert.EndsWith(".Numero_Nota", MovimentoBLL.getCustomOrderBySaidasView("CFe.getCfeNumeroNota"));
        }
    }
}
