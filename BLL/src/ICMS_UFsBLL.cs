/*
 * Manages ICMS rates for origin and destination state pairs through one static ICMS_UFsRepository
 * shared by all methods. Every write validates and then commits at once. GetCSV downloads a rate
 * file and splits it into lines. importICMS takes one semicolon-separated line and updates the
 * stored pair or creates it.
 */
using DAL;
using DAL.Repositorys;
using Entity;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using Util.Exceptions;

namespace BLL
{
    public class ICMS_UFsBLL
    {
        /// <summary>
        /// One repository instance serves every call for the life of the process, and each write
        /// method ends with its Commit.
        /// </summary>
        private static ICMS_UFsRepository db = new ICMS_UFsRepository();

        #region MÉTODOS
        public static void isValid(ICMS_UFs obj)
        {
            if (string.IsNullOrEmpty(obj.Origem))
                throw new ExceptionFP("UF de origem é obrigatório");
            if (string.IsNullOrEmpty(obj.Destino))
                throw new ExceptionFP("UF de destino é obrigatório");
            // A rate of zero is accepted; only negative rates are rejected.
            if(obj.Aliquota < 0)
                throw new ExceptionFP("Aliquota deve ser positiva");
        }
        public static void save(ref ICMS_UFs obj)
        {
            isValid(obj);
            obj.Data_Alteracao = DateTime.Now;
            
            // When no row has obj.Ide, the record is new: it gets a fresh Guid before Add, and
            // because obj is passed by ref the caller sees that Ide.
            if (db.Find(obj.Ide) == null)
            {
                obj.Ide = Guid.NewGuid();
                db.Add(obj);
            }
            else
            {
                db.Update(obj);
            }
            db.Commit();
        }
        /// <summary>
        /// Works like the overload above, but passes context to Add and Update, while Find and
        /// Commit still go through the shared repository.
        /// </summary>
        public static void save(ref ICMS_UFs obj, DAL.dbEntities context)
        {
            isValid(obj);
            obj.Data_Alteracao = DateTime.Now;

            if (db.Find(obj.Ide) == null)
            {
                obj.Ide = Guid.NewGuid();
                db.Add(obj, context);
            }
            else
            {
                db.Update(obj, context);
            }
            db.Commit();
        }
        public static void del(Guid ide)
        {
            db.Delete(i => i.Ide.Equals(ide));
            db.Commit();
        }
        #endregion

        #region CONSULTAS
        public static ICMS_UFs get(Guid ide)
        {
            // Never returns null: when no row is found, a new blank ICMS_UFs is returned instead.
            return db.Find(ide) ?? new ICMS_UFs();
        }
        public static ICMS_UFs get(string origem, string destino)
        {
            return db.First(i => i.Origem.Equals(origem) && i.Destino.Equals(destino)) ?? new ICMS_UFs();
        }
        public static ICMS_UFs getDestino(string uf)
        {
            return db.First(i => i.Destino.Equals(uf)) ?? new ICMS_UFs();
        }
        public static IQueryable<ICMS_UFs> list(string criteria)
        {
            Expression<Func<ICMS_UFs, bool>> filter = null, where = null;

            where = i => !i.Ide.Equals(Guid.Empty);

            if (!string.IsNullOrEmpty(criteria))
            {
                if (criteria.Substring(0, 1).Equals("*"))
                    filter = e => e.Destino.Contains(criteria.Substring(1)) || e.Origem.Contains(criteria.Substring(1));
                else
                    filter = e => e.Destino.StartsWith(criteria) || e.Origem.StartsWith(criteria);
                
                where = Utility.And(where, filter);
            }
            return db.Get(where);
        }
        #endregion

        #region CSV
        public static string[] GetCSV()
        {
            string url = "http://downloads.example/files/icms.csv";
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            System.IO.StreamReader streamReader =
                new System.IO.StreamReader(httpWebResponse.GetResponseStream());

            // Splitting on both carriage return and newline, with empty entries dropped, handles
            // either line-ending style.
            string[] lines = streamReader.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            streamReader.Close();
            return lines;
        }
        public static void importICMS(string line)
        {
            string[] columns = line.Split(';');
            // Lines with fewer than three columns are skipped without error; "SP;RJ;12" loads the
            // SP to RJ pair, or a blank record if none exists, sets the rate to 12 and saves it.
            if (!(columns.Count() < 3))
            {
                ICMS_UFs obj = get(columns[0].ToString(), columns[1].ToString());
                obj.Origem = columns[0].ToString();
                obj.Destino = columns[1].ToString();
                decimal val;
                // A rate that doesn't parse as a decimal aborts the import with an error naming
                // the pair.
                if (decimal.TryParse(columns[2].ToString(), out val))
                    obj.Aliquota = decimal.Parse(columns[2].ToString());
                else throw new ExceptionFP("Erro ao improtar linha: " + obj.Origem + " - " + obj.Destino);
                save(ref obj);
            }
        }
        #endregion
    }
}
