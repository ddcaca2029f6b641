using System;
using System.IO;
using Entity;
using Util;

namespace UpdateService
{
    /// <summary>
    /// Helpers that UpdateService and Patrol call by this name; each one is the shared Util or
    /// Entity member of the same job, except copyFile.
    /// </summary>
    public static class Utilitaries
    {
        public static string URL_WERBSERVICE => Keys.URL_WERBSERVICE;

        public static string Criptografar(string message) => Crypto.Criptografar(message);

        public static string formataURL(string val) => Tool.formataURL(val);

        public static string getExeCurrentVersion(string fullFileName) => Tool.getExeCurrentVersion(fullFileName);

        public static void donwloadFile(string url, string path, bool clearPathBeforeDownload = false, string fileName = "") => Tool.donwloadFile(url, path, clearPathBeforeDownload, fileName);

        public static bool isProcessRunning(string process) => Tool.isProcessRunning(process);

        public static string getExceptionCustomMessage(Exception ex) => ex.getExceptionMessage();

        /// <summary>
        /// Copies the file into the folder destinationPath, creating the folder and replacing a
        /// file of the same name.
        /// </summary>
        public static void copyFile(string file, string destinationPath)
        {
            Tool.createDirectory(destinationPath);
            File.Copy(file, Path.Combine(destinationPath, Path.GetFileName(file)), true);
        }
    }
}
