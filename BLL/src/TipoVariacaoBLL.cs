/*
 * Holds the business rules for variation types: validation, saving, logical deletion, lookups and
 * listings. Most methods build a fresh DAL object, set a where text and a matching list of named
 * parameters, then call one of its query methods. save fills in the Ide, validates, stamps
 * DataAlteracao unless the login is the sync bridge, and inserts or updates. The transaction
 * wrappers open a transaction on the shared DbHelper, check permission and log, call save or
 * delete, and roll back and rethrow on any exception. Deletion only sets Status to EXCLUIDO, and
 * most reads exclude that status.
 */
using System;
using Entity;
using DAL;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Util;
using Util.Exceptions;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using Util.Extensions;
using Util.Enumerators;

namespace BLL {
    public class TipoVariacaoBLL {

        #region [ Validations ]

        /// <summary>
        /// Ide is checked before name uniqueness because valNotExistsByNome uses the Ide to leave
        /// the record itself out. Through save the Ide is already filled, so the Ide check only
        /// fails on a direct call with an empty Ide.
        /// </summary>
        public static void isValid(TipoVariacao obj) {
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");

            if (obj.Nome.isEmpty())
                throw new ExceptionFP("A descrição é obrigatória.");

            if (!valNotExistsByNome(obj))
                throw new ExceptionFP("Já existe um tipo de variação com esse nome.");
        }

        /// <summary>
        /// The related-variation check runs before the product check, and the first match throws.
        /// Only references whose Status is not EXCLUIDO block the delete.
        /// </summary>
        public static void isValidDelete(Guid tipoVariacaoIde) {
            if (validaVariacao(tipoVariacaoIde))
                throw new ExceptionFP("Não é possível apagar o tipo de variação, pois existe variação de produto relacionada.");

            if (validTipoVariacaoNoProduto(tipoVariacaoIde))
                throw new ExceptionFP("Não é possível apagar o tipo de variação, pois existe produto relacionado.");
        }

        public static bool validaVariacao(Guid tipoVariacaoIde) {
            var db = new VariacaoDAL();

            // Each parameter is named from the same field expression used in the where text, which
            // is how the two are paired.
            db.where = $@"({SqlFilter.equal(() => db.tbl.TipoVariacao__Ide)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao__Ide), SqlDbType.UniqueIdentifier, tipoVariacaoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            return db.exists();
        }

