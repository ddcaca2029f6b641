/*
 * Builds the SQL Server connection string that the DAL classes here use, on every call. It reads
 * the server, user and password from the first three lines of a text file at a fixed path, and the
 * catalog name is fixed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Util.Exceptions;

namespace Conversor.ShopDAL
{
    public class ConnectionShopDAL
    {
        public static string getCon()
        {
            string retorno = "";

            List<String> linha = new List<String>();
            string ret = "";

            string caminho = @"C:\Shop8\ArqID.txt";
            // A missing file throws ExceptionFP before any read is attempted.
            if (!File.Exists(caminho))
                throw new ExceptionFP("Não foi possivel encontrar o arquivo de configurações do shop control no caminho: " + caminho);

            FileStream fileStream = new FileStream(caminho
                , FileMode.Open, FileAccess.Read);
            StreamReader streamReader = new StreamReader(fileStream);
                        
            while ((ret = streamReader.ReadLine()) != null)
            {
                linha.Add(ret);
            }
            streamReader.Close();
            fileStream.Close();
            
            // Line one is the data source, line two the user ID and line three the password. A
            // file with fewer lines throws ArgumentOutOfRangeException, and any extra lines are
            // ignored.
            retorno = "Data Source=" + linha[0].ToString() + ";Initial Catalog=S8_Real;" +
                "User ID=" + linha[1].ToString() + ";Password=" + linha[2].ToString();

            return retorno;
        }
    }
}
