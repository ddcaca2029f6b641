/*
 * Reads and writes branch photo rows through Filial_FotoDAL, keyed by the Filial column. Each
 * method builds a fresh DAL, sets its where text from a SqlFilter helper and its parameter list,
 * then calls one operation. save chains valNotExists with insert or update, and getLogo wraps get.
 */
using System.Data;
using Entity;
using DALCore.Databases.SqlRecords;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Drawing.Imaging;

namespace BLL
{
    public class Filial_FotoBLL
    {
        /// <summary>
        /// Returns true when no row has obj.Filial, so save uses it to pick insert or update.
        /// </summary>
        public static bool valNotExists(Filial_Foto obj)
        {
            var db = new DAL.Filial_FotoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Filial) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial), SqlDbType.Int, obj.Filial)
            };
            
            return db.notExists();
        }

        /// <summary>
        /// Two round trips: the existence check runs first, then the insert or update goes through
        /// a separate DAL instance.
        /// </summary>
        public static void save(Filial_Foto obj)
        {
            var db = new DAL.Filial_FotoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static Filial_Foto get(int pk)
        {
            var db = new DAL.Filial_FotoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Filial) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial), SqlDbType.Int, pk)
            };
            
            return db.get();
        }

        public static void del(int pk)
        {
            var db = new DAL.Filial_FotoDAL();
            db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Filial) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial), SqlDbType.Int, pk)
            };
            db.del();
        }

        /// <summary>
        /// Same parameter as del, but the filter comes from notEqualOnlyField, so which rows go
        /// depends on that filter rather than on matching pk.
        /// </summary>
        public static void delNotOnly(int pk)
        {
            var db = new DAL.Filial_FotoDAL();
            db.where = "(" + SqlFilter.notEqualOnlyField<int>(() => db.tbl.Filial) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial), SqlDbType.Int, pk)
            };
            db.del();
        }

        /// <summary>
        /// Any exception raised by get or by reading Foto is swallowed, so the caller gets null
        /// instead of an error.
        /// </summary>
        public static byte[] getLogo(int pk)
        {
            byte[] temp = null;
            try
            {
                temp = get(pk).Foto;

            }
            catch
            {
                // ignored
            }

            return temp;
        }

        public static List<Filial_Foto> listLogoFilialByCodigo(List<int> listCodigo)
        {
            var db = new DAL.Filial_FotoDAL();
            // The codes are passed straight into the filter text, and no SqlParameter list is set.
            db.where = "(" + SqlFilter.inForInt<int>(() => db.tbl.Filial, listCodigo) + ")";
            return db.list();
        }
    }
}
