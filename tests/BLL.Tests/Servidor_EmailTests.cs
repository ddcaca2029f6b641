using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DALCore.Databases;
using DALCore.Tests;
using Xunit;

namespace BLL.Tests
{
    public class Servidor_EmailTests
    {
        /// <summary>Holds servers 1 to 7 and server 8, deleted on the bridge (kept, marked deleted).</summary>
        private class OitavoApagado : RecordingDatabase
        {
            public override object executeScalar(SqlCommand cmd)
            {
                base.executeScalar(cmd);
                return Parameters.Any(p => p.ParameterName.EndsWith("_Status")) ? 7 : 8;
            }
        }

        [Fact]
        public void TheNextCodeIsNotTheCodeOfADeletedServer()
        {
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, new OitavoApagado());
            try
            {
                Assert.Equal(9, Servidor_EmailBLL.nextCodigo());
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }
        }
    }
}