        public static bool validTipoVariacaoNoProduto(Guid tipoVariacaoIde) {
            var db = new ProdutoDAL();

            // The same Guid is bound once per slot column. A product using this type in any of its
            // three slots blocks the delete.
            db.where = $@"({SqlFilter.equal(() => db.tbl.TipoVariacao1__Ide)} OR
                           {SqlFilter.equal(() => db.tbl.TipoVariacao2__Ide)} OR
                           {SqlFilter.equal(() => db.tbl.TipoVariacao3__Ide)}) AND 
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao1__Ide), SqlDbType.UniqueIdentifier, tipoVariacaoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao2__Ide), SqlDbType.UniqueIdentifier, tipoVariacaoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TipoVariacao3__Ide), SqlDbType.UniqueIdentifier, tipoVariacaoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            return db.exists();
        }

        public static bool valNotExists(TipoVariacao obj) {
            var db = new TipoVariacaoDAL();

            // There is no status filter here, so a logically deleted row with the same Ide still
            // counts as existing, and save then updates it instead of inserting a duplicate key.
            db.where = $@"({ SqlFilter.equal(() => db.tbl.Ide) })";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        /// <summary>
        /// Returns true when no other record that is not deleted shares the name. Excluding the
        /// record's own Ide lets an edit keep its current name. The name is compared in upper case,
        /// so "Cor" and "COR" collide only if the stored names are upper case too.
        /// </summary>
        public static bool valNotExistsByNome(TipoVariacao obj) {
            var db = new TipoVariacaoDAL();

            db.where = $@"{ SqlFilter.equal(() => db.tbl.Nome)} AND 
                          { SqlFilter.notEqual(() => db.tbl.Status)} AND
                          { SqlFilter.notEqual(() => db.tbl.Ide)}";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, obj.Nome.ToUpper()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }



        #endregion

        #region [ Methods ]

        public static void save(TipoVariacao obj) {
            var db = new TipoVariacaoDAL();
            // The Guid is generated before isValid so that a new record passes the Ide check and
            // the name check excludes its own new Ide.
            obj.Ide = obj.Ide.genGuidIfEmpty();

            isValid(obj);

            /*  Não atualiza a data de alteração quando o processo feito for a sincronização.
             */
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            // The choice depends only on the Ide. A freshly generated Guid is not found and is
            // inserted. An Ide loaded from an existing row, even a deleted one, is updated.
            if (valNotExists(obj)) {
                db.insert(obj);
            } else {
                db.update(obj);
            }
        }
        public static void saveComLogTransaction(TipoVariacao obj) {

            try {
                // Permission and log run inside the transaction, so a failing save also discards
                // the log entry. Under the sync bridge both are skipped and only save runs.
                DbHelper.get.BeginTransaction();
                if (!Login.get.IsSyncBridge) {
                    CommonBLL.valPermissao(Tela.TipoVariacao, Tipo.Gravar);
                    /* #LOG    16/04/2018
                     * Grava um log de alteração no bando de dados. */
                    LogBLL.save(Tipo.Gravar, Tela.TipoVariacao.logGravou(obj.Ide.ToString()), Tela.TipoVariacao);
                }
                save(obj);

                DbHelper.get.Commit();
            } catch {
                // The catch takes every exception, undoes the whole unit and rethrows it unchanged
                // to the caller.
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delWithTransaction(Guid pk) {
            try {
                // The reference checks and the permission check run before the transaction is
                // opened. Unlike saveComLogTransaction, nothing here is bypassed for the sync
                // bridge.
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.TipoVariacao, Tipo.Apagar);

                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.TipoVariacao.logApagou(pk.ToString()), Tela.TipoVariacao);
                delete(pk);

                DbHelper.get.Commit();
            } catch (Exception) {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delete(Guid pk) {
            var db = new TipoVariacaoDAL();
            // get excludes rows already marked EXCLUIDO. Status is set before the Ide check, and
            // that check throws "Objeto inválido." when the loaded record's Ide is empty, so
            // nothing is written.
            TipoVariacao tipoVariacao = get(pk);
            tipoVariacao.Status = Registro.Status.EXCLUIDO.toInt();

            if (tipoVariacao.Ide.isEmpty())
                throw new ExceptionFP("Objeto inválido.");

            /*  Não atualiza a data de alteração quando o processo feito for a sincronização.
             */
            if (!Login.get.IsSyncBridge)
                tipoVariacao.DataAlteracao = DateTime.Now;

            // The row is kept with its new status rather than removed, so listAllBridge can still
            // pick it up by DataAlteracao and send the deletion on.
            db.update(tipoVariacao);
        }

        public static TipoVariacao get(Guid pk) {
            var db = new TipoVariacaoDAL();

            // Lookup by primary key that skips logically deleted rows. delete depends on this, so
            // deleting twice fails at the Ide check instead of rewriting the row.
            db.where = $@"({ SqlFilter.equal(() => db.tbl.Ide) }) AND
                          ({ SqlFilter.notEqual(() => db.tbl.Status) })";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Same lookup as above, but by the numeric Codigo shown to users, and deleted rows are
        /// found too.
        /// </summary>
        public static TipoVariacao get(Int32 codigo) {
            var db = new TipoVariacaoDAL();

            db.where = $@"({ SqlFilter.equal(() => db.tbl.Codigo) }) AND
                          ({ SqlFilter.notEqual(() => db.tbl.Status) })";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.TODOS.toInt())
            };

            return db.get();
        }

        public static Int32 getNextCodigo() {
            var db = new TipoVariacaoDAL();
            db.where = $@"({ SqlFilter.notEqual(() => db.tbl.Status) })";
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.TODOS.toInt())
            };

            return db.getLast() + 1;
        }

        public static List<TipoVariacao> list(string searchCriteria, int skip = 0, int take = 0) {

            var db = new TipoVariacaoDAL();

            db.where = $@"({ SqlFilter.notEqual(() => db.tbl.Status) })";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";

            // The search adds an OR of a name prefix match and an exact code match. For example,
            // "12" matches names starting with "12" or Codigo 12. The code parameter is sent as
            // the text of searchCriteria.toInt() under SqlDbType.Int.
            if (searchCriteria.isNotEmpty()) {
                db.where += $@" AND ({SqlFilter.like(() => db.tbl.Nome, "")} OR {SqlFilter.equal(() => db.tbl.Codigo)})";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, (searchCriteria + "%")));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, $@"{searchCriteria.toInt()}"));
            }

            // skip and take go straight to listOrderByPagination, and the results are ordered by
            // Nome ascending.
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        public static List<TipoVariacao> listAll() {
            var db = new TipoVariacaoDAL();

            db.where = $@"({ SqlFilter.notEqual(() => db.tbl.Status) })";

            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            return db.list();
        }

        public static List<TipoVariacao> listAllBridge() {
            var db = new TipoVariacaoDAL();

            // O status não pode filtrar neste MÉTODO, pois se isso ocorrer os registros excluídos não serão sincronizados.
            db.where = $@"({ SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") })";

            // The "IN" and "FN" suffixes give two distinct parameter names on the same
            // DataAlteracao field for the range bounds. Because save and delete leave
            // DataAlteracao alone under the sync bridge, records received through synchronization
            // keep their dates and are not resent as new changes.
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }
        #endregion
    }
}
