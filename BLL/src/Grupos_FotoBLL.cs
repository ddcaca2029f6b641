/*
 * Stores or removes the photo row of a group, keyed by CodigoGrupo. save deletes the row when Foto
 * is null; otherwise it inserts or updates depending on whether a row already exists for that
 * code. No transaction is opened here, so the work runs inside whatever transaction the caller has
 * started.
 */
using BLL;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using Entity;
using Util.Extensions;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALCore.Databases.SqlRecords;
using System.Data;

namespace BLL
{
    public class Grupos_FotoBLL
    {
        public static void save(Grupo_Foto obj)
        {
            Grupo_FotoDAL db = new Grupo_FotoDAL();
            if (obj.Foto == null)
                del(obj.CodigoGrupo);
            else
            {
                // Existence is checked by CodigoGrupo only, so a group gets its existing row
                // updated rather than a second one added.
                if (valNotExists(obj)) //INSERT
                    db.insert(obj);
                else //UPDATE
                    db.update(obj);
            }
        }

        public static bool valNotExists(Grupo_Foto obj)
        {
            Grupo_FotoDAL db = new Grupo_FotoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.CodigoGrupo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoGrupo), SqlDbType.Int, obj.CodigoGrupo),
            };
            return db.notExists();
        }

        public static void del(int pk)
        {
            Grupo_FotoDAL db = new Grupo_FotoDAL();
            // Deletes by group code, which GrupoBLL.del passes as pk.
            db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.CodigoGrupo)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoGrupo), SqlDbType.Int, pk),
            };
            db.del();
        }
    }
}
