/*
 * Persistence rules for the photo row tied to a family through CodigoFamilia, called from
 * FamiliaBLL.save and FamiliaBLL.del. save removes the row when Foto is null and otherwise inserts
 * or updates it after an existence check; del removes the row for one family code and delAll
 * clears every row through the DAL.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL;
using Entity;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BLL;
using Util.Extensions;

namespace BLL
{
    public class Familia_FotoBLL
    {
        public static void save(Familia_Foto obj)
        {
            Familia_FotoDAL db = new Familia_FotoDAL();

            // A null Foto removes any stored row for the family rather than saving an empty one.
            if (obj.Foto == null)
                del(obj.CodigoFamilia);

            else
            {
                if (valNotExists(obj)) db.insert(obj);
                else db.update(obj);
            }
        }

        /// <summary>
        /// True when no row has this CodigoFamilia; save uses it to choose insert over update.
        /// </summary>
        public static bool valNotExists(Familia_Foto obj)
        {
            Familia_FotoDAL db = new Familia_FotoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.CodigoFamilia) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.CodigoFamilia, SqlDbType.Int, obj.CodigoFamilia),
            };
            return db.notExists();
        }
        public static void del(int pk)
        {
            Familia_FotoDAL db = new Familia_FotoDAL();

            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.CodigoFamilia) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.CodigoFamilia, SqlDbType.Int, pk),
            };

            db.del();
        }
        public static void delAll()
        {
            Familia_FotoDAL db = new Familia_FotoDAL();
            db.delAll();
        }
    }
}
