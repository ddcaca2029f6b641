/*
 * Validates, saves, looks up, lists and deletes mail-group records identified by an integer
 * Codigo. Each method builds a new Grupo_Mala_DiretaDAL, sets its where, param, orderby, skip,
 * take or field, and then calls one read or write method on it. save uses valNotExists to choose
 * between insert and update. saveTransaction and del run their work inside the shared DbHelper.get
 * transaction, roll back on any error and rethrow. Sync-bridge sessions skip the permission check,
 * the log entry and the timestamp, and listAllBridge selects rows by Data_Alteracao.
 */
using DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Linq.Expressions;
using Util.Extensions;
using Util;
using DAL.DataRecords;
using Entity;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using DALCore.Databases;

namespace BLL
{
    public class Grupo_Mala_DiretaBLL
    {
        #region METHODS
        /// <summary>
        /// Checks run in order and throw at the first failure: empty Nome, then zero Codigo, then
        /// negative Codigo, so any positive Codigo with a Nome passes.
        /// </summary>
        public static void isValid(Grupo_Mala_Direta obj)
        {
            if (String.IsNullOrEmpty(obj.Nome))
                throw new Exception("Nome é obrigatório");
            if (obj.Codigo.isZero())
                throw new Exception("Código é obrigatório.");
            if (obj.Codigo.isLessThanZero())
                throw new Exception("Código deve ser entre 1 e 9999.");
        }

        public static void save(Grupo_Mala_Direta obj)
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();

            isValid(obj);

            // A sync-bridge session keeps the Data_Alteracao it received; any other session stamps
            // local time, which listAllBridge later filters on.
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;

            // SE FOR NOVO
            if (valNotExists(obj))
            {
                // Codigo is the key, so a code not yet stored inserts a row and an existing code
                // overwrites that row.
                db.insert(obj);
            }
            else
            {
                db.update(obj);
            }
        }

        public static void saveTransaction(Grupo_Mala_Direta obj)
        {
            // The permission check, the log entry and the save share one transaction, so a failed
            // save also undoes the log entry; the bare throw rethrows the original exception.
            try
            {
                DbHelper.get.BeginTransaction();

                // The log entry is written before save, so it records the Codigo whether the save
                // becomes an insert or an update.
                if (!Login.get.IsSyncBridge) { CommonBLL.valPermissao(Tela.Grupo_Mala_Direta, Tipo.Gravar); LogBLL.save(Tipo.Gravar, Tela.Grupo_Mala_Direta.logGravou(obj.Codigo.ToString()), Tela.Grupo_Mala_Direta); }

                // MÉTODO DE GRAVAR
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

        #region CONSULTAS
        public static Grupo_Mala_Direta get(int Codigo)
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();
            // Exact match on Codigo, bound as an Int parameter rather than concatenated into the
            // SQL.
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), System.Data.SqlDbType.Int, Codigo) };

            return db.get();
        }

        public static int nextCodigo()
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();
            // Only the Codigo column is selected, and nextCodigo returns the value getLastAll
            // gives plus one, so a last code of 41 gives 42.
            db.field = SqlField.onlyField<int>(() => db.tbl.Codigo) ?? "";

            return db.getLastAll() + 1;
        }

        public static List<Grupo_Mala_Direta> list(string search_criteria, string order_by, int skip, int take)
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();

            db.skip = skip;
            db.take = take;
            // A non-empty order_by from the caller is used as given; an empty or null one falls
            // back to ascending Codigo.
            db.orderby = !String.IsNullOrEmpty(order_by) ? order_by : SqlOrderBy.ascending<int>(() => db.tbl.Codigo) ?? "";
            // Rows with Codigo 0 are always excluded; the "zero" suffix gives this parameter its
            // own name, apart from the Codigo parameter the prefix search adds.
            db.where = "(" + SqlFilter.notEqual<int>(() => db.tbl.Codigo, null, "zero") + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo, "zero"), System.Data.SqlDbType.Int, 0) };

            if (search_criteria.isNotEmpty())
            {
                // A leading '*' makes a multi-term search: "*ab*cd" becomes the terms AB and CD,
                // which likeAll matches against Nome or Codigo, with no extra parameters added
                // here.
                if (search_criteria.ElementAt(0).Equals('*'))
                {
                    List<string> param = search_criteria.ToUpper().Substring(1).Split('*').ToList();

                    db.where = db.where + " AND ((" + SqlFilter.likeAll<int>(() => db.tbl.Nome, param, true) + @")
                                OR (" + SqlFilter.likeAll<int>(() => db.tbl.Codigo, param) + "))";
                }
                else
                {
                    // Without '*' the search is a prefix match: "ab" is bound as "ab%" to both the
                    // Nome and the Codigo parameter, each as VarChar.
                    db.where = db.where + " AND ((" + SqlFilter.like<int>(() => db.tbl.Nome) + @")
                                OR (" + SqlFilter.like<int>(() => db.tbl.Codigo) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            return db.listOrderByPagination();
        }

        public static List<Grupo_Mala_Direta> listAll()
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();
            return db.listAll();
        }
        public static List<Grupo_Mala_Direta> listAllBridge()
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();
            // The "IN" and "FN" suffixes name the start and end parameters of the between filter,
            // filled from BridgeBLL.DateRangeToSync.
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.Data_Alteracao) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                                                  SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)};

            return db.list();
        }
        #endregion

        #region DELETE
        public static void del(int codigo)
        {
            try
            {
                // Permission is checked before the transaction begins; the log entry, the delete
                // and the commit then run together and are rolled back as one.
                CommonBLL.valPermissao(Tela.Grupo_Mala_Direta, Tipo.Apagar);

                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.Grupo_Mala_Direta.logApagou(codigo.ToString()), Tela.Grupo_Mala_Direta);

                Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();

                db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Codigo) + ")";
                db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo) };

                db.del();

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Deletes every row through the DAL directly, with no permission check, log entry or
        /// transaction of its own.
        /// </summary>
        public static void delAll()
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();
            db.delAll();
        }
        #endregion

        #region VALIDATES
        /// <summary>
        /// Returns true when no stored row has obj.Codigo; save treats that as a new record.
        /// </summary>
        public static bool valNotExists(Grupo_Mala_Direta obj)
        {
            Grupo_Mala_DiretaDAL db = new Grupo_Mala_DiretaDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo) };

            return db.notExists();
        }
        #endregion
    }
}
