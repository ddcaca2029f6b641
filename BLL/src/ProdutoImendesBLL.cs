/*
 * Saves and reads ProdutoImendes records, matching them by their related product id. save fills in
 * the id and dates, validates, then asks valNotExists whether to insert or update. valNotExists
 * and get build the same parameterized filter on Produto__Ide.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using static DAL.DataRecords.ProdutoImendesDR;
using Util.Exceptions;
using DALCore.Databases;
using Util.Extensions;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.DateTimeExtension;
using System.Data;

namespace BLL
{
    public class ProdutoImendesBLL
    {

        public static void isValid(Entity.ProdutoImendes obj)
        {
            if (GuidExtension.isEmpty(obj.Ide)) throw new ExceptionFP("Ide é obrigatório.");
            if (GuidExtension.isEmpty(obj.Produto__Ide)) throw new ExceptionFP("Sem Ide do produto relacionada");

        }
        /// <summary>
        /// Returns true when no row has this Produto__Ide, so a record counts as existing by its
        /// product, not by its own Ide.
        /// </summary>
        public static bool valNotExists(Entity.ProdutoImendes obj)
        {
            var db = new ProdutoImendesDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Produto__Ide) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide)
            };
            return db.notExists();
        }
        public static void save(Entity.ProdutoImendes obj)
        {
            obj.Ide = GuidExtension.genGuidIfEmpty(obj.Ide);
            // DataAlteracao is stamped only when the login is not the sync bridge; otherwise the
            // value already on obj is kept.
            if (Login.get.isNotSyncBridge())
                obj.DataAlteracao = DateTime.Now;
            // DataInclusao is set only while it still holds the default date.
            if (DateTimeExtension.isDefaultDate(obj.DataInclusao))
                obj.DataInclusao = DateTime.Now;
            // Validation runs after the defaults above are applied.
            isValid(obj);
            var db = new ProdutoImendesDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }
        /// <summary>
        /// pk is matched against Produto__Ide, not Ide, so pass the product's id.
        /// </summary>
        public static Entity.ProdutoImendes get(Guid pk)
        {
            var db = new ProdutoImendesDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Produto__Ide) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, pk)
            };
            return db.get();
        }
    }
}
