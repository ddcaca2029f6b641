/*
 * Tests how Servidor_EmailBLL picks and uses the next server code. Each RecordingDatabase subclass
 * records the command through the base executeScalar and then returns a fixed answer.
 * OitavoApagado answers 7 when a *_Status parameter is bound and 8 otherwise, so an expected code
 * of 9 means the count used has no status filter (8 + 1). TresServidores answers 3 to MAX queries
 * and 0 to the rest.
 */
using System.Data.SqlClient;
using System.Linq;
using DALCore.Tests;
using Entity;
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

        /// <summary>Holds servers 1 to 3, none of them named as the new one.</summary>
        private class TresServidores : RecordingDatabase
        {
            public override object executeScalar(SqlCommand cmd)
            {
                base.executeScalar(cmd);
                return cmd.CommandText.Contains("MAX(") ? 3 : 0;
            }
        }

        [Fact]
        public void TheNextCodeIsNotTheCodeOfADeletedServer()
        {
            new OitavoApagado().runAsDatabase(() =>
            {
                Assert.Equal(9, Servidor_EmailBLL.nextCodigo());
            });
        }

        [Fact]
        public void ANewServerIsInsertedWithTheNextCode()
        {
            var db = new TresServidores();
            db.runAsDatabase(() =>
            {
                Servidor_EmailBLL.save(new Servidor_Email { Configuracao = "Loja", Servidor = "smtp.example.com", Nome = "Loja", Email = "loja@example.com", Porta = 587 });
                Assert.StartsWith("INSERT", db.Sql);
                // 3 from the MAX query plus one gives 4.
                Assert.Equal(4, db.Parameters.Single(p => p.ParameterName.EndsWith("_Codigo")).Value);
            });
        }
    }
}
