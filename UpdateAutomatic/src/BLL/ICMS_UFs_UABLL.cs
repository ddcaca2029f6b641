/*
 * Downloads a semicolon-separated list of ICMS rates and inserts or updates one ICMS_UFs record
 * per line, keyed by origin and destination. GetCSV returns the lines, and importICMS is called
 * once for each line.
 */
using Util;
using System;
using System.Linq;
using Entity;
using System.Net;
using Util.Exceptions;

namespace BLL
{
    public class ICMS_UFs_UABLL
    {
        public static string[] GetCSV()
        {
            string strReqUrl = "http://files.example/files/icms.csv";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strReqUrl);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());

            // Splitting on both CR and LF with RemoveEmptyEntries stops CRLF line endings from
            // producing blank lines.
            string[] linhas = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            sr.Close();

            return linhas;
        }

        public static void importICMS(string line)
        {
            string[] separa = line.Split(';');
            // Lines with fewer than three fields are skipped without any error; fields after the
            // third are ignored.
            if (separa.Count() >= 3)
            {
                ICMS_UFs icms = DAL.ICMS_UFs_UADAL.get(separa[0].ToString(), separa[1].ToString());

                icms.Origem = separa[0].ToString();
                icms.Destino = separa[1].ToString();
                decimal temp = new decimal();

                // The rate is parsed with the current culture's decimal separator. A rate that
                // cannot be parsed stops the import with an ExceptionFP.
                if (decimal.TryParse(separa[2].ToString(), out temp))
                    icms.Aliquota = decimal.Parse(separa[2].ToString());

                else throw new ExceptionFP("Erro ao improtar linha: " + icms.Origem + " - " + icms.Destino);

                #region Update
                // An Empty Ide is treated as a new record: it gets a fresh Guid and is inserted.
                // Any other Ide is updated.
                if (icms.Ide.Equals(Guid.Empty))
                {
                    icms.Ide = Guid.NewGuid();
                    DAL.ICMS_UFs_UADAL.set(icms);
                }
                else
                    DAL.ICMS_UFs_UADAL.up(icms);
                #endregion
            }
        }
    }
}
