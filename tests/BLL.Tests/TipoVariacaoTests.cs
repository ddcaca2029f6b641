using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DALCore.Databases;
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
            FieldInfo dbAtual = typeof(DataWorker).GetField("_db", BindingFlags.NonPublic | BindingFlags.Static);
            var anterior = DataWorker.db;
            dbAtual.SetValue(null, new TipoApagado());
            try
            {
                TipoVariacaoBLL.isValid(new TipoVariacao { Ide = Guid.NewGuid(), Nome = "Cor" });
            }
            finally
            {
                dbAtual.SetValue(null, anterior);
            }
        }
    }
}
