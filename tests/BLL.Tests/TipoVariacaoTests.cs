/*
 * Checks that TipoVariacaoBLL.isValid accepts a new variation type named as a deleted one. The
 * database subclass answers 0 when the count is bound with the EXCLUIDO status and 1 otherwise.
 * The test passes only if isValid does not throw with that answer.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using DALCore.Tests;
using Entity;
using Util.Enumerators;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class TipoVariacaoTests
    {
        /// <summary>Holds one variation type of the name asked for, deleted.</summary>
        private class TipoApagado : RecordingDatabase
        {
            public override object executeScalar(SqlCommand cmd)
            {
                base.executeScalar(cmd);
                return Parameters.Single(p => p.ParameterName.EndsWith("_Status")).Value.Equals(Registro.Status.EXCLUIDO.toInt()) ? 0 : 1;
            }
        }

        [Fact]
        public void ANewTypeMayTakeTheNameOfADeletedOne()
        {
            new TipoApagado().runAsDatabase(() =>
            {
                TipoVariacaoBLL.isValid(new TipoVariacao { Ide = Guid.NewGuid(), Nome = "Cor" });
            });
        }
    }
}
