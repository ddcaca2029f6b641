/*
 * Business rules for MedicaoItem rows that reference a loan movement and a product movement:
 * validation, upsert, soft delete, lookup and listing. save fills the Ide, validates, stamps
 * DataAlteracao unless the bridge is syncing, and chooses insert or update through valNotExists.
 * saveTransaction and delTransaction wrap save in a transaction on the shared DbHelper, together
 * with permission checks and log entries. On any failure they roll back and rethrow. Deletion only
 * sets Status to EXCLUIDO; get and list skip such rows, while listAllBridge returns every row
 * changed within DateRangeToSync.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlOrderBy;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static Util.Extensions.EnumExtension;

using static Util.Extensions.DateTimeExtension;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.DecimalExtensions;
using static Util.Extensions.IntExtension;
using static BLL.BridgeBLL;

using static BLL.CommonBLL;

namespace BLL
{
    public class MedicaoItemBLL
    {
        #region "Save / Del / Get / List"
        #region "Validation"
        /// <summary>
        /// Throws on the first broken rule. The numeric rules reject only zero, so negative Qtde,
        /// Dias, ValorUnitario or ValorTotal pass these checks, and ValorTotal is not compared with
        /// Qtde times ValorUnitario.
        /// </summary>
        public static void isValid(MedicaoItem obj)
        {
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.Qtde.isZero()) throw new ExceptionFP("Quantidade precisa ser maior que zero.");
            if (obj.Dias.isZero()) throw new ExceptionFP("Quantidade de dias precisa ser maior que zero.");
            if (obj.MovimentoEmprestimo__Ide.isEmpty()) throw new ExceptionFP("Movimento emprestimo precisa ser informado.");
            if (obj.MovimentoProduto__Ide.isEmpty()) throw new ExceptionFP("Movimento produto precisa ser informado.");
            if (obj.ValorUnitario.isZero()) throw new ExceptionFP("Valor unitário precisa ser maior que zero.");
            if (obj.ValorTotal.isZero()) throw new ExceptionFP("Valor total precisa ser maior que zero.");
            if (obj.DataInicial.isDefaultDate()) throw new ExceptionFP("Data inicial obrigatória.");
            if (obj.DataFinal.isDefaultDate()) throw new ExceptionFP("Data final obrigatória.");
        }

        /// <summary>
        /// Looks up by Ide with no Status filter, so an EXCLUIDO row is still found and is updated.
        /// </summary>
        public static bool valNotExists(MedicaoItem obj)
        {
            var db = new MedicaoItemDAL();
            db.where = "(" + equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                create( SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide ),
            };
            return db.notExists();
        }
        #endregion
        public static void save(MedicaoItem obj)
        {
            // The Ide is filled before isValid, whose first rule rejects an empty Ide.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            isValid(obj);

            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;

            var db = new MedicaoItemDAL();

            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        public static void saveTransaction(MedicaoItem obj)
        {
            try
            {
                // The transaction starts before the permission check, so a denied permission also
                // reaches Rollback through the catch.
                DALCore.Databases.DbHelper.get.BeginTransaction();

                // During a bridge sync there is no permission check and no log entry; only the
                // save runs inside the transaction.
                if (!Login.get.IsSyncBridge)
                {
                    valPermissao(Entity.Tela.MedicoesEmprestimo, Tipo.Gravar);
                    // The log entry is written inside the same transaction, so it is rolled back
                    // together with the item if save fails.
                    LogBLL.save(Tipo.Gravar, Entity.Tela.MedicoesEmprestimo.logGravou(obj.Ide.ToString()), Entity.Tela.MedicoesEmprestimo);
                }

                save(obj);

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }
        public static void delTransaction(Guid pk)
        {
            try
            {
                // Unlike saveTransaction, the permission is checked even during a bridge sync, and
                // it is checked before the transaction begins.
                valPermissao(Entity.Tela.MedicoesEmprestimo, Tipo.Apagar);

                DALCore.Databases.DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Entity.Tela.MedicoesEmprestimo.logApagou(pk.ToString()), Entity.Tela.MedicoesEmprestimo);

                // get skips EXCLUIDO rows. save then revalidates the item, so a stored item that
                // fails isValid cannot be deleted this way.
                var obj = get(pk);
                obj.Status = Registro.Status.EXCLUIDO.toInt();

                // Soft delete: the row stays with Status EXCLUIDO and a new DataAlteracao, so
                // listAllBridge still exports it.
                save(obj);

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }
        public static MedicaoItem get(Guid pk)
        {
            var db = new MedicaoItemDAL();
            db.where = "(" + equal(() => db.tbl.Ide) + ") AND (" + notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>()
            {
                create( SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
            };

            return db.get();
        }

        public static List<MedicaoItem> list(string search_criteria, string order_by, int skip, int take)
        {
            var db = new MedicaoItemDAL();

            db.where = "(" + notEqual(() => db.tbl.Status) + ")";
            // The default order is Id ascending. A given order_by string is used verbatim as the
            // ordering text.
            db.orderby = string.IsNullOrEmpty(order_by) ? (ascending(() => db.tbl.Id) ?? "") : order_by;
            db.param = new List<SqlParameter>()
            {
                create( SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
            };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading "*" switches to multi-term search. The rest is upper-cased and split
                // on "*", so "*ab*cd" gives the terms AB and CD, matched through likeAll on Ide
                // and on Id.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var searchs_criteria = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + likeAll(() => db.tbl.Ide, searchs_criteria) + @")
                        OR (" + likeAll(() => db.tbl.Id, searchs_criteria, false) + "))";
                }
                else
                {
                    // Without "*" this is a prefix match. "12" becomes the parameter value "12%"
                    // for both Ide and Id.
                    db.where += " AND ((" + like(() => db.tbl.Ide) + @")
                        OR (" + like(() => db.tbl.Id) + "))";
                    db.param.Add(create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(create(SqlFilter.get(() => db.tbl.Id), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            // skip and take are passed straight to the paged query.
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }
        public static List<MedicaoItem> listAllBridge()
        {
            var db = new MedicaoItemDAL();

            // No Status filter or order: every row changed within DateRangeToSync is exported,
            // deleted ones included.
            db.where = "(" + between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, DateRangeToSync.StartDate),
                create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, DateRangeToSync.EndDate),
            };
           
            return db.list();
        }
        #endregion
    }
}
