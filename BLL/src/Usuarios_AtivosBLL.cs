/*
 * Tracks active sessions as rows keyed by machine MAC address, session type and the logged-in
 * branch code. Each method builds a fresh DAL object, fills its where clause and a parameter list
 * whose names come from SqlFilter.get, then runs one operation such as delete, count, list or
 * exists. The placeholders in the where string and the parameter names must come from the same
 * field expressions, or the query will not bind. The current machine's MAC and name are read once
 * into static fields, and the branch always comes from Entity.Login.get, so a login must exist
 * before most calls.
 */
using System;
using System.Collections.Generic;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace BLL {
    public class Usuarios_AtivosBLL {
        /// <summary>
        /// Computed once when the class is first used and then reused by every current-machine
        /// filter, so a later change of network adapter is not seen.
        /// </summary>
        private static string macAtual = Util.Tool.getMACAdderess().ToUpper();
        private static string microAtual = Environment.MachineName.ToString().Trim();

        /// <summary>
        /// The delete and the insert share one transaction, so a failed insert also rolls back the
        /// delete and leaves the previous session row in place before the exception is rethrown.
        /// </summary>
        public static void save(Entity.Usuarios_Ativos obj) {
            try {
                DbHelper.get.BeginTransaction();
                delByMac(obj);
                new DAL.Usuarios_AtivosDAL().insert(obj);
                DbHelper.get.Commit();
            } catch {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void updateForeignKeysFuncionario(Guid ideAntigo, Guid ideNovo) {
            updateFuncionario__Ide(ideAntigo, ideNovo);
        }

        /// <summary>
        /// The SET placeholder and the where placeholder name the same column, so the old value
        /// gets an "old" suffix to keep the two parameters apart. Every row of the old employee is
        /// moved to the new one.
        /// </summary>
        public static void updateFuncionario__Ide(Guid ideAntigo, Guid ideNovo) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Funcionario__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Funcionario__Ide, "old") + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), System.Data.SqlDbType.UniqueIdentifier, ideNovo), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide, "old"), System.Data.SqlDbType.UniqueIdentifier, ideAntigo) };
            db.updateField();
        }

        static void delByMac(Entity.Usuarios_Ativos obj) {
            var db = new DAL.Usuarios_AtivosDAL();

            List<int> tipos = new List<int>();
            // The manager and flutterAdmin types form one group: saving a manager row removes
            // earlier manager and flutterAdmin rows for this MAC and branch, and saving a
            // flutterAdmin row does the same. Any other type removes only rows of its own type.
            if (obj.Tipo == Entity.Keys.TIPO.flutterAdmin.toInt() || obj.Tipo == Entity.Keys.TIPO.manager.toInt()) tipos.AddRange(new List<int> { Entity.Keys.TIPO.manager.toInt(), Entity.Keys.TIPO.flutterAdmin.toInt() }); else tipos.Add(obj.Tipo);

            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.MAC) + ") AND " + "(" + SqlFilter.inIntOnlyField(() => db.tbl.Tipo, tipos) + ") AND " + "(" + SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo) + ")";
            // Tipo gets no parameter here, because the type list goes into the clause that
            // inIntOnlyField builds.
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), System.Data.SqlDbType.VarChar, macAtual), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            db.del();
        }

        static void delByMacAndFilial(string mac, Entity.Keys.TIPO tipo) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.MAC) + ") AND " + "(" + SqlFilter.equalOnlyField(() => db.tbl.Tipo) + ") AND " + "(" + SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), System.Data.SqlDbType.VarChar, mac), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.Int, tipo.toInt()), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            db.del();
        }

        /// <summary>
        /// Unlike delByMacAndFilial, this has no branch filter, so it removes this MAC's rows of
        /// the given type in every branch.
        /// </summary>
        static void delByMac(string mac, Entity.Keys.TIPO tipo) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.MAC) + ") AND " + "(" + SqlFilter.equalOnlyField(() => db.tbl.Tipo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), System.Data.SqlDbType.VarChar, mac), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.Int, tipo.toInt()) };
            db.del();
        }

        /// <summary>
        /// Removes sessions of the given type in the current branch from every machine, including
        /// this one.
        /// </summary>
        public static void delAll(Entity.Keys.TIPO tipo) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Tipo) + ") AND " + "(" + SqlFilter.equalOnlyField(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.Int, tipo.toInt()), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            db.del();
        }

        /// <summary>
        /// Goes straight to the DAL's delAll with no type or branch filter set here.
        /// </summary>
        public static void dellAll() {
            new DAL.Usuarios_AtivosDAL().delAll();
        }

        /// <summary>
        /// Counts sessions on other machines, because rows with the current MAC are excluded. The
        /// joinScreenMobile and flutterAdmin types are counted together, so
        /// countItems(flutterAdmin) with two joinScreenMobile rows and one flutterAdmin row on
        /// other machines returns 3.
        /// </summary>
        public static int countItems(Entity.Keys.TIPO tipo) {
            var db = new DAL.Usuarios_AtivosDAL();

            List<int> tipos = new List<int>();
            if (tipo == Entity.Keys.TIPO.joinScreenMobile || tipo == Entity.Keys.TIPO.flutterAdmin) tipos.AddRange(new List<int> { Entity.Keys.TIPO.joinScreenMobile.toInt(), Entity.Keys.TIPO.flutterAdmin.toInt() }); else tipos.Add(tipo.toInt());

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.MAC) + ") AND " + "(" + SqlFilter.inForInt(() => db.tbl.Tipo, tipos) + ") AND " + "(" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), System.Data.SqlDbType.VarChar, macAtual), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            return db.count();
        }

        public static List<Entity.Usuarios_Ativos> listAll(Entity.Keys.TIPO tipo) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.FuncionarioDR.allFields();
            // The left join keeps session rows whose employee has no matching record; their
            // employee fields come back empty.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, db.tbl.FuncionarioDR.TABLE_ALIAS, () => db.tbl.Funcionario__Ide, () => db.tbl.FuncionarioDR.Ide, db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.equal(() => db.tbl.Tipo) + ") AND " + "(" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.Int, tipo.toInt()), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            return db.listJoin();
        }

        /// <summary>
        /// An empty macAddress falls back to this machine's MAC. The employee is taken from the
        /// login's copyUser, and the login time is local time.
        /// </summary>
        public static void insertCurrent(Entity.Keys.TIPO tipoKEY, int modosync = 0, string macAddress = "") {
            Entity.Usuarios_Ativos obj = new Entity.Usuarios_Ativos {
                Funcionario = Entity.Login.get.copyUser,
                Micro = microAtual,
                MAC = macAddress.isNotEmpty() ? macAddress : macAtual,
                Data_Login = DateTime.Now,
                Tipo = tipoKEY.toInt(),
                Filial__Codigo = Entity.Login.get.Filial.Codigo
            };

            save(obj);

            // Only flutterAdmin sessions are logged, and this runs after save so the log entry
            // points to the stored row's Ide.
            if (tipoKEY == Entity.Keys.TIPO.flutterAdmin)
                Usuarios_Ativos_LogBLL.insertCurrent(tipoKEY, "A", obj.Ide, modosync);
        }

        public static void delCurrentFilialLogada(Entity.Keys.TIPO tipo) {
            delByMacAndFilial(macAtual, tipo);
        }

        public static void dellAllByMac(Entity.Keys.TIPO tipo) {
            delByMac(macAtual, tipo);
        }

        /// <summary>
        /// Fails when this machine has no row for the type in the current branch, for example after
        /// delAll(tipo) was run from another machine; the caller then has to log in again.
        /// </summary>
        public static void valCurrentLogin(Entity.Keys.TIPO tipo) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.MAC) + ") AND " + "(" + SqlFilter.equal(() => db.tbl.Tipo) + ") AND " + "(" + SqlFilter.equal(() => db.tbl.Filial__Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.MAC), System.Data.SqlDbType.VarChar, macAtual), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.Int, tipo.toInt()), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Entity.Login.get.Filial.Codigo) };
            if (db.notExists())
                throw new Util.Exceptions.ExceptionFP("Você foi desconectado da lista de usuários ativos, entre no sistema novamente!");
        }

        /// <summary>
        /// Checks every branch and every type, so any session of the employee anywhere counts.
        /// </summary>
        public static bool valExisteByFuncionario(Guid pk) {
            var db = new DAL.Usuarios_AtivosDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Funcionario__Ide) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Funcionario__Ide), System.Data.SqlDbType.UniqueIdentifier, pk) };
            return db.exists();
        }
    }
}
