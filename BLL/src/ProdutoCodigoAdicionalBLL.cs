/*
 * Applies business rules to a product's additional codes: validating, saving, deleting and
 * querying rows through ProdutoCodigoAdicionalDAL. Each method builds a fresh DAL object, sets a
 * parenthesised where clause with a matching parameter list, and calls one DAL operation. save
 * fills the sort key before validating, then inserts or updates depending on whether the Ide
 * already exists. Deletion is physical or a soft delete to Status.Apagado depending on
 * Login.get.BridgeOn, and get and list skip Apagado rows. The in-memory helpers keep
 * Produto.CodigoAdicional and a pending collection in step, and the bridge region selects rows
 * whose DataAlteracao falls in BridgeBLL.DateRangeToSync.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using Status = Util.Enumerators.Registro.Status;

namespace BLL
{
    public class ProdutoCodigoAdicionalBLL
    {
        /// <summary>
        /// Throws ExceptionFP at the first failing check. The length check relies on save having
        /// built CodigoAdicionalOrdenacao first. A code still longer than 30 characters after its
        /// leading zeros are trimmed is not truncated by PadLeft, so it fails here.
        /// </summary>
        public static void isValid(ProdutoCodigoAdicional obj)
        {
            if (obj.Produto__Ide.isEmpty())
                throw new ExceptionFP("Código do produto não identificado");
            if (obj.CodigoAdicional.isEmpty())
                throw new ExceptionFP("Código inválido");
            if (!obj.CodigoAdicionalOrdenacao.Length.Equals(30))
                throw new ExceptionFP("Código ordenação inválido");
        }

        public static void isValidDelete(Guid pk)
        {

        }

        /// <summary>
        /// Filters on Ide alone, without Status, so a row already marked Apagado still counts as
        /// existing and save updates it instead of inserting a second row.
        /// </summary>
        public static bool valNotExists(ProdutoCodigoAdicional obj)
        {
            ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
            db.where = "("+ SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            };

            return db.notExists();
        }

        public static void save(ProdutoCodigoAdicional obj)
        {
            // A new object receives a generated Guid here, so valNotExists finds no row and the
            // object is inserted.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // Builds a fixed-width sort key. "000123" trims to "123" and is padded with 27 '+'
            // characters to 30. An all-zero code trims to empty and becomes 30 '+' characters.
            obj.CodigoAdicionalOrdenacao = obj.CodigoAdicional.TrimStart('0').PadLeft(30, '+');
            isValid(obj);

            // During sync-bridge sessions, the DataAlteracao already on obj is stored unchanged.
            // The bridge queries below select rows by this column.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            ProdutoCodigoAdicionalDAL da = new ProdutoCodigoAdicionalDAL();
            if (valNotExists(obj))
                da.insert(obj);
            else
                da.update(obj);
        }

        /// <summary>
        /// Runs inside a DbHelper transaction. Any exception rolls the transaction back and is
        /// rethrown to the caller.
        /// </summary>
        public static void del(Guid pk)
        {
            try
            {
                isValidDelete(pk);
                DbHelper.get.BeginTransaction();
                // With the bridge on, the row is kept and only marked Apagado through save. This
                // also refreshes DataAlteracao when the session is not the sync bridge, so
                // listAllBridge can still pick up the deletion.
                if (!Login.get.BridgeOn)
                {
                    ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
                    db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Ide) + ")";
                    db.param = new List<System.Data.SqlClient.SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                };
                    db.del();
                }
                else
                {
                    // get excludes rows already marked Apagado, so this lookup only finds codes
                    // that are still active.
                    ProdutoCodigoAdicional obj = get(pk);
                    obj.Status = EnumExtension.toInt(Status.Apagado);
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
        
        /// <summary>
        /// Calls the DAL's delAll directly, outside the transaction and the bridge soft-delete
        /// branch used by del.
        /// </summary>
        public static void delAll()
        {
            ProdutoCodigoAdicionalDAL da = new ProdutoCodigoAdicionalDAL();
            da.delAll();
        }

        /// <summary>
        /// Returns the row with this key unless its Status is Apagado.
        /// </summary>
        public static ProdutoCodigoAdicional get(Guid pk)
        {
            ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")" + " AND " + "(" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, EnumExtension.toInt(Status.Apagado)),
            };

            return db.get();
        }

        /// <summary>
        /// Returns the product's codes that are not Apagado, ordered by the raw CodigoAdicional
        /// text rather than the padded ordering key.
        /// </summary>
        public static List<ProdutoCodigoAdicional> list(Guid ideProduto)
        {
            ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Produto__Ide) + ")" + " AND " + "(" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.CodigoAdicional);
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), System.Data.SqlDbType.UniqueIdentifier, ideProduto),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, EnumExtension.toInt(Status.Apagado)),
            };

            return db.listOrderBy();
        }

        /// <summary>
        /// Marks the selected codes Apagado on the product, drops them from the pending collection,
        /// then rebuilds the product list. If the pending collection ends up empty, the rebuild
        /// does nothing and the product list keeps its entries, including those just marked.
        /// </summary>
        public static void setRemoveCodigoAdicional(Produto produto, ObservableCollection<ProdutoCodigoAdicional> produtoCodigoAdicionalPreSave, List<Guid> idesCodigoAdicinal)
        {
            foreach (var item in produto.CodigoAdicional.Where(i => idesCodigoAdicinal.Contains(i.Ide)))
                item.Status = EnumExtension.toInt(Status.Apagado);

            // ToList takes a snapshot, because removing items from the ObservableCollection while
            // enumerating it would throw.
            foreach (var item in produtoCodigoAdicionalPreSave.Where(i => idesCodigoAdicinal.Contains(i.Ide)).ToList())
                produtoCodigoAdicionalPreSave.Remove(item);

            setCodigoAdicionalForSaveProduto(produto, produtoCodigoAdicionalPreSave);
        }

        public static void setCodigoAdicionalForSaveProduto(Produto produto, ObservableCollection<ProdutoCodigoAdicional> produtoCodigoAdicionalPreSave)
        {
            // When codes are pending, the product list becomes its Apagado entries followed by
            // every pending entry. Earlier active entries survive only if they are also in the
            // pending collection. With nothing pending, the list is left as it is.
            if (produtoCodigoAdicionalPreSave.Any())
            {
                produto.CodigoAdicional = produto.CodigoAdicional.Where(i => i.Status.isApagado()).ToList();
                produto.CodigoAdicional.AddRange(produtoCodigoAdicionalPreSave);
            }
        }

        /// <summary>
        /// Checks nothing unless configVerificarDuplicidade is true. Otherwise it rejects a code
        /// that matches a pending entry which is not Apagado and has a different or empty Ide, or
        /// that valExistis finds in the database.
        /// </summary>
        public static void isValidDuplicado(bool configVerificarDuplicidade, ProdutoCodigoAdicional produtoCodigo, ObservableCollection<ProdutoCodigoAdicional> codigoAdicionalPreSave)
        {
            if (configVerificarDuplicidade && (codigoAdicionalPreSave.Any(i => i.CodigoAdicional.Equals(produtoCodigo.CodigoAdicional) && i.Status.isNotApagado() && (i.Ide.isNotEquals(produtoCodigo.Ide) || i.Ide.isEmpty())) || valExistis(produtoCodigo)))
                throw new ExceptionFP("Código duplicado.");
        }

        /// <summary>
        /// Reports a clash in either of two cases. The first is another additional-code row with
        /// the same code and a different Ide, not Apagado. The second is a product that is not
        /// Apagado whose Codigo, Codigo_Fabricante1, Codigo_Fabricante2 or Codigo_EAN equals the
        /// code.
        /// </summary>
        public static bool valExistis(ProdutoCodigoAdicional produtoCodigo)
        {
            ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
            db.tbl.ProdutoDR = new DAL.DataRecords.ProdutoDR();
            // Because of the inner join, the product branch only sees products that have at least
            // one additional-code row. A product with no such rows is never matched through its
            // own codes.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.Produto__Ide, () => db.tbl.ProdutoDR.Ide, db.tbl.TABLE_ALIAS);
            db.where = $"(({SqlFilter.equal<int>(() => db.tbl.CodigoAdicional)}) AND " + $@"
                                ({SqlFilter.notEqual<int>(() => db.tbl.Ide)}) AND " + $@"
                                ({SqlFilter.notEqual<int>(() => db.tbl.Status)})) OR" + $@"
                          (({SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Codigo)} OR" + $@"
                            {SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Codigo_Fabricante1)} OR" + $@"
                            {SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Codigo_Fabricante2)} OR" + $@"
                            {SqlFilter.equal<int>(() => db.tbl.ProdutoDR.Codigo_EAN)}) AND " + $@"
                           ({SqlFilter.notEqual<int>(() => db.tbl.ProdutoDR.Status)}))";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.CodigoAdicional);
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CodigoAdicional), System.Data.SqlDbType.VarChar, produtoCodigo.CodigoAdicional),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, produtoCodigo.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, EnumExtension.toInt(Status.Apagado)),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo), System.Data.SqlDbType.VarChar, produtoCodigo.CodigoAdicional),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante1), System.Data.SqlDbType.VarChar, produtoCodigo.CodigoAdicional),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_Fabricante2), System.Data.SqlDbType.VarChar, produtoCodigo.CodigoAdicional),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Codigo_EAN), System.Data.SqlDbType.VarChar, produtoCodigo.CodigoAdicional),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ProdutoDR.Status), System.Data.SqlDbType.Int, EnumExtension.toInt(Status.Apagado)),
            };

            return db.existsJoin();
        }

        #region bridge

        /// <summary>
        /// Returns every row whose DataAlteracao lies between the sync range's start and end dates,
        /// including rows marked Apagado, so soft deletes are carried along.
        /// </summary>
        public static List<ProdutoCodigoAdicional> listAllBridge()
        {
            ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };

            return db.list();
        }

        /// <summary>
        /// Uses the same date-range filter as listAllBridge but returns only the row count.
        /// </summary>
        public static int countByBridge()
        {
            ProdutoCodigoAdicionalDAL db = new ProdutoCodigoAdicionalDAL();
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>()
            {
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };

            return db.count();
        }

        #endregion bridge
    }
}
