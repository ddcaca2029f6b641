/*
 * Business rules for cancellation reasons (MotivoCancelamento): validation, saving by Ide,
 * deleting with a dependency check, lookups that skip rows whose Status is Excluido, paged search,
 * next free code, bridge-sync queries by DataAlteracao, and writing reason references onto
 * Movimento and Movimento_Produto rows. Each method builds a new DAL object, sets its where text,
 * parameters and sometimes field or orderby, then runs one DAL operation. Each filter and its
 * parameter are built from the same column expression, and the named variants ("min", "IN", "FN")
 * must match between the two. save validates, stamps and then picks insert or update, while
 * saveTransaction and del wrap work in a DbHelper transaction and roll back and rethrow on any
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using ConstantManager;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Data;
using Status = Util.Enumerators.Registro.Status;

namespace BLL
{
    public class MotivoCancelamentoBLL
    {
        /// <summary>
        /// Throws ExceptionFP when Codigo is zero or negative, or when Nome is empty. It does not
        /// check whether Codigo is already used by another record.
        /// </summary>
        public static void isValid(MotivoCancelamento obj)
        {
            if (obj.Codigo.isLessThanEqualToZero())
                throw new ExceptionFP("Código é obrigatório.");
            if (obj.Nome.isEmpty())
                throw new ExceptionFP("Nome é obrigatório");
        }

        /// <summary>
        /// Refuses deletion while verifAnyByMotivoCancelamento reports product movements tied to
        /// this reason, so those references never point at a removed row.
        /// </summary>
        public static void isValidDelete(Guid pk)
        {
            bool exists = Movimento_ProdutoBLL.verifAnyByMotivoCancelamento(pk);
            if (exists)
                throw new ExceptionFP("Não é possível deletar esse motivo de cancelamento, pois ele está relacionado a produto que foi cancelado.");
        }

        /// <summary>
        /// Looks up by Ide alone, with no Status filter. A soft-deleted row therefore still counts
        /// as existing, and save updates it instead of inserting a second row with the same Ide.
        /// </summary>
        public static bool valNotExists(MotivoCancelamento obj)
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) + "";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, obj.Ide),
            };
            return db.notExists();
        }

        public static void save(MotivoCancelamento obj)
        {
            isValid(obj);

            // Records written by the sync bridge keep the DataAlteracao they arrived with. Local
            // saves are restamped, which places them in the date range that listAllBridge and
            // count select.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            // The Ide must be set before valNotExists runs, because the existence check filters on
            // it. A new object with an empty Guid gets a fresh one and so always takes the insert
            // path.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// The Gravar permission is checked before save runs, and the check is skipped for
        /// sync-bridge sessions.
        /// </summary>
        public static void SaveAndValidPermissao(MotivoCancelamento obj)
        {
            if (!Login.get.IsSyncBridge)
                CommonBLL.valPermissao(Tela.MotivoCancelamento, Tipo.Gravar);
            save(obj);
        }

        public static void saveTransaction(MotivoCancelamento obj)
        {
            try
            {
                // Permission check, validation and write share one transaction. The bare throw
                // rethrows the original exception after rollback, so the caller still sees the
                // real error.
                DbHelper.get.BeginTransaction();
                SaveAndValidPermissao(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void del(Guid pk)
        {
            try
            {
                // The dependency check runs first, so a reason still in use raises its message
                // before any permission check or delete is tried.
                isValidDelete(pk);
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                    CommonBLL.valPermissao(Tela.MotivoCancelamento, Tipo.Apagar);
                // Without the bridge the row is physically deleted. With it, the row is
                // soft-deleted: Status is set to Excluido and save restamps DataAlteracao, so the
                // deletion falls in the sync range and can be sent on.
                if (!Login.get.BridgeOn)
                {
                    MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
                    db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) + "";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, pk),
                    };
                    db.del();
                }
                else
                {
                    // get(pk) excludes rows already marked Excluido, so this path works only on a
                    // record that is still active.
                    MotivoCancelamento obj = get(pk);
                    obj.Status = Status.Excluido.toInt();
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
        /// Removes every row through the DAL with no validation, permission check or transaction of
        /// its own.
        /// </summary>
        public static void delAll()
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.delAll();
        }

        /// <summary>
        /// Returns the record with this Ide only if its Status is not Excluido.
        /// </summary>
        public static MotivoCancelamento get(Guid pk)
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Ide) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Same as get(Guid), but matches on Codigo.
        /// </summary>
        public static MotivoCancelamento get(int codigo)
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = SqlFilter.equal(() => db.tbl.Codigo) + @" AND 
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, codigo),
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// A tipoMotivo of GERAL applies no type filter and includes inactive reasons. Any other
        /// value restricts results to that Tipo and to rows with Inativo false. An empty orderBy
        /// falls back to ascending Codigo.
        /// </summary>
        public static List<MotivoCancelamento> list(string search_criteria, string orderBy, int skip, int take, int tipoMotivo)
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status);
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.ascending(() => db.tbl.Codigo);
            db.param.Add(SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Status.Excluido.toInt()));

            if (!tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.GERAL.toInt()))
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Tipo) + @"
                                AND " + SqlFilter.equal(() => db.tbl.Inativo);
                db.param.Add(SqlDbParameter.create(() => db.tbl.Tipo, SqlDbType.Int, tipoMotivo));
                db.param.Add(SqlDbParameter.create(() => db.tbl.Inativo, SqlDbType.Bit, false));
            }

            if (search_criteria.isNotEmpty())
            {
                // A leading "*" switches to multi-word matching. For example, "*ab*cd" is
                // upper-cased, its first character is dropped and it splits into ["AB","CD"]; each
                // word is matched against Nome or against Codigo through likeAll.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += @" AND (" + SqlFilter.likeAll(() => db.tbl.Nome, words, true) + @"
                                    OR " + SqlFilter.likeAll(() => db.tbl.Codigo, words, false) + ")";
                }
                else
                {
                    // Plain text is a prefix match on Nome or on Codigo passed as VarChar. For
                    // example, "12" matches code 12 and also 120 or 1234.
                    db.where += @" AND (" + SqlFilter.like(() => db.tbl.Nome) + @"
                                    OR " + SqlFilter.like(() => db.tbl.Codigo) + ")";
                    db.param.Add(SqlDbParameter.create(() => db.tbl.Nome, SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            // Paging is applied after filtering and ordering, using skip rows and then up to take
            // rows.
            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }

        /// <summary>
        /// Uses the same Status and type filters as list, with no search, ordering or paging.
        /// </summary>
        public static List<MotivoCancelamento> listByTipo(int tipoMotivo)
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status);
            db.param.Add(SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Status.Excluido.toInt()));

            if (!tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.GERAL.toInt()))
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Tipo) + @"
                                AND " + SqlFilter.equal(() => db.tbl.Inativo);
                db.param.Add(SqlDbParameter.create(() => db.tbl.Tipo, SqlDbType.Int, tipoMotivo));
                db.param.Add(SqlDbParameter.create(() => db.tbl.Inativo, SqlDbType.Bit, false));
            }

            return db.list();
        }

        /// <summary>
        /// Reads Codigo only from rows whose code lies between the bounds 0 and 9999, as set by the
        /// "min" and default parameters. Codes outside those bounds never raise the next number.
        /// For example, if getLast yields 5, the result is 6.
        /// </summary>
        public static int nextCodigo()
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo);

            db.where = "(" + SqlFilter.greater(() => db.tbl.Codigo, null, "min") + @") AND 
                          (" + SqlFilter.less(() => db.tbl.Codigo) + ")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, 9999),
                SqlDbParameter.create(() => db.tbl.Codigo, "min", SqlDbType.Int, 0)
            };
            return db.getLast() + 1;
        }

        /// <summary>
        /// Returns every row whose DataAlteracao falls inside BridgeBLL.DateRangeToSync, with no
        /// Status filter, so soft-deleted rows are included and their deletion can propagate.
        /// </summary>
        public static List<MotivoCancelamento> listAllBridge()
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN");
            db.param = new List<SqlParameter>()
            {
               SqlDbParameter.create(() => db.tbl.DataAlteracao, "IN", SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(() => db.tbl.DataAlteracao, "FN", SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.list();
        }

        /// <summary>
        /// Counts rows using the same date-range filter as listAllBridge, so it gives the size of
        /// that result.
        /// </summary>
        public static int count()
        {
            MotivoCancelamentoDAL db = new MotivoCancelamentoDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
               SqlDbParameter.create(() => db.tbl.DataAlteracao, "IN", SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
               SqlDbParameter.create(() => db.tbl.DataAlteracao, "FN", SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        /// <summary>
        /// Updates a single column, MotivoCancelamento__Ide, on the Movimento row with the matching
        /// Ide; no other column is written.
        /// </summary>
        public static void updateMotivoCancelamentoForMovimento(Movimento movimento)
        {
            MovimentoDAL db = new MovimentoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.MotivoCancelamento__Ide) + "";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(() => db.tbl.MotivoCancelamento__Ide, SqlDbType.UniqueIdentifier, movimento.MotivoCancelamento__Ide),
                SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, movimento.Ide),
            };
            db.updateField();
        }

        /// <summary>
        /// The reason type picks which Movimento column is written. PEDIDO sets the cancellation
        /// reason, and PROMOCAO_PROGRESSIVA sets the discount or surcharge reason. Each choice adds
        /// its own parameter after the Ide one.
        /// </summary>
        public static void updateMotivoMovimento(Movimento mov, int tipoMotivo)
        {
            MovimentoDAL db = new MovimentoDAL();
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) + "";
            db.param.Add(SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, mov.Ide));

            if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.PEDIDO.toInt()))
            {
                db.field = SqlFilter.equalOnlyField(() => db.tbl.MotivoCancelamento__Ide) + "";
                db.param.Add(SqlDbParameter.create(() => db.tbl.MotivoCancelamento__Ide, SqlDbType.UniqueIdentifier, mov.MotivoCancelamento__Ide));
            }
            else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.PROMOCAO_PROGRESSIVA.toInt()))
            {
                db.field = SqlFilter.equalOnlyField(() => db.tbl.MotivoDescontoAcrescimo__Ide) + "";
                db.param.Add(SqlDbParameter.create(() => db.tbl.MotivoDescontoAcrescimo__Ide, SqlDbType.UniqueIdentifier, mov.MotivoDescontoAcrescimo__Ide));
            }
            db.updateField();
        }

        /// <summary>
        /// Item-level version of updateMotivoMovimento for Movimento_Produto rows. ORCAMENTO writes
        /// MotivoCancelamento__Ide, and PROMOCAO_REGRESSIVA writes MotivoDescontoAcrescimo__Ide.
        /// </summary>
        public static void updateMotivoItem(Movimento_Produto movProd, int tipoMotivo)
        {
            Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) + "";
            db.param.Add(SqlDbParameter.create(() => db.tbl.Ide, SqlDbType.UniqueIdentifier, movProd.Ide));

            if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.ORCAMENTO.toInt()))
            {
                db.field = SqlFilter.equalOnlyField(() => db.tbl.MotivoCancelamento__Ide) + "";
                db.param.Add(SqlDbParameter.create(() => db.tbl.MotivoCancelamento__Ide, SqlDbType.UniqueIdentifier, movProd.MotivoCancelamento__Ide));
            }
            else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.PROMOCAO_REGRESSIVA.toInt()))
            {
                db.field = SqlFilter.equalOnlyField(() => db.tbl.MotivoDescontoAcrescimo__Ide) + "";
                db.param.Add(SqlDbParameter.create(() => db.tbl.MotivoDescontoAcrescimo__Ide, SqlDbType.UniqueIdentifier, movProd.MotivoDescontoAcrescimo__Ide));
            }

            db.updateField();
        }

    }
}
