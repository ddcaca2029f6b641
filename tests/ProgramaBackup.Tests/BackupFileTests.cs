/*
 * Tests the backup program's file handling: file names, switching between .bak and .zip, zipping a
 * .bak into an archive, and creating the backup's folder. Each test instance gets its own
 * temporary folder with a unique name, and Dispose deletes it with everything inside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ProgramaBackup.BLL;
using ProgramaBackup.Util;
using Xunit;

namespace ProgramaBackup.Tests
{
    public class BackupFileTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives the GUID's 32 hex digits with no dashes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ProgramaBackupTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        [Fact]
        public void NamesBackupByWeekdaySoItRotatesOrByTimestamp()
        {
            // Maps each weekday to the three-letter abbreviation expected in the rotating file
            // name.
            var abbr = new Dictionary<DayOfWeek, string>
            {
                { DayOfWeek.Sunday, "DOM" }, { DayOfWeek.Monday, "SEG" }, { DayOfWeek.Tuesday, "TER" }, { DayOfWeek.Wednesday, "QUA" },
                { DayOfWeek.Thursday, "QUI" }, { DayOfWeek.Friday, "SEX" }, { DayOfWeek.Saturday, "SAB" }
            };

            // A name built from the weekday repeats every week, so the same file is overwritten;
            // the other form is a .bak with date and time down to the second. Both names start
            // with a backslash so they can be appended to a folder path.
            Assert.Equal(@"\Backup_" + abbr[DateTime.Now.DayOfWeek] + ".zip", ProgramaBackupBLL.getFileName(true, true));
            Assert.Matches(@"^\\Backup_\d{4}-\d{2}-\d{2}_\d{6}\.bak$", ProgramaBackupBLL.getFileName(false, false));
        }

        /// <summary>
        /// The extension follows the compression choice, and an empty path comes back empty.
        /// </summary>
        [Theory]
        [InlineData(@"D:\Bkp\Backup_SEG.zip", false, @"D:\Bkp\Backup_SEG.bak")]
        [InlineData(@"D:\Bkp\Backup_SEG.bak", true, @"D:\Bkp\Backup_SEG.zip")]
        [InlineData("", true, "")]
        public void SwitchesExtensionWithCompressionChoice(string path, bool zip, string expected)
        {
            Assert.Equal(expected, ProgramaBackupBLL.changeExtensionFile(path, zip));
        }

        [Fact]
        public void ZipsBakIntoArchiveReplacingOldOneAndRemovesBak()
        {
            Directory.CreateDirectory(dir);
            string bak = Path.Combine(dir, "Backup_SEG.bak");
            string zip = Path.Combine(dir, "Backup_SEG.zip");
            File.WriteAllText(bak, "dados");
            // An old archive is already there so the test can show it is replaced, not added to.
            File.WriteAllText(zip, "arquivo antigo");

            // Afterwards the .bak is gone, and the archive holds one entry named after the file
            // alone, with the old contents gone.
            ToolProgramaBackup.zipFilesForBackup(zip, new List<string> { bak });

            Assert.False(File.Exists(bak));
            using (var archive = ZipFile.OpenRead(zip))
            using (var reader = new StreamReader(archive.Entries.Single().Open()))
            {
                Assert.Equal("Backup_SEG.bak", archive.Entries.Single().FullName);
                Assert.Equal("dados", reader.ReadToEnd());
            }
        }

        [Fact]
        public void CreatesFolderOfBackupFileAndSkipsEmptyPath()
        {
            string folder = Path.Combine(dir, "a", "b");

            // Creates every missing folder above the file, here two levels, and an empty path is
            // ignored without an error.
            ProgramaBackupBLL.verifyOrCreateDirectory(Path.Combine(folder, "Backup_SEG.bak"));
            ProgramaBackupBLL.verifyOrCreateDirectory(string.Empty);

            Assert.True(Directory.Exists(folder));
        }
    }
}
