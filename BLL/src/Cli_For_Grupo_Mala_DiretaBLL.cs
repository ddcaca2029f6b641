/*
 * Validates and stores the links between a client record and a mailing group through a SQL
 * data-access object, filtering on Ide, Status and client. Both save overloads send each link
 * through isValid and then insert or update it, with valNotExists making that choice. A link whose
 * Status is Desativo goes to del instead. del and saveTransaction open a transaction on the shared
 * DbHelper.get, and on any exception they roll back and rethrow. The oldSave and oldDel methods
 * follow the same flow through a repository and an entity context.
 */
using Entity;
using System;
using System.Collections.Generic;
using DAL;
using DAL.Repositorys;
using System.Data.SqlClient;
using System.Data;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class Cli_For_Grupo_Mala_DiretaBLL
    {
        /// <summary>
        /// The client check throws a plain Exception and the group check throws ExceptionFP.
        /// Grupo_Mala_DiretaObj is dereferenced, so it must be set before the call.
        /// </summary>
        public static void isValid(Cli_For_Grupo_Mala_Direta obj)
        {
            if (obj.Cli_For__Ide.isEmpty())
                throw new Exception("Erro ao localizar cliente");

            if (obj.Grupo_Mala_DiretaObj.Codigo == 0)
                throw new ExceptionFP("Grupo não encontrado");
        }

        public static void save(Cli_For_Grupo_Mala_Direta obj)
        {
            isValid(obj);
            Cli_For_Grupo_Mala_DiretaDAL db = new Cli_For_Grupo_Mala_DiretaDAL();

            // In sync bridge mode the DataAlteracao set by the caller is kept as it is.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            // The Ide is assigned before the existence check, so a new link gets a fresh Guid that
            // valNotExists finds no row for, and it is inserted.
            if (obj.Ide.Equals(System.Guid.Empty))
                obj.Ide = Guid.NewGuid();

            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Every link is stamped with the client's Ide and Codigo before it is dispatched. An empty
        /// list does nothing.
        /// </summary>
        public static void save(List<Cli_For_Grupo_Mala_Direta> listGrupos, Cli_For cliente)
        {
            foreach (Cli_For_Grupo_Mala_Direta grupo in listGrupos)
            {
                grupo.Cli_For__Ide = cliente.Ide;
                grupo.Cli_For = cliente.Codigo;

                // Links marked Desativo are deleted instead of saved, so a caller removes a link
                // by flagging it in the list.
                if (!grupo.Status.Equals(Registro.Status.Desativo.toInt()))
                    save(grupo);
                else
                    del(grupo);
            }
        }

        /// <summary>
        /// Returns true when no row has obj.Ide, whatever its Status. save uses this to choose
        /// between insert and update.
        /// </summary>
        public static bool valNotExists(Cli_For_Grupo_Mala_Direta obj)
        {
            var db = new Cli_For_Grupo_Mala_DiretaDAL();
            db.where = $@"({SqlFilter.equal<int>(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        /// <summary>
        /// Returns true when at least one link that is not deactivated points at group codigoGrupo.
        /// </summary>
        public static bool isValidClienteComGrupoMalaDireta(int codigoGrupo)
        {
            var db = new Cli_For_Grupo_Mala_DiretaDAL();
            db.where = $@"({SqlFilter.equal<int>(() => db.tbl.Grupo_Mala_Direta)}) AND
                          ({SqlFilter.notEqual<int>(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Grupo_Mala_Direta), SqlDbType.Int, codigoGrupo),
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativo.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// The bare throw after Rollback rethrows the original exception with its stack trace
        /// intact.
        /// </summary>
        public static void saveTransaction(Cli_For_Grupo_Mala_Direta obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Looks up a link by Ide and skips rows whose Status is Desativo.
        /// </summary>
        public static Cli_For_Grupo_Mala_Direta get(Guid ide)
        {
            var db = new Cli_For_Grupo_Mala_DiretaDAL();
            db.where = SqlFilter.equal<int>(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual<int>(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativo.toInt())
            };

            return db.get();
        }

        public static void del(Cli_For_Grupo_Mala_Direta obj)
        {
            try
            {
                Cli_For_Grupo_Mala_DiretaDAL db = new Cli_For_Grupo_Mala_DiretaDAL();

                // The permission and validation checks run before BeginTransaction.
                CommonBLL.valPermissao(Tela.Grupo_Mala_Direta, Tipo.Apagar);
                isValid(obj);

                DbHelper.get.BeginTransaction();

                // With BridgeOn off, the row is physically deleted. With it on, the link is kept,
                // marked Desativo and saved, so queries that exclude Desativo no longer return it.
                if (!Login.get.BridgeOn)
                {
                    db.where = $"({SqlFilter.equalOnlyField<int>(() => db.tbl.Ide)})";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
                    };

                    db.del();
                }
                else
                {
                    obj.Status = Registro.Status.Desativo.toInt();
                    obj.DataAlteracao = DateTime.Now;
                    // This nested save runs inside the transaction begun above.
                    save(obj);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static List<Cli_For_Grupo_Mala_Direta> list(Guid cliente)
        {
            var db = new Cli_For_Grupo_Mala_DiretaDAL();
            db.where = $@"{SqlFilter.notEqual<int>(() => db.tbl.Status)} AND {SqlFilter.equal<int>(()=> db.tbl.Cli_For__Ide)} ";
            db.param = new List<SqlParameter> 
            { 
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Desativo.toInt()),
                SqlDbParameter.create( SqlFilter.get<int>(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente)
            };
            
        // Grupo_Mala_DiretaBLL.get is called once per returned link to fill Grupo_Mala_DiretaObj.
        var list = db.list();
            foreach (var item in list)
            {               
                item.Grupo_Mala_DiretaObj= Grupo_Mala_DiretaBLL.get(item.Grupo_Mala_Direta);
            }
            return list;
        }

        #region OLD CODE

        /// <summary>
        /// Does the same insert-or-update as save, but through the repository and the given
        /// context, and commits the repository on every call.
        /// </summary>
        [Obsolete("Método depreciado, migrado para SQL", false)]
        public static void oldSave(Cli_For_Grupo_Mala_Direta obj, dbEntities context)
        {
            var repo = new Cli_For_Grupo_Mala_DiretaRepository();
            isValid(obj);

            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            if (obj.Ide.Equals(System.Guid.Empty))
                obj.Ide = Guid.NewGuid();

            if (repo.Find(context, obj.Ide) == null)
                repo.Add(obj, context);
            else
                repo.Update(obj, context);

            repo.Commit();
        }

        [Obsolete("Método depreciado, migrado para SQL", false)]
        public static void oldSave(List<Cli_For_Grupo_Mala_Direta> listMalaDireta, Cli_For cliente, dbEntities context)
        {
            var repo = new Cli_For_Grupo_Mala_DiretaRepository();
            foreach (Cli_For_Grupo_Mala_Direta x in listMalaDireta)
            {
                // The Ide is assigned here before dispatch, so oldDel also receives a link that
                // has an Ide.
                if (x.Ide.Equals(System.Guid.Empty))
                    x.Ide = Guid.NewGuid();

                x.Cli_For__Ide = cliente.Ide;
                x.Cli_For = cliente.Codigo;

                if (!x.Status.Equals(Util.Enumerators.Registro.Status.Desativo.toInt()))
                    oldSave(x, context);
                else
                    oldDel(x, context);
            }
        }

        [Obsolete("Método depreciado, migrado para SQL", false)]
        public static void oldDel(Cli_For_Grupo_Mala_Direta grupo, dbEntities context)
        {
            var db = new Cli_For_Grupo_Mala_DiretaRepository();
            // With BridgeOn, only DataAlteracao is refreshed and the entity is updated with
            // whatever Status the caller gave it. Otherwise the matching rows are deleted.
            if (Login.get.BridgeOn)
            {
                grupo.DataAlteracao = DateTime.Now;
                db.Update(grupo, context);
            }
            else
                db.Delete(e => e.Ide == grupo.Ide, context);

            db.Commit();
        }

        #endregion
    }
}
