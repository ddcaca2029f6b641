/*
 * Checks that a failed read on the bridge database switches the shared Connection back to local,
 * and puts the login's bridge settings and the connection back afterwards.
 */
using DALCore.Tests;
using Entity;
using Entity.Configs;
using Entity.Enumerators;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class BridgeTests
    {
        [Fact]
        public void AFailedReadOnTheBridgeDatabaseGoesBackToTheLocalOne()
        {
            // Login.get is shared by all tests, so the bridge settings are saved here and restored
            // in the finally.
            var bridge = Login.get.Bridge;
            Login.get.Bridge = new Bridge_Config { ModoSincronizacao = Bridge_Config.ModoSync.Pdv.toInt() };
            try
            {
                // The bridge's version is the first read; it fails as an unreachable server would.
                RecordingDatabase.recordUntilStopped(() => BridgeBLL.verifyDBversion());

                Assert.Equal(TipoConnection.LOCAL, Connection.Instance.Tipo);
            }
            finally
            {
                Login.get.Bridge = bridge;
                // Switching back here keeps a failed assertion from leaving the next test on the
                // bridge connection.
                Connection.Instance.changeToLocal();
            }
        }
    }
}
