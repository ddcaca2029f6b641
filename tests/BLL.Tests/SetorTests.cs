/*
 * Checks that SetorBLL.save refuses a new sector whose code is taken. Every scalar query is
 * answered with 1, and saving sector 3 must throw ExceptionFP with the message saying the code is
 * already used by another sector.
 */
using System.Data.SqlClient;
using DALCore.Tests;
using Entity;
using Util.Exceptions;
using Xunit;

namespace BLL.Tests
{
    public class SetorTests
    {
        /// <summary>Answers every count with 1: a live sector already holds the code.</summary>
        private class CodigoEmUso : RecordingDatabase
        {
            public override object executeScalar(SqlCommand cmd) { base.executeScalar(cmd); return 1; }
        }

        [Fact]
        public void ANewSectorWithAUsedCodeIsRefused()
        {
            new CodigoEmUso().runAsDatabase(() =>
            {
                var ex = Assert.Throws<ExceptionFP>(() => SetorBLL.save(new Setor { Codigo = 3, Nome = "COZINHA" }));
                Assert.Equal("Este código já está sendo usado em outro setor.", ex.Message);
            });
        }
    }
}
