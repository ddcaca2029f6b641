using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DALCore.Databases;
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
            public override object executeScalar(SqlCommand cmd)
            {
                base.executeScalar(cmd);
                return Parameters.Single(p => p.ParameterName.EndsWith("_Tipo")).Value.Equals(TIPO_EVENTO.INTEGRATED.toInt()) ? 1 : 0;
            }
        }

        [Fact]
        public void AnOrderWhoseIntegrationArrivedIsIntegrated()
        {
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, new IntegracaoRecebida());
            try
            {
                Assert.False(MovimentoDeliveryIfoodConhecimentoBLL.checkNotIntegrated("pedido-1"));
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }
        }
    }
}
