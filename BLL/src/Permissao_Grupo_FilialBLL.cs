/*
 * Stores, lists and removes Permissao_Grupo_Filial rows, each method creating its own
 * Permissao_Grupo_FilialDAL and setting its where text and parameters before one DAL call. save
 * uses valNotExists to choose between insert and update. del either deletes by Ide or, when
 * Login.get.BridgeOn is set, marks the row EXCLUIDO and goes through save.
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
    public class Permissao_Grupo_FilialBLL
    {

        /// <summary>
        /// The filter uses Ide alone, so the result is true when no row with obj.Ide is stored; no
        /// other field of obj is compared.
        /// </summary>
        public static Boolean valNotExists(Permissao_Grupo_Filial obj)
        {
            var db = new Permissao_Grupo_FilialDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
				{
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide),SqlDbType.UniqueIdentifier, obj.Ide),
				};
            return db.notExists();
        }

        public static void save(Permissao_Grupo_Filial obj)
        {
            // During a sync-bridge session the Data_Alteracao already on obj is kept; otherwise
            // each save stamps the local time.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;
            // The Ide must be set before the existence check, because valNotExists looks up that
            // value; a newly generated Guid finds no row, so the object is inserted.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();
            var db = new Permissao_Grupo_FilialDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static List<Permissao_Grupo_Filial> listByGrupo(List<Permissao_Grupo> lo)
        {
            var db = new Permissao_Grupo_FilialDAL();
            // The group Ides are written into the where text as an IN list, which is why param
            // stays empty; rows of every Status are returned.
            db.where = "(" + SqlFilter.inForString(() => db.tbl.Grupo__Ide, lo.Select(i => i.Ide.ToString()).ToList()) + ")";
            db.param = new List<SqlParameter>()
			{
			};
            return db.list();
        }

        public static List<Permissao_Grupo_Filial> listByGrupoJoin(Permissao_Grupo selObj)
        {
            var db = new Permissao_Grupo_FilialDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.FilialDR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.FilialDR.TABLE_ALIAS, () => db.tbl.Filial__Codigo, () => db.tbl.FilialDR.Codigo, db.tbl.TABLE_ALIAS) ?? "";
            // The Status parameter holds the EXCLUIDO value, so soft-deleted rows are left out,
            // and the inner join also drops rows with no matching filial Codigo.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Grupo__Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
			{
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo__Ide),SqlDbType.UniqueIdentifier, selObj.Ide),
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status),SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
			};
            return db.listJoin();
        }

        public static void del(Permissao_Grupo_Filial obj)
        {
            var db = new Permissao_Grupo_FilialDAL();
            // Without the bridge the row is removed by Ide; with it, the row stays with Status
            // EXCLUIDO, and save refreshes Data_Alteracao unless IsSyncBridge is set.
            if (!Login.get.BridgeOn)
            {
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
            var db = new Permissao_Grupo_FilialDAL();
            db.delAll();
        }

        public static void delByPermissaoGrupo(Permissao_Grupo selObj)
        {
            var db = new Permissao_Grupo_FilialDAL();
            // Unlike del, this removes the group's rows whatever the bridge setting.
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Grupo__Ide) + ")";
            db.param = new List<SqlParameter>()
			{
				SqlDbParameter.create(SqlFilter.get(() => db.tbl.Grupo__Ide),SqlDbType.UniqueIdentifier, selObj.Ide),
			};
            db.del();
        }

    }
}
