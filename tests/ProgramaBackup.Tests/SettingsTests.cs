/*
 * Sets Delay on the config singleton, writes it, then reads ProgramaBackupConfig.txt from the
 * folder of the program's assembly as XML and expects the same Delay.
 */
using System.IO;
using System.Xml.Serialization;
using ProgramaBackup.BLL;
using ProgramaBackup.Entity;
using Xunit;

namespace ProgramaBackup.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void WritesDelayToConfigFileBesideProgram()
        {
            string file = Path.GetDirectoryName(typeof(BackupConfigFileBLL).Assembly.Location) + "\\ProgramaBackupConfig.txt";

            // Instance is shared state, so Delay stays at 7 after this test.
            BackupConfigFileBLL.Instance.Delay = 7;
            BackupConfigFileBLL.writeBackupConfigFile();

            using (var reader = new StreamReader(file))
                Assert.Equal(7, ((BackupConfigFile)new XmlSerializer(typeof(BackupConfigFile)).Deserialize(reader)).Delay);
        }
    }
}
