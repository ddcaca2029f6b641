/*
 * Copies from an empty temporary folder into a nested destination whose parent does not exist yet,
 * and expects the destination folder to be created.
 */
using System;
using System.Diagnostics;
using System.IO;
using UpdateService.BLL;
using Xunit;

namespace Patrol.Tests
{
    public class UpdateCopyTests
    {
        [Fact]
        public void CopyGoesIntoAFolderTheInstallDoesNotHaveYet()
        {
            string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string destination = Path.Combine(source + "-install", "pt-BR");
            Directory.CreateDirectory(source);
            // Passed to copyFiles as its log.
            var log = new EventLog { Source = "Patrol" };

            UpdateServiceBLL.copyFiles(log, source, destination);

            Assert.True(Directory.Exists(destination));
            // Removes the whole install tree first, then the empty source folder.
            Directory.Delete(source + "-install", true);
            Directory.Delete(source);
        }
    }
}
