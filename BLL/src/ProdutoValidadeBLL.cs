/*
 * Business rules for ProdutoValidade records: validation, insert-or-update by Ide, transactional
 * save and delete, moving records from one product Ide to another, and queries by product code or
 * by the sync date range. Each method creates a fresh ProdutoValidadeDAL, sets its filter text and
 * a matching SqlParameter list, then calls one DAL operation, so the names from SqlFilter.get must
 * match the placeholders the filter builders emit. All writes of a whole record pass through save.
 * saveTransaction and del wrap their work in a DbHelper transaction and roll back and rethrow on
 * any exception.
 */
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Collections.ObjectModel;
using Util.Enumerators;
using Util.Extensions;
using System.Data.SqlClient;
using System.Data;

namespace BLL
{
    public class ProdutoValidadeBLL
    {
        /// <summary>
        /// Rejects a record whose Validade still holds the default date, meaning no date was
        /// entered.
        /// </summary>
        public static void isValid(ProdutoValidade obj)
        {
            if (obj.Validade.isDefaultDate())
                throw new Util.Exceptions.ExceptionFP("Insira uma data válida.");
        }

        /// <summary>
        /// Looks up by Ide only, with no status filter, so a CANCELADO row still counts as existing
        /// and save updates it instead of inserting a duplicate.
        /// </summary>
        public static bool valNotExists(ProdutoValidade obj)
        {
            var db = new ProdutoValidadeDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier,
                     obj.Ide)
            };
            return db.notExists();
        }

        public static void save(ProdutoValidade obj)
        {
            isValid(obj);
            // When IsSyncBridge is set, DataAlteracao is left as received rather than restamped.
            // That timestamp is the column the bridge range queries below filter on.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            var db = new ProdutoValidadeDAL();
            // The existence check and the write are separate round trips; they share a transaction
            // only when the caller opened one, as saveTransaction does.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }
        
        /// <summary>
        /// With a non-empty edited collection, the product keeps only its existing entries whose
        /// status is apagado and gets the edited entries appended. An empty collection leaves
        /// produto.ProdutoValidade untouched.
        /// </summary>
        public static void setValidadeForSaveProduto(Produto produto, ObservableCollection<ProdutoValidade> produtoValidades)
        {
            if (produtoValidades.Any())
            {
                produto.ProdutoValidade = produto.ProdutoValidade
                    .Where(i => i.Status.isApagado()).ToList();
                produto.ProdutoValidade.AddRange(produtoValidades);
            }
        }

        public static void saveTransaction(ProdutoValidade obj)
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

        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            var db = new ProdutoValidadeDAL();
            // field sets Produto__Ide to the new value and where matches the old one; the "old"
            // suffix gives the second parameter a distinct name for the same column. Example:
            // ideAntigo A and ideNovo B repoint rows that referenced A to B.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) ?? "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        public static void del(Guid pk)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // With the bridge off the row is physically deleted. With it on, the row is marked
                // CANCELADO through save, so the record remains for the sync queries to pick up.
                if (!Login.get.BridgeOn)
                {
                    var db = new ProdutoValidadeDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                }
                else
                {
                    var obj = get(pk);
                    obj.Status = Registro.Status.CANCELADO.toInt();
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

        public static ProdutoValidade get(Guid pk)
        {
            var db = new ProdutoValidadeDAL();
            // Cancelled rows are treated as gone, so get returns whatever db.get yields for no
            // match when the record is CANCELADO.
            db.where = "(" +
                            SqlFilter.equal(() => db.tbl.Ide) + ") AND (" +
                            SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CANCELADO.toInt())
            };
            return db.get();
        }

        public static List<ProdutoValidade> list(string codigo)
        {
            var db = new ProdutoValidadeDAL();
            // Filters to one product code and hides CANCELADO rows, matching the soft-delete rule
            // used by get.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ") AND " +
                        "(" + SqlFilter.equal(() => db.tbl.Produto__Codigo) + ")";
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.CANCELADO.toInt()),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, codigo)
            };
            return db.list();
        }
        
        public static int countProdutoValidade()
        {
            var db = new ProdutoValidadeDAL();
            // The "IN" and "FN" suffixes name the lower and upper bounds taken from
            // BridgeBLL.DateRangeToSync. No status filter is applied, so cancelled rows are
            // counted too.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }
        
        /// <summary>
        /// Same filter as countProdutoValidade, returning the rows, including cancelled ones, whose
        /// DataAlteracao lies in the sync range.
        /// </summary>
        public static List<ProdutoValidade> listAllBridge()
        {
            var db = new ProdutoValidadeDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

    }
}
