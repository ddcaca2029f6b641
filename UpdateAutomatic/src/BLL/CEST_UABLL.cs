using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Entity;

namespace BLL
{
    /// <summary>
    /// Imports the CEST table from a remote semicolon-separated CSV: Codigo;NCM;Nome, one NCM a
    /// line, a quoted Nome may hold ';'.
    /// </summary>
    public class CEST_UABLL
    {
        public static string[] GetCSV()
        {
            string strReqUrl = "http://files.example/files/cest.csv";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strReqUrl);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());

            string[] linhas = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            sr.Close();

            return linhas;
        }

        /// <summary>
        /// Upsert keyed on the code, stored with 7 digits. A code that repeats with another NCM adds
        /// that NCM to the list (NCMs separated by ';'). Lines with fewer than three fields or a
        /// code that is not a number (the header) are skipped.
        /// </summary>
        public static void importCEST(string line)
        {
            string[] separa = new Regex(@";(?=(?:[^""]*""[^""]*"")*(?![^""]*""))").Split(line);
            if (separa.Length < 3 || separa[0].Trim().Length == 0 || !separa[0].Trim().All(char.IsDigit))
                return;

            string codigo = separa[0].Trim().PadLeft(7, '0');
            string ncm = separa[1].Trim();

            CEST cest = DAL.CEST_UADAL.get(codigo);
            cest.Codigo = codigo;
            cest.Nome = separa[2].Trim().Trim('"');
            if (cest.NCM.Length == 0)
                cest.NCM = ncm;
            else if (!cest.NCM.Split(';').Contains(ncm))
                cest.NCM = cest.NCM + ";" + ncm;
            cest.Data_Alteracao = DateTime.Now;

            if (cest.Ide.Equals(Guid.Empty))
            {
                cest.Ide = Guid.NewGuid();
                DAL.CEST_UADAL.set(cest);
            }
            else
                DAL.CEST_UADAL.up(cest);
        }
    }
}
