/*
 * Builds the SQL Server connection string from ArqID.txt in the application base directory,
 * reading the file again on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ProgramaBackup.DAL
{
    internal class Connection
    {

        public static String getCon()
        {
            String strReturn;
            List<String> conn = new List<String>();
            String linha = "";

            String caminho = System.IO.Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory + @"\ArqID.txt");

            if (!File.Exists(caminho))
                throw new Exception("Não foi possivel encontrar o arquivo de configurações do update service no caminho: " + caminho);

            FileStream fs = new FileStream(caminho, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            while ((linha = sr.ReadLine()) != null)
            {
                conn.Add(linha);
            }

            sr.Close();
            fs.Close();

            strReturn = @"Data Source=" + conn[0].ToString() + ";Initial Catalog=MibeVio;User ID=" + conn[1].ToString() + ";Password=" + conn[2].ToString();

            return strReturn;
        }
    }
}
