/*
 * Reads database connection settings from a text file in the program's folder. The file is
 * ArqID.txt or ArqIDServidor.txt, chosen by Connection.isLocal. readArqID parses its lines into an
 * ArqID, and the static getters call it on every use, so each call reopens and rereads the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Entity
{
    public class ArqID
    {
        public String DataSource { get; set; }
        public String AttachFile { get; set; }
        public String User { get; set; }
        public String Password { get; set; }
        public Int32 Timeout { get; set; }

        public ArqID()
        {
            DataSource = String.Empty;
            AttachFile = String.Empty;
            User = String.Empty;
            Password = String.Empty;
            Timeout = 0;
        }
        public static String getArqIdDataSource()
        {
            return readArqID().DataSource;
        }
        public static Int32 getArqIDTimeout() {
            return readArqID().Timeout;
        }
        public static String getArqIdFileName()
        {
            return ((Connection.isLocal()) ? "ArqID" : "ArqIDServidor") + ".txt";
        }
        /// <summary>
        /// Case-sensitive check: only ".mdf" or ".MDF" marks an attached database file, so ".Mdf"
        /// does not.
        /// </summary>
        private static Boolean isLocalDB(String datasource)
        {
            return (datasource.ToString().Contains(".mdf") || datasource.ToString().Contains(".MDF"));
        }

        //Método padrão para leitura do arquivo ArqID
        public static ArqID readArqID()
        {
            List<String> lines = new List<String>();
            String line = "";
            // Web-service hosts read from the application base directory; all others read from the
            // folder of this assembly.
            String path = (Login.get.isWebService) ? AppDomain.CurrentDomain.BaseDirectory : Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // A missing file makes FileStream throw FileNotFoundException. The file must also hold
            // at least four lines, or the indexing below throws.
            FileStream fs = new FileStream(path + "\\" + getArqIdFileName(), FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            while ((line = sr.ReadLine()) != null) lines.Add(line);
            sr.Close();
            fs.Close();
            // 0 = datasource 
            // 1 = user
            // 2 = password
            // 3 = Timeout
            ArqID arq = new ArqID();
            // Attached-file form, e.g. "s;f=d.mdf", gives DataSource "s" and AttachFile "d.mdf".
            // lines[1] and lines[2] are skipped, but lines[3] is still required.
            if (isLocalDB(lines[0]))
            {
                arq.DataSource = lines[0].ToString().Split(';')[0];
                arq.AttachFile = lines[0].ToString().Split(';')[1].Split('=')[1];
            }
            else
            {
                arq.DataSource = lines[0].ToString();
                arq.User = lines[1].ToString();
                arq.Password = lines[2].ToString();
            }
            // Timeout comes from lines[3] in both forms. Non-numeric text makes Int32.Parse throw
            // FormatException.
            arq.Timeout = Int32.Parse(lines[3].ToString());

            return arq;
        }
    }
}
