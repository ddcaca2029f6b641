/*
 * Maps free-text unit abbreviations to registered units, and imports a unit list from a downloaded
 * CSV. checkPossibilidadesUNs turns several spellings into one lookup code. GetCSV and
 * importUnidade together insert or update units per line, in the same way as the ICMS import.
 */
using Util;
using System;
using Entity;
using System.Net;

namespace BLL
{
    public class Unidade_UABLL
    {
        public static Unidades getUnidade(string v)
        {
            return DAL.Unidades_UADAL.get(v);
           
        }

        /// <summary>
        /// Input is uppercased with the current culture before comparison, so "kilo" becomes "KILO"
        /// and is looked up as "KG". Any text not listed, including "UN", falls back to "UNID". A
        /// null texto throws.
        /// </summary>
        public static Unidades checkPossibilidadesUNs(string texto)
        {
            Unidades u = new Unidades();
            if (texto.ToUpper().Equals("AMP"))
                u = getUnidade("AMPOLA");
            else if (texto.ToUpper().Equals("CAI")
                    || texto.ToUpper().Equals("CAIX")
                    || texto.ToUpper().Equals("CAIXA"))
                u = getUnidade("CX");
            else if (texto.ToUpper().Equals("DZ"))
                u = getUnidade("DUZIA");
            else if (texto.ToUpper().Equals("EMB"))
                u = getUnidade("EMBAL");
            else if (texto.ToUpper().Equals("FAR")
                     || texto.ToUpper().Equals("FRD"))
                u = getUnidade("FARDO");
            else if (texto.ToUpper().Equals("GRAMA")
                    || texto.ToUpper().Equals("G")
                    || texto.ToUpper().Equals("GR"))
                u = getUnidade("GRAMAS");
            else if (texto.ToUpper().Equals("KILO")
                    || texto.ToUpper().Equals("QUILO")
                    || texto.ToUpper().Equals("KGS"))
                u = getUnidade("KG");
            else if (texto.ToUpper().Equals("LT")
                    || texto.ToUpper().Equals("LIT"))
                u = getUnidade("LITRO");
            else if (texto.ToUpper().Equals("MT")
                     || texto.ToUpper().Equals("METRO")
                     || texto.ToUpper().Equals("MTS"))
                u = getUnidade("M");
            else if (texto.ToUpper().Equals("PAC")
                     || texto.ToUpper().Equals("PCT"))
                u = getUnidade("PACOTE");
            else if (texto.ToUpper().Equals("PÇ")
                    || texto.ToUpper().Equals("PECA")
                    || texto.ToUpper().Equals("PEÇA"))
                u = getUnidade("PC");
            else if (texto.ToUpper().Equals("UN")
                    || texto.ToUpper().Equals("UNI")
                    || texto.ToUpper().Equals("UND"))
                u = getUnidade("UNID");
            else
                u = getUnidade("UNID");
            return u;
        }
        /// <summary>
        /// Returns the downloaded file split into lines, with blank lines removed as in the ICMS
        /// import.
        /// </summary>
        public static string[] GetCSV()
        {
            string strReqUrl = "http://files.example/files/unidades.csv";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strReqUrl);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());
            
            string[] linhas = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            
            sr.Close();

            return linhas;
        }

        public static void importUnidade(string line, bool adicionaFracionados = false)
        {
            string[] separa = line.Split(';');
            // Codes longer than ten characters are skipped. Each line needs at least two fields,
            // or reading the description throws an index exception.
            if (!(separa[0].ToString().Length > 10))
            {
                Unidades un = DAL.Unidades_UADAL.get(separa[0].ToString());
                // The lookup above uses the code exactly as read; only the value that is stored is
                // uppercased.
                un.Unidade = separa[0].ToString().ToUpper();
                un.Descricao = separa[1].ToString();
                // QtdeFracionada is only ever set to true here. An existing unit that is already
                // fractional stays fractional, and only KG, MT and LT are affected.
                if (adicionaFracionados && 
                    (un.Unidade.Equals("KG") ||
                    un.Unidade.Equals("MT") ||
                    un.Unidade.Equals("LT")) )
                    un.QtdeFracionada = true;

                #region Update
                // An Empty Ide marks a new unit, which is inserted with a fresh Guid. Any other
                // Ide is updated.
                if (un.Ide.Equals(Guid.Empty))
                {
                    un.Ide = Guid.NewGuid();
                    DAL.Unidades_UADAL.set(un);
                }
                else
                    DAL.Unidades_UADAL.up(un);
                #endregion
            }
        }
    }
}
