/*
 * Keeps one status record under a fixed id: save overwrites its text, verifStatusAbastecimentos
 * returns it and creates it with the default text if absent, and getListStatusBicos splits the
 * stored text with splitString(4).
 */
using DAL.Repositorys;
using Entity;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Regras da Classe referente a Fuel_StatusBLL
    /// </summary>
    public class Fuel_StatusBLL
    {
        private static string STATUS_DEFAULT = "FALHA";
        /// <summary>
        /// Fixed id of the only record this class reads or writes.
        /// </summary>
        private static System.Guid IDE = new System.Guid("A82EE867-8F18-4530-BDC5-56BC9CA07F9E");
        private static Fuel_StatusRepository db = new Fuel_StatusRepository();

        public static void save(string status)
        {
            // A fresh object with the fixed id is built each time, so Update replaces the stored
            // record's status.
            Fuel_Status objStatus = genNewStatus();
            objStatus.Status = status;

            if (db.Find(IDE) == null)
                db.Add(objStatus);
            else
                db.Update(objStatus);
            db.Commit();
        }

        public static Fuel_Status verifStatusAbastecimentos()
        {
            Fuel_Status obj = new Fuel_Status();
            // The record is created on first call, so callers never get null.
            if (db.Find(IDE) == null)
            {
                obj = genNewStatus();
                db.Add(obj);
                db.Commit();
            }
            else
            {
                obj = db.Find(IDE);                          
            }
            return obj;
        }

        private static Fuel_Status genNewStatus()
        {
            Fuel_Status obj = new Fuel_Status();
            obj.Ide = IDE;
            obj.Status = STATUS_DEFAULT;
            return obj;
        }

        public static string getStatusFormated()
        {
            string status = BLL.Companytec.Companytec.getStatusCanais();
            // Reads the live controller status, while getListStatusBicos parses the stored one.
            return status.formatMaxLenght(2, status.IndexOf('D') - 4);
        }
        

        public static System.Collections.Generic.List<string> getListStatusBicos()
        {
            var lReturn = new System.Collections.Generic.List<string>();
            string status = verifStatusAbastecimentos().Status;
            // While the stored status is still the default, an empty list is returned without
            // parsing.
            if (!status.Equals("FALHA"))
            {
                status = status.formatMaxLenght(2, status.IndexOf('D') - 4);
                lReturn = status.splitString(4);
            }
                
            return lReturn;
        }

    }
}
