/*
 * Builds an ADO.NET connection string for the MibeVio catalog from ArqID.txt in the application's
 * base directory.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace UpdateService
{
    class Connection
    {
        public static string getCon()
        {

            string connectstring;
            List<string> LinhasLidas = new List<string>();
            String Linhas = "";          
            string con = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "\\ArqID.txt");
            // A missing file raises an exception that names the full path searched.
            if (!File.Exists(con))
                throw new System.Exception("Não foi possivel encontrar o arquivo de configurações do update service no caminho: " + con);
            FileStream fs = new FileStream(con, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
           
            // Every line is read, but only the first three are used.
            while ((Linhas = sr.ReadLine()) != null)
            {
                LinhasLidas.Add(Linhas);
            }
            sr.Close();
            fs.Close();
            // Line one is the data source, line two the user ID and line three the password; a
            // file with fewer than three lines makes this indexing throw.
            connectstring = "Data Source=" + LinhasLidas[0].ToString() + ";Initial Catalog=MibeVio;User ID=" + LinhasLidas[1].ToString() + ";Password=" + LinhasLidas[2].ToString();
            return connectstring;
        }
    }
}
