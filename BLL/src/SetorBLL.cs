/*
 * Business rules for Setor records: validation, saving, deletion, lookups, paged search and
 * next-code generation. Writes go through one shared static SetorRepository. Each read builds a
 * fresh SetorDAL, fills in its select, where and param strings, and runs one query. Most queries
 * add a Status-not-equal-trash filter, so trashed sectors stay hidden from get, list and the
 * duplicate-code check. save always runs isValid first, and del runs isValidDelete before it
 * changes anything.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class SetorBLL
    {
        #region Repositório
        /// <summary>
        /// Every static method here that writes shares this repository: save adds or updates
        /// through it and del deletes through it, each ending with Commit.
        /// </summary>
        private static DAL.Repositorys.SetorRepository db = new DAL.Repositorys.SetorRepository();
        #endregion
        #region Métodos

        /// <summary>
        /// Throws ExceptionFP on the first rule that fails. A Codigo of 0 counts as missing. The
        /// duplicate-code rule only applies while Ide is still empty, so an existing sector that
        /// keeps its own code passes.
        /// </summary>
        public static void isValid(Setor obj)
        {
            if (obj.Codigo == 0)
                throw new ExceptionFP("Código é obrigatório.");

            if (string.IsNullOrEmpty(obj.Nome))
                throw new ExceptionFP("Nome é obrigatório.");

            if (codigoRepetido(obj.Codigo) && obj.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Este código já está sendo usado em outro setor.");
        }

        /// <summary>
        /// Chooses insert or update by whether the repository finds the Ide; a new record gets its
        /// fresh Guid only after validation passes.
        /// </summary>
        public static void save(Setor obj)
        {
            // Validated while a new sector's Ide is still empty, so its code is checked for
            // duplicates.
            isValid(obj);

            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();

            // When IsSyncBridge is set, Data_Alteracao keeps the incoming value instead of being
            // stamped with the current time.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            if (db.Find(obj.Ide) == null)
                db.Add(obj);
            else
                db.Update(obj);

            db.Commit();
        }

        /// <summary>
        /// True when any non-trashed sector already uses this code; a trashed sector with the same
        /// code does not count.
        /// </summary>
        public static bool codigoRepetido(int? codigo)
        {
            SetorDAL db = new SetorDAL();
            db.select = db.tbl.allFields() + "";
            db.where = SqlFilter.equal(() => db.tbl.Codigo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.trash).toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// Inside a DbHelper transaction, either hard-deletes the row by Ide or, with BridgeOn,
        /// marks it trash and saves it; any exception rolls back and is rethrown unchanged.
        /// </summary>
        public static void del(Guid ide)
        {
            isValidDelete(ide);
            try
            {
                SetorDAL db = new SetorDAL();
                DbHelper.get.BeginTransaction();
                if (!Login.get.BridgeOn)
                {
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide)
                    };
                    db.del();

                }
                else
                {
                    Setor obj = get(ide);
                    obj.Status = (Registro.Status.trash).toInt();
                    save(obj);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }

            // Runs only after the transaction has committed, removing the record through the
            // shared repository as well.
            SetorBLL.db.Delete(i => i.Ide == ide);
            SetorBLL.db.Commit();
        }

        public static Setor get(Guid ide)
        {
            SetorDAL db = new SetorDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.trash).toInt())
            };

            return db.get();
        }

        public static Setor get(int codigo)
        {
            SetorDAL db = new SetorDAL();
            db.where = SqlFilter.equal(() => db.tbl.Codigo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.trash).toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Returns sectors whose Data_Alteracao falls within BridgeBLL.DateRangeToSync. No Status
        /// filter applies here, so trashed sectors are included.
        /// </summary>
        public static List<Setor> listAllBridge()
        {
            SetorDAL db = new SetorDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN", null), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN", null), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }

        /// <summary>
        /// Paged search over non-trashed sectors. Results are ordered by Nome ascending unless
        /// order_by is given, and skip and take pass straight to the DAL.
        /// </summary>
        public static List<Setor> list(string search_criteria, string order_by = "", int skip = 0, int take = 0)
        {
            SetorDAL db = new SetorDAL();
            db.skip = skip;
            db.take = take;
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(() => db.tbl.Nome) + "" : order_by;
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.trash).toInt())
            };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading asterisk switches to multi-word mode: "*bar*1" becomes "BAR*1", then
                // the words ["BAR","1"], each matched with likeAll against Nome or Codigo.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.Nome, words, true, null, "") +
                                " OR " + SqlFilter.likeAll(() => db.tbl.Codigo, words, false, null, "") + ") ";
                }
                else
                {
                    // Otherwise this is a prefix match: input "Co" is bound as "Co%" to both the
                    // Nome and the Codigo parameter.
                    db.where += " AND (" + SqlFilter.like(() => db.tbl.Nome, null, "", true) + " OR " + SqlFilter.like(() => db.tbl.Codigo, null, "", false) + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            return db.listOrderByPagination();
        }

        /// <summary>
        /// Builds the same query as get(int codigo), by Codigo and excluding trashed rows.
        /// </summary>
        public static Setor getSemProduto(int codigoSetor)
        {
            SetorDAL db = new SetorDAL();
            db.where = SqlFilter.equal(() => db.tbl.Codigo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigoSetor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (Registro.Status.trash).toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Adds one to the value getLast returns for Codigo. The greater and less filters are bound
        /// to 0 and 9999, and no Status filter applies, so trashed sectors' codes are considered
        /// too.
        /// </summary>
        public static int nextCodigo()
        {
            SetorDAL db = new SetorDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) + "";
            db.where = SqlFilter.greater(() => db.tbl.Codigo, null, "min") + " AND " +
                       SqlFilter.less(() => db.tbl.Codigo) + " ";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "min"), SqlDbType.Int, 0)
            };

            return db.getLast() + 1;
        }

        /// <summary>
        /// Verifica se não há nenhum relacionamento antes de excluir
        /// </summary>
        public static void isValidDelete(Guid ide)
        {
            if (MesaBLL.existJoinMesaSetor(ide))
                throw new ExceptionFP("Não é possível apagar o setor, pois existe mesa/cartão relacionado.");

            if (Favorito_ProdutoBLL.existeJuncaoSetor(ide))
                throw new ExceptionFP("Não é possível apagar o setor, pois existe produto favorito relacionado.");
        }

        #endregion
    }
}
