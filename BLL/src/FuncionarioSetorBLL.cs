/*
 * Holds the business rules for FuncionarioSetor records: validation, insert-or-update by Ide, a
 * transactional save with permission check and log, delete, lookups, paged search, a date-range
 * listing for the sync bridge, and the next free code. Each operation builds a fresh
 * FuncionarioSetorDAL, sets its where, param and paging fields, then calls one query method. Every
 * filter and its parameters are built from the same field expressions. Reads other than
 * listAllBridge and valNotExists skip rows whose Status is Apagado. Transactions run on the shared
 * DbHelper.get, and any failure rolls back and rethrows.
 */
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL;
using DAL.DataRecords;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Linq;
using Util.Extensions;
using Util.Enumerators;
using Util.Exceptions;

namespace BLL
{
    public class FuncionarioSetorBLL
    {
        #region Validation        
        #region Valids        
        /// <summary>
        /// The checks run in order, and the first one that fails throws ExceptionFP. Codigo must be
        /// greater than zero, so a zero or negative code is rejected.
        /// </summary>
        public static void isValid(FuncionarioSetor obj)
        {
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");
            if (obj.Codigo.isLessThanEqualToZero())
                throw new ExceptionFP("Código é obrigatório.");
            if (obj.Nome.isEmpty())
                throw new ExceptionFP("Nome é obrigatório");
        }

        /// <summary>
        /// Deletion is refused while FuncionarioBLL.hasAnySetor reports that any funcionário still
        /// uses this setor.
        /// </summary>
        public static void isValidDelete(Guid setorIde)
        {
            if (FuncionarioBLL.hasAnySetor(setorIde))
                throw new ExceptionFP("Não é possível excluir o setor! Ele está sendo utilizado por um ou mais funcionários.");
        }
        #endregion
        #region Not Exists            
        /// <summary>
        /// Matches on Ide alone with no Status filter. A row already marked Apagado therefore
        /// counts as existing, and save updates it instead of inserting a duplicate.
        /// </summary>
        public static bool valNotExists(FuncionarioSetor obj)
        {
            var db = new FuncionarioSetorDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Ide , SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        #endregion
        #endregion

        #region Save        
        /// <summary>
        /// Opens no transaction of its own, so callers that need atomicity wrap it.
        /// </summary>
        public static void save(FuncionarioSetor obj)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // Under the sync bridge, DataAlteracao is left as received, so the incoming timestamp
            // is stored unchanged.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = System.DateTime.Now;
            // Runs after the Ide is generated, so an object that arrives with an empty Ide passes
            // the Ide check.
            isValid(obj);
            var db = new FuncionarioSetorDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// The permission check and log entry apply only outside the sync bridge. The log is
        /// written inside the same transaction before save, so a failed save also discards the log
        /// entry.
        /// </summary>
        public static void saveComLogTransaction(FuncionarioSetor obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.FuncionarioSetor, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.FuncionarioSetor.logGravou(obj.Ide.ToString()), Tela.FuncionarioSetor);
                }
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion
        #region Del            
        /// <summary>
        /// The usage check runs before the transaction begins, so a refused delete writes no log
        /// and needs no rollback.
        /// </summary>
        public static void del(Guid ideFuncionarioFuncao)
        {
            try
            {
                FuncionarioSetorBLL.isValidDelete(ideFuncionarioFuncao);
                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.FuncionarioSetor.logApagou(ideFuncionarioFuncao.ToString()), Tela.FuncionarioSetor);
                // With the bridge on, the row is kept and marked Apagado through save. That also
                // refreshes DataAlteracao when not syncing, so listAllBridge can pick up the
                // deletion. Otherwise the row is physically removed.
                if (!Login.get.BridgeOn)
                {
                    var db = new FuncionarioSetorDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(() => db.tbl.Ide , SqlDbType.UniqueIdentifier, ideFuncionarioFuncao)
                    };
                    db.del();
                }
                else
                {
                    var obj = get(ideFuncionarioFuncao);
                    obj.Status = (int)Registro.Status.Apagado;
                    save(obj);
                }
                DbHelper.get.Commit();
            }
            catch (Exception ex)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region Get        
        /// <summary>
        /// Returns only a row that is not Apagado.
        /// </summary>
        public static FuncionarioSetor get(Guid ideFuncionarioFuncao)
        {
            var db = new FuncionarioSetorDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND \r\n                          " +
                          "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Ide , SqlDbType.UniqueIdentifier, ideFuncionarioFuncao),
                SqlDbParameter.create(() => db.tbl.Status , SqlDbType.Int, ((int)Registro.Status.Apagado))
            };
            return db.get();
        }
        public static FuncionarioSetor get(int codigo)
        {
            var db = new FuncionarioSetorDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ") AND \r\n                          " +
                          "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Codigo , SqlDbType.Int, codigo),
                SqlDbParameter.create(() => db.tbl.Status , SqlDbType.Int, ((int)Registro.Status.Apagado))
            };
            return db.get();
        }
        #endregion

        #region List & ListAll        
        /// <summary>
        /// A term starting with '*' is treated as several terms. For example, "*ab*cd" becomes
        /// ["AB","CD"] and is passed to likeAll on Nome, with special characters removed, or on
        /// Codigo. A plain term such as "ab" becomes a prefix match "ab%" on Nome or Codigo. An
        /// empty orderBy sorts by Codigo ascending.
        /// </summary>
        public static List<FuncionarioSetor> list(string searchCriterio, string orderBy, int skip, int take)
        {
            var db = new FuncionarioSetorDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.orderby = orderBy.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.Codigo) : orderBy;
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Status , SqlDbType.Int, ((int)Registro.Status.Apagado))
            };
            if (searchCriterio.isNotEmpty())
            {
                if (searchCriterio.Substring(0, 1).Equals("*"))
                {
                    // For a lone "*", Substring(1) is empty, so the split yields one empty term.
                    var searchAux = searchCriterio.ToUpper().Substring(1).Split('*').ToList();
                    db.where = db.where + " AND (" +
                               SqlFilter.likeAll(() => db.tbl.Nome, searchAux, removerEspeciais: true) + " OR " +
                               SqlFilter.likeAll(() => db.tbl.Codigo, searchAux, selectAll: false) +
                               ")";
                }
                else
                {
                    db.where = db.where + " AND (" +
                               SqlFilter.like(() => db.tbl.Nome) + " OR " +
                               SqlFilter.like(() => db.tbl.Codigo) +
                               ")";
                    db.param.Add(SqlDbParameter.create(() => db.tbl.Nome, SqlDbType.VarChar, searchCriterio + "%"));
                    db.param.Add(SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.VarChar, searchCriterio + "%"));
                }
            }
            // skip and take pass straight to listPagination to select the requested page.
            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }

        public static List<FuncionarioSetor> listAllBridge()
        {
            var db = new FuncionarioSetorDAL();
            // Applies no Status filter, so rows marked Apagado inside the sync window are returned
            // too.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        /// <summary>
        /// Considers only rows with Codigo above zero that are not Apagado. If getLast returns 7
        /// for Codigo, the result is 8. Codes held only by Apagado rows are not counted.
        /// </summary>
        public static int nextCodigo()
        {
            var db = new FuncionarioSetorDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo);
            db.where = "(" + SqlFilter.greater(() => db.tbl.Codigo) + ") AND\r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Codigo , SqlDbType.Int, 0),
                SqlDbParameter.create(() => db.tbl.Status , SqlDbType.Int, ((int)Registro.Status.Apagado))
            };
            return db.getLast() + 1;
        }
        #endregion
    }
}
