/*
 * Builds the SQL Server connection string for the fixed Hiper catalog from C:\Hiper\ArqID.txt,
 * whose first three lines give the data source, user ID and password in that order, and throws
 * ExceptionFP when the file is missing.
 */
using Util.Exceptions;
using System.Collections.Generic;
using System.IO;

namespace Conversor.HiperDAL
{
    public class ConnectionHiperDAL
    {
        public static string getCon()
        {
            string result;
            List<string> dados = new List<string>();

            string linha = "";

            string destino = "C:\\Hiper\\ArqID.txt";

            if (!File.Exists(destino))
                throw new ExceptionFP("Não foi possivel encontrar o arquivo de configurações do shop control no caminho: " + destino);

            FileStream fs = new FileStream(destino, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fs);

            while ((linha = reader.ReadLine()) != null)
            {
                dados.Add(linha);
            }

            reader.Close();
            fs.Close();

            // A file with fewer than three lines makes the list index throw before any string is
            // returned.
            result = "Data Source=" + dados[0].ToString() + ";Initial Catalog=Hiper;User ID=" + dados[1].ToString() + ";Password=" + dados[2].ToString();

            return result;

        }
    }
}
