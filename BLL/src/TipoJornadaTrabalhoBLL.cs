/*
 * Holds the business rules for TipoJornadaTrabalho records: validation, insert-or-update saving,
 * logical deletion, lookups, paged search and the sync listing. Each query method builds a new
 * TipoJornadaTrabalhoDAL and sets a where string of SqlFilter placeholders. It then fills a
 * parameter list whose names match those placeholders and calls one DAL read or write. Rows are
 * never physically removed: delete marks them Excluido and saves them, so normal reads exclude
 * that status. The transactional wrappers begin a DbHelper transaction, run the inner method, then
 * commit, or roll back and rethrow.
 */
using DAL;
using Entity;
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class TipoJornadaTrabalhoBLL
    {
        #region Valida no BLL

        /// <summary>
        /// Rules are checked in order and the first failure throws ExceptionFP. Because save fills
        /// an empty Ide before calling this, only the Codigo rule can fail on that path.
        /// </summary>
        public static void isValid(TipoJornadaTrabalho obj)
        {
            if (GuidExtension.isEmpty(obj.Ide))
                throw new ExceptionFP("Ide é obrigatório.");

            if (IntExtension.isZero(obj.Codigo))
                throw new ExceptionFP("Código é obrigatório.");
        }

        /// <summary>
        /// Only references from JornadaTrabalho rows that are not Excluido block the delete, as
        /// hasAnyJornada applies that status filter.
        /// </summary>
        public static void isValidDelete(Guid pk)

        {
            if (hasAnyJornada(pk))
                throw new ExceptionFP("Não é possível excluir o tipo de jornada! Ela está sendo utilizada por um ou mais jornadas.");
        }

        public static bool valNotExists(TipoJornadaTrabalho obj)
        {
            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            // The match is on Ide alone with no status filter, so a logically deleted row still
            // counts as existing and is updated rather than inserted again.
            db.where = "(" + $"{SqlFilter.equal(() => db.tbl.Ide)}" + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        #endregion
        #region Salva

        public static void save(TipoJornadaTrabalho obj)
        {
            // A new record gets its Ide here, before validation, so it passes the Ide rule and
            // valNotExists then finds no row and inserts.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            isValid(obj);

            // During a sync bridge run, whatever DataAlteracao the object already carries is kept.
            // Otherwise it is stamped with the current local time, which listAllBridge later
            // filters on.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = System.DateTime.Now;

            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        public static void delWithTransaction(Guid pk)
        {
            try
            {
                // Validation and the permission check run first. The log entry and the delete then
                // share one transaction, so a failing delete also discards the log entry.
                isValidDelete(pk);

                CommonBLL.valPermissao(Tela.TipoJornadaTrabalho, Tipo.Apagar);

                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar,
                Tela.TipoJornadaTrabalho.logApagou(pk.ToString()), Tela.TipoJornadaTrabalho);

                delete(pk);

                DbHelper.get.Commit();
            }
            catch (System.Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Método que faz a exclusão lógica do tipo de jornada através do identificador.
        ///
        /// Aqui são tratadas as particularidades de regras de negócio.
        /// </summary>
        /// <param name="pk">Identificador a ser excluído.</param>
        public static void delete(Guid pk)
        {
            /*Não exclui o registro da tabela para manter o código único.
            O registro estará inativo.
             */
            TipoJornadaTrabalho obj = get(pk);
            // Saving through save also stamps DataAlteracao, so the logical deletion falls inside
            // a later listAllBridge range.
            obj.Status = Registro.Status.Excluido.toInt();
            TipoJornadaTrabalhoBLL.save(obj);
        }

        public static TipoJornadaTrabalho get(Guid pk)
        {
            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            // Ide equality is combined with Status not equal to Excluido, so a logically deleted
            // record is not returned by this lookup.
            db.where = "(" + $"{SqlFilter.equal(() => db.tbl.Ide)}" + $") AND \r\n" +
                          $"                          (" + $"{SqlFilter.notEqual(() => db.tbl.Status)}" + $")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
             };

            return db.get();
        }

        public static TipoJornadaTrabalho get(int codigo)
        {
            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            // Same lookup as the Guid overload, keyed on Codigo instead of Ide.
            db.where = "(" + $"{SqlFilter.equal(() => db.tbl.Codigo)}" + $") AND \r\n" +
                          $"                          (" + $"{SqlFilter.notEqual(() => db.tbl.Status)}" + $")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
             };

            return db.get();
        }

        /// <summary>
        /// Método que traz o próximo Código com base no último cadastrado.
        /// </summary>
        public static int getLastCodigo()
        {
            //Obtém o último código.
            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            // Only rows that are not Excluido are considered, and getLast reads the Codigo field.
            // For example, if the highest such Codigo is 7, the method returns 8.
            db.where = "(" + $"{SqlFilter.notEqual(() => db.tbl.Status)}" + ")";

            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            //Incrementa uma unidade.
            return db.getLast() + 1;
        }

        public static List<TipoJornadaTrabalho> list(string searchCriteria, string orderBy, int skip, int take)
        {
            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            db.where = "(" + $"{SqlFilter.notEqual(() => db.tbl.Status)}" + ")";

            // An empty orderBy falls back to ascending Codigo. Any other value is used as the
            // order clause exactly as given.
            db.orderby = (orderBy.isEmpty()) ? SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : orderBy;

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
             };

            if (searchCriteria.isNotEmpty())
            {
                // The isNotEmpty check guarantees at least one character for Substring. A leading
                // '*' switches to likeAll: the rest is uppercased and split on '*', so "*abc*def"
                // yields the terms "ABC" and "DEF" against Descricao.
                if ((searchCriteria.Substring(0, 1)).Equals("*"))
                {
                    List<string> search = searchCriteria.ToUpper().Substring(1).Split('*').ToList<string>();
                    db.where = db.where + " AND (" + $"{SqlFilter.likeAll(() => db.tbl.Descricao, search, false, null, "", null, true)}" + ")";
                }
                else
                {
                    // Without a leading '*', the text becomes a prefix pattern tested on Descricao
                    // or Codigo. For example, "12" is bound as "12%" to both parameters, with
                    // Codigo compared as VarChar.
                    db.where = (db.where + " AND (" + $"{SqlFilter.like(() => db.tbl.Descricao)}" + " OR " + $"{SqlFilter.like(() => db.tbl.Codigo)}" + ")");
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Descricao), System.Data.SqlDbType.VarChar, searchCriteria + '%'));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, searchCriteria + '%'));
                }
            }

            // listOrderByPagination applies skip and take after the order clause set above.
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        public static List<TipoJornadaTrabalho> listAllBridge()
        {
            TipoJornadaTrabalhoDAL db = new TipoJornadaTrabalhoDAL();
            // Selects rows whose DataAlteracao lies between BridgeBLL.DateRangeToSync StartDate
            // and EndDate, bound to the IN and FN placeholders. There is no status filter, so
            // logically deleted rows are included.
            db.where = "(" + $"{SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN")}" + ")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, IN: "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, IN: "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
             };

            return db.list();
        }
        #endregion

        public static void saveComLogTransaction(TipoJornadaTrabalho obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                // During a sync bridge run the permission check and log entry are skipped, and
                // only save runs inside the transaction.
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.TipoJornadaTrabalho, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.TipoJornadaTrabalho.logGravou(obj.Ide.ToString()), Tela.TipoJornadaTrabalho);
                }
                
                save(obj);

                DbHelper.get.Commit();
            }
            catch
            {
                // Any failure, including a failed permission check, undoes the log entry and the
                // save before the exception is rethrown.
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static bool hasAnyJornada(Guid ide)
        {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();
            // Matches JornadaTrabalho rows whose JornadaTipo__Ide equals ide and whose Status is
            // not Excluido. exists returns true if at least one such row is found.
            db.where = "(" + $"{SqlFilter.equal(() => db.tbl.JornadaTipo__Ide)}" + $") AND \r\n" +
                          $"                          (" + $"{SqlFilter.notEqual(() => db.tbl.Status)}" + $")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.JornadaTipo__Ide), System.Data.SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluido.toInt())
            };

            return db.exists();
        }
    }
}
