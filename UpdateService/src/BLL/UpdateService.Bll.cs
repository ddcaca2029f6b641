/*
 * Checks a web service for MibeVio update packages, downloads the listed zip files into a
 * temporary folder under the application directory, extracts them and copies their contents over
 * the installed files. Control runs from checkDownloadAndExtractUpdateFiles through
 * getNeededUpdates, downloadFiles and extractFilesProcess, which hands each extracted folder to
 * copyFileProcess. copyAlreadyExtractedFiles enters the same copy step for folders left behind by
 * an earlier run. A package is copied only when its MibeVio executable is at least as new as the
 * installed one, and a running program in the destination skips it, with the static copySkipped
 * flag carrying that outcome back. Folders and zips are deleted only after a complete copy, so a
 * skipped package stays on disk for the next attempt.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using UpdateService.DAL;

namespace UpdateService.BLL
{
    /// <summary>
    /// All members are static, so the paths and the copySkipped flag are shared by every caller in
    /// the process.
    /// </summary>
    public class UpdateServiceBLL
    {
        public static string LocalPath = AppDomain.CurrentDomain.BaseDirectory;
        public static string MibevioFullPath = Path.GetFullPath(LocalPath + "MibeVio.exe");
        /// <summary>
        /// Every download and extraction happens under this folder, and the three temp paths below
        /// are built from it.
        /// </summary>
        public static string DownloadPath = Path.GetFullPath(LocalPath + "\\tempUpdate\\");

        public static string InstallerFileName = "i";
        public static string StableFileName = "s";
        public static string UnstableFileName = "u";

        public static string InstallerFileNameWithExtension = InstallerFileName + ".zip";
        public static string StableFileNameWithExtension = StableFileName + ".zip";
        public static string UnstableFileNameWithExtension = UnstableFileName + ".zip";
        
        /// <summary>
        /// Each temp path is the download folder plus the zip name without its extension. For
        /// example, "i.zip" has its last dot at index 1 and Substring(0, 1) gives "i", so
        /// installerTempPath is DownloadPath + "i". These are the folders that
        /// copyAlreadyExtractedFiles and hasUpdaterFilesReadyToInstall look for.
        /// </summary>
        private static string installerTempPath = Path.GetFullPath(DownloadPath + InstallerFileNameWithExtension.Substring(0, InstallerFileNameWithExtension.LastIndexOf(".")));
        private static string stableTempPath = Path.GetFullPath(DownloadPath + StableFileNameWithExtension.Substring(0, StableFileNameWithExtension.LastIndexOf(".")));
        private static string unstableTempPath = Path.GetFullPath(DownloadPath + UnstableFileNameWithExtension.Substring(0, UnstableFileNameWithExtension.LastIndexOf(".")));

        public static string UpdateServiceProcess = "UpdateService";
        public static string ProgramaBackupProcess = "ProgramaBackup";
        public static string PatrolProcess = "Patrol";

        /// <summary>
        /// Sent encrypted as the r parameter of the request built in getNeededUpdates.
        /// </summary>
        private static string webServiceVersion = "1";

        /// <summary>
        /// Every log entry written by this class uses this event ID.
        /// </summary>
        public static int EventID = 666;
        public static int timerHours = 3;

        /// <summary>
        /// Set by copyFiles when a running process blocks a copy and reset by copyFileProcess
        /// before each package, which reads it after the recursive copy to decide whether to clean
        /// up.
        /// </summary>
        private static Boolean copySkipped = false;
        
        public static string BackupPath
        {
            get
            {
                // Built from LocalPath on every read.
                return Path.GetFullPath(LocalPath + "BD\\");
            }
        }

        /// <summary>
        /// Downloads each URL in list order into DownloadPath, passing clearPath as true only for
        /// the first URL. Any failure stops the remaining downloads and propagates to the caller.
        /// </summary>
        public static void downloadFiles(List<string> urls, EventLog log)
        {
            try
            {
                Boolean clearPath = true;
                foreach (string url in urls)
                {
                    downloadFile(url, log, clearPath);
                    clearPath = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the web service which zip files are needed and returns their URLs. The result is
        /// empty when the service reports an error, reports no update, or disables the client.
        /// </summary>
        public static List<string> getNeededUpdates(EventLog log)
        {
            List<string> retorno = new List<string>();
            string serialTrade = UpdateServiceDAL.getMibeVioSerialUnknownFilial();
            string currentVersion = Utilitaries.getExeCurrentVersion(MibevioFullPath);
            // Each query value is encrypted and then made URL-safe by the Utilitaries helpers
            // before it is appended.
            string paramSerialTrade = Utilitaries.formataURL(Utilitaries.Criptografar(serialTrade));
            string paramCurrentVersion = Utilitaries.formataURL(Utilitaries.Criptografar(currentVersion));
            string paramUpdateServiceVersion = Utilitaries.formataURL(Utilitaries.Criptografar(webServiceVersion));

            string url = Utilitaries.URL_WERBSERVICE + "/Service.svc/updateAuto?s=" + paramSerialTrade +
                             "&v=" + paramCurrentVersion + "&r=" + paramUpdateServiceVersion;
            
            log.WriteEntry("Acessando url: " + url, EventLogEntryType.Information, EventID);
            
            string urlRetorno;
            using (System.Net.WebClient wb = new System.Net.WebClient())
            {
                urlRetorno = wb.DownloadString(url);
            }

            log.WriteEntry("Retorno do servidor: " + urlRetorno, EventLogEntryType.Information, EventID);

            // The reply is read as pipe-separated tokens with double quotes removed. For a reply
            // like "True|...|a.zip|b.zip", the first token selects the branch and every token
            // containing ".zip" becomes a download URL. A first token other than ERROR, False or
            // True falls through and returns an empty list without a log entry.
            string[] result = urlRetorno.Replace("\"", "").Split('|');

            if (result[0].Equals("ERROR", StringComparison.InvariantCultureIgnoreCase))
            {
                string msgRetorno = result[1];
                log.WriteEntry("Ocorreu um erro ao verificar necessidade de atualização do sistema.\n" +
                               "Retorno do web service: " + msgRetorno, EventLogEntryType.Error, EventID);
            }
            else if (result[0].Equals("False", StringComparison.InvariantCultureIgnoreCase))
            {
                log.WriteEntry("Verificado que o sistema já se encontra atualizado.", EventLogEntryType.Information, EventID);
            }
            else if (result[0].Equals("True", StringComparison.InvariantCultureIgnoreCase))
            {
                // A second token of "Disable" stops any download even though the first token is
                // True.
                if (result[1].Equals("Disable", StringComparison.CurrentCultureIgnoreCase))
                {
                    log.WriteEntry("Cliente desabilitado para atualizações no Back Office", EventLogEntryType.Warning, EventID);
                    return retorno;
                }

                // Backslashes are stripped so that escaped slashes such as "\/" in the reply
                // become plain "/".
                retorno.AddRange(result.ToList().Where(i => i.Contains(".zip")).Select(i => i.Replace("\\", "")));

                foreach (string urlNeeded in retorno)
                {
                    log.WriteEntry("Verificada necessidade de download do arquivo: " + urlNeeded, EventLogEntryType.Information, EventID);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Downloads one URL into DownloadPath through Utilitaries and logs the start and the end;
        /// exceptions propagate to downloadFiles.
        /// </summary>
        private static void downloadFile(string url, EventLog log, bool clearPath = false)
        {
            try
            {
                log.WriteEntry("Iniciando o download do arquivo " + url + ".", EventLogEntryType.Information, EventID);
                
                Utilitaries.donwloadFile(url, DownloadPath, clearPath, "");

                // Used only for the log message: the text after the last "/" of the URL is taken
                // as the file name.
                string downloadedFile = DownloadPath + url.Substring(url.LastIndexOf("/") + 1);

                log.WriteEntry("Efetuado o download do arquivo " + downloadedFile + ".", EventLogEntryType.Information, EventID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unpacks every zip in DownloadPath and copies each extracted package into LocalPath
        /// before moving on to the next zip.
        /// </summary>
        public static void extractFilesProcess(EventLog log)
        {
            try
            {
                // Throws if DownloadPath does not exist, and the exception reaches the caller. An
                // empty folder means there is nothing to do.
                if (Directory.EnumerateFileSystemEntries(DownloadPath).Any())
                {
                    //Busca os arquivos na ordem em que devem ser instalados
                    string[] zipFiles = Directory.GetFiles(DownloadPath, "*.zip").OrderBy(i => i).ToArray();
                    
                    // Sorting by full path puts "i.zip" before "s.zip" before "u.zip", so packages
                    // are handled in that order.
                    foreach (string zipfile in zipFiles.OrderBy(i => i))
                    {
                        // extractedDir starts as the zip's folder with its trailing backslash, so
                        // "...\tempUpdate\s.zip" gives "...\tempUpdate\". The first archive
                        // entry's name, such as "s/" with the slash removed, is then appended,
                        // giving the folder the archive unpacks into.
                        string extractedDir = Path.GetFullPath(zipfile.Substring(0, zipfile.LastIndexOf("\\") + 1));

                        using (ZipArchive archive = ZipFile.OpenRead(zipfile))
                        {
                            extractedDir = extractedDir + archive.Entries[0].FullName.Replace("/", "");
                        }

                        // ExtractToDirectory fails when a target file already exists, so leftovers
                        // from an earlier extraction are removed first.
                        if (Directory.Exists(extractedDir))
                        {
                            (new DirectoryInfo(extractedDir)).Delete(true);
                        }
                        
                        ZipFile.ExtractToDirectory(zipfile, DownloadPath);

                        //Deleta arquivo zip baixado  
                        if (File.Exists(zipfile))
                        {
                            File.Delete(zipfile);
                        }
                        copyFileProcess(log, extractedDir, LocalPath);
                    }
                }


            }
            catch (Exception)
            {
                throw;
            }
           
        }

        /// <summary>
        /// Compares the file version of the installed MibeVio.exe with the one inside tempPath.
        /// </summary>
        private static Boolean checkUpdateVersion(EventLog log, string tempPath)
        {
            try
            {
                log.WriteEntry("Verificando se a versão a instalar é mais nova que a atual.", EventLogEntryType.Information, EventID);

                FileVersionInfo currentFFI = FileVersionInfo.GetVersionInfo(MibevioFullPath);
                FileVersionInfo newFFI = FileVersionInfo.GetVersionInfo(tempPath + "\\Mibevio.exe");

                Version currentVersion = new Version(currentFFI.FileVersion);
                Version newVersion = new Version(newFFI.FileVersion);

                log.WriteEntry("Versão do Mibevio.exe instalada atualmente: " + currentFFI.FileVersion, EventLogEntryType.Information, EventID);
                log.WriteEntry("Versão do Mibevio.exe baixada recentemente: " + newFFI.FileVersion, EventLogEntryType.Information, EventID);
                
                return newVersion >= currentVersion;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the top-level files of sourcePath into destinationPath, creating the destination
        /// if needed. Subfolders are handled by copyFilesRecurive.
        /// </summary>
        public static void copyFiles(EventLog log, string sourcePath, string destinationPath)
        {
            log.WriteEntry("Efetuando cópia dos arquivos.\n\nOrigem: " + sourcePath + "\nDestino: " + destinationPath, EventLogEntryType.Information, EventID);
            string[] sourceFiles = Directory.GetFiles(sourcePath);
            Directory.CreateDirectory(destinationPath);
            string[] destinationFiles = Directory.GetFiles(destinationPath, "*.exe");
            
            Boolean copy = true;
            // Any running executable found in the destination, apart from ProgramaBackup,
            // UpdateService and Patrol, stops the copy of this directory. It also sets copySkipped
            // so that the caller keeps the extracted files.
            foreach (string file in destinationFiles)
            {
                //Verifica se há processos abertos bloqueando a cópia dos arquivos
                String processName = file.Substring(file.LastIndexOf("\\") + 1).Replace(".exe", "");
                if (Utilitaries.isProcessRunning(processName) && !processName.Equals(ProgramaBackupProcess) && !processName.Equals(UpdateServiceProcess) && !processName.Equals(PatrolProcess))
                {
                    copy = false;
                    copySkipped = true;
                    log.WriteEntry("Cópia dos arquivos não efetuada pois o processo " + processName + " está em execução.", EventLogEntryType.Warning, EventID);
                    return;
                }
            }

            if (copy)
            {
                foreach (string file in sourceFiles)
                {
                    // Processes started from executables in LocalPath are stopped again before
                    // every single file, not just once per directory.
                    killOpenProcesses(log);

                    // These files are never overwritten: database and log files, the ID text
                    // files, the service's own executables and ovo.dll. ProgramaBackup.exe is
                    // skipped only while its process is running.
                    if (file.EndsWith(".mdf", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith(".ldf", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("ArqID.txt", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("ArqIDServidor.txt", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("MibeVio.mdf", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("MibeVio_log.ldf", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("updateservice.exe", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("Patrol.exe", StringComparison.InvariantCultureIgnoreCase) ||
                        file.EndsWith("ovo.dll", StringComparison.InvariantCultureIgnoreCase) ||
                        (file.EndsWith("ProgramaBackup.exe", StringComparison.InvariantCultureIgnoreCase) && Utilitaries.isProcessRunning("ProgramaBackup")))
                    {
                        continue;
                    }

                    Utilitaries.copyFile(file, destinationPath);
                    log.WriteEntry("Arquivo copiado: " + file, EventLogEntryType.Information, EventID);
                }
            }
        }

        /// <summary>
        /// Retries folders already extracted by an earlier run, checking the installer, stable and
        /// unstable folders in that order. Each existing folder goes through the same version check
        /// and copy as a fresh extraction.
        /// </summary>
        public static void copyAlreadyExtractedFiles(EventLog log)
        {
            try
            {
                bool exists = false;
                
                if (Directory.Exists(installerTempPath))
                {
                    copyFileProcess(log, installerTempPath, LocalPath);
                    exists = true;
                }
                if (Directory.Exists(stableTempPath))
                {
                    copyFileProcess(log, stableTempPath, LocalPath);
                    exists = true;
                }
                if (Directory.Exists(unstableTempPath))
                {
                    copyFileProcess(log, unstableTempPath, LocalPath);
                    exists = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies one directory level and then recurses. The destination subfolder takes the last
        /// segment of the source folder, so "...\s\img" is copied into destinationPath + "img\".
        /// </summary>
        private static void copyFilesRecurive(EventLog log, string sourcePath, string destinationPath)
        {
            copyFiles(log, sourcePath, destinationPath);

            string[] directories;
            directories = Directory.GetDirectories(sourcePath);

            foreach (string directory in directories)
                copyFilesRecurive(log, directory,
                    Path.GetFullPath(destinationPath + directory.Substring(directory.LastIndexOf("\\") + 1) + "\\"));
        }

        /// <summary>
        /// Copies a package only if its version passes checkUpdateVersion. The temp folder and its
        /// zip are deleted only when no directory in the tree was skipped, so a blocked package
        /// stays on disk for a later attempt.
        /// </summary>
        private static void copyFileProcess(EventLog log, string sourcePath, string destinationPath)
        {
            if (checkUpdateVersion(log, sourcePath))
            {
                copySkipped = false;
                copyFilesRecurive(log, sourcePath, destinationPath);
                if (copySkipped)
                    return;
                deleteTempPath(log, sourcePath);
                // Rebuilds the package's zip path from its folder, so "...\tempUpdate\s" becomes
                // "...\tempUpdate\s.zip", in case the zip is still present.
                string fileToDelete = Path.GetFullPath(sourcePath.Substring(0, sourcePath.LastIndexOf("\\")) + "\\" + sourcePath.Substring(sourcePath.LastIndexOf("\\") + 1) + ".zip");
                if (File.Exists(fileToDelete))
                    File.Delete(Path.GetFullPath(fileToDelete));
                log.WriteEntry("Finalizada cópia dos arquivos.\n\nOrigem: " + sourcePath + "\nDestino: " + destinationPath, EventLogEntryType.Information, EventID);
                // Stores true through UpdateServiceDAL.setAutoUpdate once a package has been fully
                // copied.
                setAutoUpdate(true);
            }
            else
            {
                log.WriteEntry("Cópia dos arquivos não efetuada pois a versão instalada é mais recente que a baixada", EventLogEntryType.Warning, EventID);
                // An older package is discarded instead of being kept for a retry.
                deleteTempPath(log, sourcePath);
            }
        }

        /// <summary>
        /// Deletes the folder recursively. A missing folder is only logged and is not treated as an
        /// error.
        /// </summary>
        private static void deleteTempPath(EventLog log, string tempPath)
        {
            try
            {
                if (Directory.Exists(tempPath))
                {
                    (new DirectoryInfo(tempPath)).Delete(true);
                    log.WriteEntry("O caminho temporário " + tempPath + " foi removido.", EventLogEntryType.Information, EventID);
                }
                else
                    log.WriteEntry("O caminho temporário " + tempPath + " não foi removido pois não foi encontrado.", EventLogEntryType.Information, EventID);
            }
            catch (Exception)
            {

                throw;
            }
            
        }

        public static void setAutoUpdate(Boolean value)
        {
            try
            {
                UpdateServiceDAL.setAutoUpdate(value);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// True while any of the three extracted package folders exists, which is the case after a
        /// skipped copy.
        /// </summary>
        public static Boolean hasUpdaterFilesReadyToInstall()
        {
            try
            {
                return Directory.Exists(installerTempPath) || Directory.Exists(stableTempPath) || Directory.Exists(unstableTempPath);
            }
            catch (Exception)
            {
                
                throw;
            }
        }

        /// <summary>
        /// Starts one check cycle. Nothing is downloaded or extracted when the server lists no zip
        /// files.
        /// </summary>
        public static void checkDownloadAndExtractUpdateFiles(EventLog eventLog)
        {
            var resultado = getNeededUpdates(eventLog);

            if (resultado.Any())
            {
                downloadFiles(resultado, eventLog);
                extractFilesProcess(eventLog);
            }
        }

        public static Boolean checkCurrentVersionIsUpdated()
        {
            Int32 buildVersion = FileVersionInfo.GetVersionInfo(MibevioFullPath).FilePrivatePart;
            return UpdateServiceDAL.getDbVersion().Equals(buildVersion);
        }

        public static Boolean checkVersionDbUpdate(Int32 versao_app)
        {
            // True when the database version is lower than the given application version.
            return UpdateServiceDAL.getDbVersion() < versao_app;
        }

        /// <summary>
        /// Kills every process whose name matches an executable in LocalPath except UpdateService
        /// and Patrol; unlike the check in copyFiles, ProgramaBackup is not spared here. The
        /// returned list holds an executable path once per killed process, so several instances of
        /// one program give duplicates. Errors are logged before being rethrown.
        /// </summary>
        public static List<string> killOpenProcesses(EventLog eventLog)
        {
            try
            {
                List<string> openedProcess = new List<string>();

                eventLog.WriteEntry("Verificando se há processos do MibeVio que necessitam ser encerrados antes da tentativa de cópia dos arquivos.", EventLogEntryType.Information, EventID);

                string[] localFiles = Directory.GetFiles(LocalPath, "*.exe");
                foreach (String file in localFiles)
                {
                    String processName = file.Substring(file.LastIndexOf("\\") + 1).Replace(".exe", "");
                    if (!processName.Equals(UpdateServiceProcess) &&
                        !processName.Equals(PatrolProcess))
                    {
                        foreach (var process in Process.GetProcessesByName(processName))
                        {
                            eventLog.WriteEntry("Finalizando processo " + process.ProcessName + ".", EventLogEntryType.Information, EventID);
                            openedProcess.Add(file);
                            process.Kill();
                            eventLog.WriteEntry("Processo " + process.ProcessName + " finalizado.", EventLogEntryType.Information, EventID);
                        }
                    }
                }

                return openedProcess;
            }
            catch (Exception e)
            {
                eventLog.WriteEntry(Utilitaries.getExceptionCustomMessage(e), EventLogEntryType.Error, EventID);
                throw e;
            }
        }
    }
}
