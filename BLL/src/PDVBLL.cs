/*
 * Persists and looks up PDV records through PDVDAL. Each method builds a fresh PDVDAL, sets its
 * where clause and a matching parameter list, then calls one DAL operation. save fills in an
 * identifier and a timestamp, then picks insert or update through valNotExists. The where text and
 * the parameter both take their names from the same column expression, which is how the
 * placeholder and the SqlParameter line up. updateForeignKeysFuncionario rewrites the lock
 * reference when one identifier replaces another.
 */
using DAL;
using Entity;
using System;

namespace BLL
{
    public class PDVBLL
    {
        public static void save(PDV obj)
        {
            // A record with an empty Ide gets a new Guid here, so valNotExists then finds no
            // stored row for it and save takes the insert path.
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            // The change timestamp is set on every save, whether it ends as an insert or an
            // update.
            obj.Data_Alteracao = DateTime.Now;

            var db = new PDVDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }
        public static bool valNotExists(PDV obj)
        {
            var db = new PDVDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide));

            return db.notExists();
        }
        public static PDV get(Guid pk)
        {
            var db = new PDVDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk));

            return db.get();
        }
        /// <summary>
        /// Looks up a PDV by its machine name, sent as a VarChar parameter, instead of by the Guid
        /// key.
        /// </summary>
        public static PDV get(string machineName)
        {
            var db = new PDVDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Machine_Name) + ")";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Machine_Name), System.Data.SqlDbType.VarChar, machineName));

            return db.get();
        }
        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo)
        {
            updateBloqueado_Por__Ide(ideAntigo, ideNovo);
        }
        /// <summary>
        /// Sets Bloqueado_Por__Ide to ideNovo on the rows whose current value equals ideAntigo.
        /// Both parameters come from the same column, and the "old" suffix gives the filter's
        /// parameter a name distinct from the new value's parameter.
        /// </summary>
        public static void updateBloqueado_Por__Ide(Guid ideAntigo, Guid ideNovo)
        {
            var db = new PDVDAL();
            db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Bloqueado_Por__Ide) ?? "";
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Bloqueado_Por__Ide, "old") + ")";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Bloqueado_Por__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo));
            db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Bloqueado_Por__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo));

            db.updateField();
        }
        public static void del(Guid pk)
        {
            var db = new PDVDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";

            db.param = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk));

            db.del();
        }
        /// <summary>
        /// Runs the DAL delete with no where clause or parameters.
        /// </summary>
        public static void delAll()
        {
            new PDVDAL().delAll();
        }

    }
}
