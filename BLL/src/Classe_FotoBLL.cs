/*
 * Keeps the photo row of a class, keyed by CodigoClasse, which ClasseBLL.save fills before calling
 * save. save deletes the row when Foto is null and otherwise inserts or updates it, depending on
 * whether a row with that CodigoClasse exists.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DAL;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;
using Util;
using System.Data;
using Util.CustomClasses;

namespace BLL
{
    public class Classe_FotoBLL
    {
        public static void save(Entity.Classe_Foto obj)
        {
            var db = new Classe_FotoDAL();

            // Clearing the photo removes the row rather than storing null, so ClasseBLL's joined
            // reads stop returning that class.
            if (obj.Foto == null)
                Classe_FotoBLL.del(obj.CodigoClasse);
            else
            {
                if (valNotExists(obj))
                    db.insert(obj);
                else
                    db.update(obj);
            }
        }

        public static bool valNotExists(Entity.Classe_Foto obj)
        {
            var db = new Classe_FotoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.CodigoClasse) + ")";
            return db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CodigoClasse), SqlDbType.Int, obj.CodigoClasse)).notExists();
        }

        public static void del(int pk)
        {
            var db = new Classe_FotoDAL();
            db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.CodigoClasse) + ")";
            db.xparam(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CodigoClasse), SqlDbType.Int, pk)).del();
        }

        public static void delAll()
        {
            new Classe_FotoDAL().delAll();
        }
    }
}
