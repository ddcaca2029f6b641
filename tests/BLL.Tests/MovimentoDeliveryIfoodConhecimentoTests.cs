/*
 * Checks that an iFood order counts as integrated once an INTEGRATED event has been recorded for
 * it, using a database whose scalar answer depends on the event type queried.
 */
using System.Data.SqlClient;
using System.Linq;
using DALCore.Tests;
using Entity;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class MovimentoDeliveryIfoodConhecimentoTests
    {
        /// <summary>Holds one acknowledged event of the order: its integration.</summary>
        private class IntegracaoRecebida : RecordingDatabase
        {
            /// <summary>
            /// Records the command, then answers 1 only when the "_Tipo" parameter equals
            /// INTEGRATED, and 0 otherwise.
            /// </summary>
            public override object executeScalar(SqlCommand cmd)
            {
                // Calling the base first is what fills Parameters for the lookup below.
                base.executeScalar(cmd);
                return Parameters.Single(p => p.ParameterName.EndsWith("_Tipo")).Value.Equals(TIPO_EVENTO.INTEGRATED.toInt()) ? 1 : 0;
            }
        }

        [Fact]
        public void AnOrderWhoseIntegrationArrivedIsIntegrated()
        {
            new IntegracaoRecebida().runAsDatabase(() =>
            {
                // With a count of 1, checkNotIntegrated returns false.
                Assert.False(MovimentoDeliveryIfoodConhecimentoBLL.checkNotIntegrated("pedido-1"));
            });
        }
    }
}
