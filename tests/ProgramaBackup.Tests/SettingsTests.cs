using System;
using System.IO;
using System.Xml.Serialization;
using ProgramaBackup.BLL;
using ProgramaBackup.Entity;
using ProgramaBackup.Util;
using Xunit;

namespace ProgramaBackup.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void WritesDelayToConfigFileBesideProgram()
        {
            string file = Path.GetDirectoryName(typeof(BackupConfigFileBLL).Assembly.Location) + "\\ProgramaBackupConfig.txt";

            BackupConfigFileBLL.Instance.Delay = 7;
            BackupConfigFileBLL.writeBackupConfigFile();

            using (var reader = new StreamReader(file))
                Assert.Equal(7, ((BackupConfigFile)new XmlSerializer(typeof(BackupConfigFile)).Deserialize(reader)).Delay);
        }

        [Theory]
        [InlineData(1000, 1000)]
        [InlineData(1001, 0)]
        [InlineData(-1, 0)]
        public void KeepsDelayWithinOneToThousandMinutes(int delay, int expected)
        {
            Assert.Equal(expected, new BackupConfigFile { Delay = delay }.Delay);
        }

        [Fact]
        public void StoresEachSettingUnderItsPropertyName()
        {
            var obj = new BackupConfig();

            Assert.Equal("CaminhoBackup", ToolProgramaBackup.getNameForBackup(x => obj.CaminhoBackup));
            Assert.Equal("DiasSemana", ToolProgramaBackup.getNameForBackup(x => obj.DiasSemana));
            Assert.Equal("HoraBackup", ToolProgramaBackup.getNameForBackup(x => obj.HoraBackup));
            Assert.Equal("CompactarArquivo", ToolProgramaBackup.getNameForBackup(x => obj.CompactarArquivo));
        }

        [Fact]
        public void ReadsStoredTextLeniently()
        {
            Assert.Equal(12, "12".toIntForBackup());
            Assert.Equal(0, "x".toIntForBackup());
            Assert.Equal(0, ((string)null).toIntForBackup());
            Assert.Equal(string.Empty, new[] { "a" }.getValueFromIndex(1));
            Assert.True("Sábado".equalsIgnoreCaseAccentsForBackup("SABADO"));
            Assert.Equal("interna", new Exception("externa", new Exception("interna")).getExceptionMessageForBackup());
        }
    }
}
