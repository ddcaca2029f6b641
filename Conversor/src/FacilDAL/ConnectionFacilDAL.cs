/*
 * Builds the MySQL connection string from the Servidor and Banco keys in the Sistema section of
 * Facil.ini, found under the user's roaming profile. The keys are read through the Windows
 * GetPrivateProfileString call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Util.Exceptions;
using System.IO;

namespace Conversor.FacilDAL
{
    class ConnectionFacilDAL
    {
        #region salvarPassagem dados arquivo INI
        /// <summary>
        /// Shared path read by findOnFile. getCon sets it first, so calling findOnFile before
        /// getCon reads from an empty path.
        /// </summary>
        private static String iniFilePath = String.Empty;
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        public static string findOnFile(string Section, string Key)
        {
            System.Text.StringBuilder data = new System.Text.StringBuilder(255);
            // Missing keys give the empty default, and values longer than 254 characters are cut
            // to fit the 255-character buffer.
            int i = GetPrivateProfileString(Section, Key, "", data, 255, iniFilePath);
            return data.ToString();
        }

        /// <summary>
        /// Each call rebuilds the path and rereads the file, throwing ExceptionFP if the file or
        /// either key is missing.
        /// </summary>
        public static String getCon()
        {
            iniFilePath = Environment.GetEnvironmentVariable("USERPROFILE")+@"\AppData\Roaming\FACIL\Facil.ini";
            if (!File.Exists(iniFilePath)) throw new ExceptionFP("Não foi possivel encontrar o arquivo de configurações do fácil no caminho: "+iniFilePath);
            
            String server = findOnFile("Sistema", "Servidor");
            String database = findOnFile("Sistema", "Banco");
            if (String.IsNullOrEmpty(server) || String.IsNullOrEmpty(database)) throw new ExceptionFP("Não foi possível localizar as configurações de banco ou servidor no arquivo INI. Verifique se os nomes da chaves são \"Servidor\" e \"Banco\"");
            return "SERVER=" + server + ";"
                       + "DATABASE=" + database + ";"
                       + "UID=facil;"
                       + "PASSWORD=<db-password>;";
        }
        #endregion
    }
}
