/*
 * Keeps the photo row of a subclass, keyed by CodigoSubclasse, in step with what SubclasseBLL
 * saves or deletes. save treats a null Foto as a request to remove the row; otherwise it inserts
 * when no row has that code and updates the existing one when there is.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.CustomClasses;
using Util.Enumerators;

using Util.Extensions;
using DALCore;
using DAL.DataRecords;
using static BLL.CommonBLL;
using static BLL.LogBLL;
using DAL;

namespace BLL
{
    public class Subclasse_FotoBLL
    {
        public static void save(Subclasse_Foto obj)
        {
            Subclasse_FotoDAL db = new Subclasse_FotoDAL();
            // A missing photo deletes any stored row for this subclass, so clearing the image on
            // the record also clears it in the database.
            if (obj.Foto == null)
            {
                del(obj.CodigoSubclasse);
                return;
            }
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// True when no photo row exists for obj.CodigoSubclasse, which decides insert against
        /// update in save.
        /// </summary>
        public static bool valNotExists(Subclasse_Foto obj)
        {
            Subclasse_FotoDAL db = new Subclasse_FotoDAL();
            db.where = "(" + SqlFilter.equal(()=> db.tbl.CodigoSubclasse) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.CodigoSubclasse), SqlDbType.Int, obj.CodigoSubclasse)
            };
            return db.notExists();
        }

        public static void del(int pk)
        {
            Subclasse_FotoDAL db = new Subclasse_FotoDAL();
            db.where = "(" + SqlFilter.equalOnlyField(()=> db.tbl.CodigoSubclasse) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.CodigoSubclasse), SqlDbType.Int, pk)
            };
            db.del();
        }

        /// <summary>
        /// Removes every photo row; SubclasseBLL.delAll calls it after deleting all subclasses.
        /// </summary>
        public static void delAll()
        {
            Subclasse_FotoDAL db = new Subclasse_FotoDAL();
            db.delAll();
        }
    }
}
