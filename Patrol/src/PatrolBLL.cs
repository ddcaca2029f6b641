/*
 * Reads update-file metadata from a web service, chooses which pending update to show, and reads
 * date and version information from MibeVio.exe. getFileInformations splits the service reply into
 * FileInfoAdapter records, asks UpdateServiceBLL which updates are still needed, and returns the
 * matching record; when an installer update is also pending, the installer's size is added to the
 * record's size. The two MibeVio readers throw if the executable is missing. restartOpenProcesses
 * relaunches a list of executable paths, and getReleaseNotes picks one of two fixed addresses by
 * comparing version numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using Patrol.Util;
using UpdateService;
using UpdateService.BLL;
using UpdateService.DAL;

namespace Patrol
{
    public class PatrolBLL
    {
        /// <summary>
        /// Returns null when UpdateServiceBLL reports no needed updates. It can also return null
        /// when no pending name matches a listed file and no installer update is pending.
        /// </summary>
        public static Util.FileInfoAdapter getFileInformations(EventLog eventLog)
        {
            /// RF0109 - Informações de arquivos conflitantes
            string URLWebservice = $"{Utilitaries.URL_WERBSERVICE}/Service.svc/getVersions";

            string result;

            using (WebClient wb = new WebClient())
            {
                // Network and HTTP errors from DownloadString are not caught here and reach the
                // caller.
                result = wb.DownloadString(URLWebservice);
            }

            // The reply is a flat, pipe-separated list in which each file name is followed by its
            // last write time, size and version. An error reply instead has "ERROR" first and the
            // message second.
            List<string> array = result.Replace("\"", "").Split('|').ToList();

            // The comparison ignores case and accents, so "error" also matches. The message is
            // taken from index 1, so at least one pipe is needed after the marker.
            if (array[0].equalsIgnoreCaseAccents("ERROR"))
            {
                string e = array[1];
                throw new Exception($"{PatrolConstant.EXCEPTION_ARQUIVO_ATUALIZACAO}{e}");
            }

            List<string> nomesArquivos = new List<string>()
            {
                UpdateServiceBLL.InstallerFileName, UpdateServiceBLL.StableFileName, UpdateServiceBLL.UnstableFileName
            };

            List<Util.FileInfoAdapter> versions = new List<Util.FileInfoAdapter>();

            foreach (var item in array.Where(i => nomesArquivos.Contains(i)))
            {
                // Each name is looked up again with FindIndex, so only its first occurrence is
                // used, and the next three tokens become its fields. For example, tokens [N,
                // "a\b", "15MB", "1.2"] give FileInfoAdapter(N, "ab", "15MB", "1.2").
                Util.FileInfoAdapter file = new Util.FileInfoAdapter(
                    item,
                    array[array.FindIndex(i => i.Equals(item)) + 1].Replace("\\", ""),
                    array[array.FindIndex(i => i.Equals(item)) + 2],
                    array[array.FindIndex(i => i.Equals(item)) + 3]);
                versions.Add(file);
            }

            /// RN0123 - Exibição de atualizações
            List<string> getUpdates = UpdateServiceBLL.getNeededUpdates(eventLog);

            // Verifica se existe alguma atualização para mostrar
            if (!getUpdates.Any())
                return null;

            for (int i = 0; i < getUpdates.Count; i++)
            {
                // Each pending name is cut down to its last character after ".zip" is removed. For
                // example, "pkg2.zip" becomes "2". A name that is exactly ".zip" leaves an empty
                // string, and Last() then throws InvalidOperationException.
                getUpdates[i] = getUpdates[i].Replace(".zip", "").Last().ToString();
            }

            // Guarda no objeto os nomes que podem existir para a nova versão
            List<string> versoes = new List<string>()
            {
                UpdateServiceBLL.StableFileName, UpdateServiceBLL.UnstableFileName
            };

            // This takes the first pending entry that is either the stable or the unstable file
            // name, in the order getUpdates lists them. It is null when neither is pending.
            string versaoCliente = getUpdates.Where(i => versoes.Contains(i)).FirstOrDefault();

            // Null when versaoCliente is null or when the service reply had no record of that
            // name.
            Util.FileInfoAdapter returnFileInformations = versions.Where(i => i.FileName.Equals(versaoCliente)).FirstOrDefault();

            // Verifica se tem atualização do instalador  
            if (getUpdates.Contains(UpdateServiceBLL.InstallerFileName))
            {
                // With no new version pending, the installer alone is the update shown.
                if (returnFileInformations == null)
                    return versions.Where(i => i.FileName.Equals(UpdateServiceBLL.InstallerFileName)).FirstOrDefault();
                // Both sizes are reduced to their digits before parsing. For example, "15MB" and
                // "40 MB" give 15 + 40 = 55, stored as "55MB". This needs an installer record in
                // the reply, and both sizes need at least one digit, or int.Parse throws.
                int sizeInstaller = int.Parse(versions.Where(i => i.FileName.Equals(UpdateServiceBLL.InstallerFileName)).FirstOrDefault().Size.filterChar());
                int sizeUpdate = int.Parse(returnFileInformations.Size.filterChar());

                int sizeQuantity = sizeInstaller + sizeUpdate;

                // Changes the record held in versions, which is the same object that is returned.
                returnFileInformations.Size = $"{sizeQuantity}MB";
            }

            return returnFileInformations;
        }

        internal static DateTime getMibeVioFileCreatedDate()
        {
            // RN0130 - Verificar existência do arquivo MibeVio.exe
            checkIfMibeVioExeExists();

            // Called only after the existence check, so a missing file throws the Patrol message
            // rather than returning a default date.
            return File.GetCreationTime(UpdateServiceBLL.MibevioFullPath);
        }

        /// <summary>
        /// Throws instead of returning a version when MibeVio.exe is absent.
        /// </summary>
        internal static string getMibeVioFileVersion()
        {
            // RN0130 - Verificar existência do arquivo MibeVio.exe
            checkIfMibeVioExeExists();

            // FileVersion is null when the executable carries no version resource.
            return FileVersionInfo.GetVersionInfo(UpdateServiceBLL.MibevioFullPath).FileVersion;
        }

        /// <summary>
        /// RN0130 - Verificar existência do arquivo MibeVio.exe
        /// </summary>
        private static void checkIfMibeVioExeExists()
        {
            if (!File.Exists(UpdateServiceBLL.MibevioFullPath))
            {
                throw new Exception(PatrolConstant.EXCEPTION_ARQUIVO_MIBEVIO_NAO_ENCONTRADO);
            }
        }

        /// <summary>
        /// RN0130 - Verificar necessidade de fechamento de processos MibeVio
        /// </summary>
        public static void restartOpenProcesses(List<string> openProcesses, EventLog eventLog)
        {
            // One Process object is reused for every launch; only its StartInfo is replaced on
            // each pass.
            Process process = new Process();

            eventLog.WriteEntry("Verificando se há processos do MibeVio que necessitam ser reinicializados após tentativa de cópia dos arquivos.", EventLogEntryType.Information, UpdateServiceBLL.EventID);

            try
            {
                process = new Process();
                // The first launch that fails stops the loop, so later paths in the list are not
                // started.
                foreach (string p in openProcesses)
                {
                    // Used only for the log. A path ending in "\\MibeVio.exe" gives "MibeVio".
                    var processName = p.Substring(p.LastIndexOf("\\") + 1).Replace(".exe", "");

                    eventLog.WriteEntry($"Reinicializando processo {processName}.", EventLogEntryType.Information, UpdateServiceBLL.EventID);
                    process.StartInfo = new ProcessStartInfo(p);
                    process.Start();
                    eventLog.WriteEntry($"Processo {process.ProcessName} reinicializado.", EventLogEntryType.Information, UpdateServiceBLL.EventID);
                }
            }
            catch (Exception e)
            {
                eventLog.WriteEntry($"Falha ao reiniciar o processo: {process.ProcessName}.\n{Utilitaries.getExceptionCustomMessage(e)}", EventLogEntryType.Information, UpdateServiceBLL.EventID);
                // Rethrown after logging, so callers such as the copy worker's handler still see
                // the failure.
                throw e;
            }
        }

        /// <summary>
        /// RN0177 - Site de release notes da versão
        /// </summary>
        /// <returns></returns>
        public static Uri getReleaseNotes(string update, string actual)
        {
            // Only the second dot-separated part is compared, so "2.5.0" against "2.4.9" gives 5 >
            // 4 and the first address. "3.1" against "2.4" gives 1, which is not greater than 4,
            // and the second address. A version without a dot, or with a non-numeric part, throws.
            int updateNumber = int.Parse(update.Split('.')[1]);
            int actualNumber = int.Parse(actual.Split('.')[1]);

            if (updateNumber > actualNumber)
            {
                return new Uri(@"http://melletia.example/publico/noticias_versoes.aspx");
            }
            else
            {
                return new Uri(@"http://melletia.example/publico/manual_categoria.aspx?id=10");
            }
        }
    }
}
