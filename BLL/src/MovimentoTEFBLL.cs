/*
 * Saves the TEF (card terminal) records and hands them to the sync bridge. save gives a record an
 * Ide if it has none and stamps Data_Alteracao unless the session is the sync bridge. It then uses
 * valNotExists to choose between insert and update. countMovimentoTEF and listByBridge filter on
 * the same Data_Alteracao window from BridgeBLL.DateRangeToSync, so the count matches the rows
 * that are paged out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the TEF (card terminal) records of a payment line.
    /// </summary>
    public class MovimentoTEFBLL
    {
        public static bool valNotExists(Guid ide)
        {
            Movimento_TEFDAL db = new Movimento_TEFDAL();
            // The parameter name comes from the same field expression as the filter, so the two
            // have to change together.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void save(Movimento_TEF obj)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // Under the sync bridge this step is skipped, so a record coming from the bridge keeps
            // the Data_Alteracao it arrived with.
            if (!Login.get.IsSyncBridge) obj.Data_Alteracao = DateTime.Now;

            Movimento_TEFDAL db = new Movimento_TEFDAL();
            // A record whose Ide was empty gets a new Guid above and so normally takes the insert
            // branch.
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        #region bridge
        public static int countMovimentoTEF()
        {
            Movimento_TEFDAL db = new Movimento_TEFDAL();
            // The "IN" and "FN" suffixes tie the two bounds of the between filter to the two
            // parameters below.
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        public static List<Movimento_TEF> listByBridge()
        {
            Movimento_TEFDAL db = new Movimento_TEFDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // Ordering by Id keeps the skip/take pages in the same order from one call to the
            // next.
            db.orderby = SqlField.onlyField(() => db.tbl.Id);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    }
}
