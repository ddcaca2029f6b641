/*
 * Saves and queries iFood delivery movement records through MovimentoDeliveryIfoodConhecimentoDAL,
 * and every method here is static. Each query sets where, param and sometimes field or orderby on
 * a new DAL instance before running it. save inserts or updates by IdIfood, and saveTransaction
 * wraps save in a transaction on the shared DbHelper. updateStatus marks rows as Remover, and list
 * returns the rows not in that status. The two check methods test whether a row exists for a
 * correlation id and event type.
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
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public class MovimentoDeliveryIfoodConhecimentoBLL
    {
        public static void isValid(MovimentoDeliveryIfoodConhecimento obj)
        {
        }

        /// <summary>
        /// Looks up the row whose IdIfood matches obj.IdIfood, bound as a UniqueIdentifier
        /// parameter. save reads an empty Ide on the returned record as "no existing row".
        /// </summary>
        public static MovimentoDeliveryIfoodConhecimento valExists(MovimentoDeliveryIfoodConhecimento obj)
        {
            var db = new MovimentoDeliveryIfoodConhecimentoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.IdIfood) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.IdIfood), SqlDbType.UniqueIdentifier, obj.IdIfood)
            };
            return db.get();
        }

        public static void save(MovimentoDeliveryIfoodConhecimento obj)
        {
            isValid(obj);

            // DataAlteracao is stamped here except for sync-bridge logins, for which the value
            // already on obj is written as is.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            var db = new MovimentoDeliveryIfoodConhecimentoDAL();
            // Upsert keyed on IdIfood: saving a second object with the same IdIfood updates the
            // stored row instead of adding another. In both branches obj.Ide is overwritten,
            // either with a new Guid or with the stored Ide.
            var cod = valExists(obj).Ide;
            if (cod.isEmpty())
            {
                obj.Ide = Guid.NewGuid();
                db.insert(obj);
            }
            else
            {
                obj.Ide = cod;
                db.update(obj);
            }
        }

        /// <summary>
        /// Runs save inside one transaction on the shared DbHelper. On any exception it rolls back
        /// and rethrows the original exception, so callers still see the failure and no partial
        /// write remains.
        /// </summary>
        public static void saveTransaction(MovimentoDeliveryIfoodConhecimento obj)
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
        /// Sets Status to Remover in a single field update for every row whose IdIfood is in the
        /// list. db.field names the one column written, and the where clause is built from the list
        /// values.
        /// </summary>
        public static void updateStatus(List<Guid> listIdIfood)
        {
            var db = new MovimentoDeliveryIfoodConhecimentoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Status) ?? "";
            db.where = "(" + SqlFilter.inForGuidOnlyField(() => db.tbl.IdIfood, listIdIfood) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Remover.toInt())
            };
            db.updateField();
        }

        public static List<MovimentoDeliveryIfoodConhecimento> list()
        {
            var db = new MovimentoDeliveryIfoodConhecimentoDAL();
            // Leaves out rows in Remover status, so rows marked by updateStatus drop out of this
            // listing. Results are ordered oldest DataCriacao first.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Remover.toInt())
            };
            db.orderby = SqlOrderBy.ascending(() => db.tbl.DataCriacao) ?? "";
            return db.listOrderBy();
        }

        /// <summary>
        /// Returns true when no row matches all three filters: this correlationId, the
        /// ENVIO_CONFIRMATION_IFOOD event type, and a Status equal to Remover.
        /// </summary>
        public static bool checkNotConfirmated(string correlationId)
        {
            var db = new MovimentoDeliveryIfoodConhecimentoDAL();
            db.where = $@"{SqlFilter.equal(() => db.tbl.CorrelationId)} AND 
                          {SqlFilter.equal(() => db.tbl.Tipo)} AND 
                          {SqlFilter.equal(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CorrelationId), SqlDbType.VarChar, correlationId),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, (TIPO_EVENTO.ENVIO_CONFIRMATION_IFOOD).toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Remover.toInt()),
            };

            return db.notExists();
        }

        /// <summary>
        /// Same three-filter existence test as checkNotConfirmated, but for the INTEGRATED event
        /// type.
        /// </summary>
        public static bool checkNotIntegrated(string correlationId)
        {
            var db = new MovimentoDeliveryIfoodConhecimentoDAL();
            db.where = $@"{SqlFilter.equal(() => db.tbl.CorrelationId)} AND 
                          {SqlFilter.equal(() => db.tbl.Tipo)} AND 
                          {SqlFilter.equal(() => db.tbl.Status)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CorrelationId), SqlDbType.VarChar, correlationId),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.Int, (TIPO_EVENTO.INTEGRATED).toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Remover.toInt()),
            };

            return db.notExists();
        }
    }
}
