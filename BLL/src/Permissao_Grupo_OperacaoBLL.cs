/*
 * Stores, lists and removes Permissao_Grupo_Operacao rows, each call working through a fresh
 * Permissao_Grupo_OperacaoDAL whose where text and parameter list are filled before one DAL
 * operation runs. save asks valNotExists whether the Ide is stored to pick insert or update, and
 * del reuses save for a soft delete when the bridge is on.
 */
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Util;
using DAL;
using DALCore;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public class Permissao_Grupo_OperacaoBLL
    {

        /// <summary>
        /// Existence is decided by obj.Ide alone, passed as a UniqueIdentifier parameter.
        /// </summary>
        public static Boolean valNotExists(Permissao_Grupo_Operacao obj)
        {
            var db = new Permissao_Grupo_OperacaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
				{
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),SqlDbType.UniqueIdentifier, obj.Ide),
				};
            return db.notExists();
        }

        public static void save(Permissao_Grupo_Operacao obj)
        {
            // Sync-bridge sessions keep the incoming Data_Alteracao; all other sessions overwrite
            // it with the current local time.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;
            // Assigning the Guid first means valNotExists searches for that new value, finds
            // nothing and sends the object to insert.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            var db = new Permissao_Grupo_OperacaoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static List<Permissao_Grupo_Operacao> listByGrupo(List<Permissao_Grupo> lo)
        {
            var db = new Permissao_Grupo_OperacaoDAL();
            // Ide strings go straight into an IN list in the where text, so no parameters are
            // needed and soft-deleted rows are included.
            db.where = "(" + SqlFilter.inForString(() => db.tbl.Grupo__Ide, lo.Select(i => i.Ide.ToString()).ToList()) + ")";
            db.param = new List<SqlParameter>()
			{
			};
            return db.list();
        }

        public static List<Permissao_Grupo_Operacao> listByGrupoJoin(Permissao_Grupo obj)
        {
            var db = new Permissao_Grupo_OperacaoDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.OperacaoDR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.OperacaoDR.TABLE_ALIAS, () => db.tbl.Operacao__Codigo, () => db.tbl.OperacaoDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";
            // Rows with Status EXCLUIDO are filtered out, so soft-deleted operations are not returned.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Grupo__Ide) + ")";
            db.param = new List<SqlParameter>()
			{
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo__Ide),SqlDbType.UniqueIdentifier, obj.Ide),
			};
            // The EXCLUIDO check runs in memory after listJoin has read every joined row of the
            // group, so excluded rows are still fetched from the database; rows without a matching
            // operation Codigo are already dropped by the inner join.
            return db.listJoin().Where(i => i.Status != Registro.Status.EXCLUIDO.toInt()).ToList();
        }

        public static void del(Permissao_Grupo_Operacao obj)
        {
            // With the bridge off the row is deleted by Ide; with it on, Status becomes EXCLUIDO
            // and save updates the existing row.
            if (!Login.get.BridgeOn)
            {
                var db = new Permissao_Grupo_OperacaoDAL();
                db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                db.param = new List<SqlParameter>()
				{
					SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),SqlDbType.UniqueIdentifier, obj.Ide),
				};
                db.del();
            }
            else
            {
                obj.Status = Registro.Status.EXCLUIDO.toInt();
                save(obj);
            }
        }

        public static void delAll()
        {
            var db = new Permissao_Grupo_OperacaoDAL();
            db.delAll();
        }

        public static void delByPermissaoGrupo(Permissao_Grupo obj)
        {
            var db = new Permissao_Grupo_OperacaoDAL();
            // All operation rows of the group are removed by Grupo__Ide, with no check of
            // BridgeOn.
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Grupo__Ide) + ")";
            db.param = new List<SqlParameter>()
			{
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo__Ide),SqlDbType.UniqueIdentifier, obj.Ide),
			};
            db.del();
        }

    }
}
