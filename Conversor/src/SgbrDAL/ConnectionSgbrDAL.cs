/*
 * Builds the Firebird connection string from a fixed text file that is reread line by line on
 * every call. The first line is the database, the second the user and the third the password. The
 * server is always localhost with UTF8.
 */
using System.Collections.Generic;
using System.IO;

namespace Conversor.SgbrDAL
{
    public class ConnectionSgbrDAL
    {
        public static string getCon()
        {
            string ret;
            List<string> confs = new List<string>();

            string line = "";
            string fileName = @"C:\Sgbr\ArqID.txt";
            
            if (!File.Exists(fileName))
                throw new Util.Exceptions.ExceptionFP("Não foi possivel encontrar o arquivo de configurações do shop control no caminho: " + fileName);

            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);

            while ((line = sr.ReadLine()) != null)
            {
                confs.Add(line);
            }

            sr.Close();
            fs.Close();

            // A file with fewer than three lines makes the list indexer throw
            // ArgumentOutOfRangeException.
            ret = "User=" + confs[1].ToString() + ";Password=" + confs[2].ToString() + ";Database=" + confs[0].ToString() + ";DataSource=localhost;Charset=UTF8;";
            return ret;
        }
    }
}
