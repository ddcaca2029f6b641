/*
 * Applies business rules to first-level chart-of-accounts entries (PlanoConta1): validation,
 * insert-or-update saving, soft deletion, next-code generation, lookups and paged listings. Each
 * method builds a fresh PlanoContaDAL, fills its where text and a matching SqlParameter list, then
 * calls one DAL read or write. Deleting sets Status to Deletado instead of removing the row, so
 * most reads exclude that status. saveTransaction and del wrap save in a DbHelper transaction,
 * write a log entry, and roll back and rethrow on any exception. Login.get.IsSyncBridge skips the
 * fixed-entry guard, the DataAlteracao stamp, and in saveTransaction the permission check and log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Util;
using Util.Enumerators;
using Entity;
using System.Data.SqlClient;
using DAL;
using DAL.DataRecords;
using System.Threading.Tasks;
using DALCore.Databases;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;

namespace BLL {
    public class PlanoConta1BLL {
        /// <summary>
        /// Throws ExceptionFP on the first failed rule, in this order: Codigo above zero, non-empty
        /// Nome, non-zero PlanoConta2 code, then the fixed-entry guard. Because save always calls
        /// this, a Fixo entry can't be edited at all in a normal session.
        /// </summary>
        public static void isValid(Entity.PlanoConta1 obj) {
            if (obj.Codigo.isLessThanEqualToZero()) throw new Util.Exceptions.ExceptionFP("Código é obrigatório.");
            if (obj.Nome.isEmpty()) throw new Util.Exceptions.ExceptionFP("Nome é obrigatório.");
            if (obj.PlanoConta2__Codigo.isZero()) throw new Util.Exceptions.ExceptionFP("Selecione um Plano 2");

            // Only bridge sync may write fixed entries, so the Fixo guard applies just to normal
            // sessions.
            if (!Login.get.IsSyncBridge) {
                if (obj.Fixo) throw new Util.Exceptions.ExceptionFP("Esse Plano de Contas não pode ser alterado porque é fixo do sistema");
            }
        }

        /// <summary>
        /// Refuses deletion when any Financeiro_Conta refers to this code or the entry is fixed.
        /// Unlike isValid, the Fixo check here runs in bridge mode too.
        /// </summary>
        public static void isValidDelete(PlanoConta1 planoConta1) {
            if (Financeiro_ContaBLL.verifAnyByPlanoConta(planoConta1.Codigo)) throw new Util.Exceptions.ExceptionFP("Não é possível deletar esse Plano Conta, pois existe um Financeiro Conta relacionado a ele.");
            if (planoConta1.Fixo) throw new Util.Exceptions.ExceptionFP("Esse Plano de Contas não pode ser alterado porque é fixo do sistema");
        }

        /// <summary>
        /// True only for a non-deleted row with the same Codigo; soft-deleted rows don't count.
        /// </summary>
        public static Boolean valExists(PlanoConta1 obj) {
            var db = new PlanoContaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Deletado)),
            };
            return db.exists();
        }

        /// <summary>
        /// Ignores Status, so a soft-deleted row with this Codigo still counts as existing. save
        /// then updates that row instead of inserting a new one.
        /// </summary>
        public static Boolean valNotExists(PlanoConta1 obj) {
            var db = new PlanoContaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo),
            };
            return db.notExists();
        }

        /// <summary>
        /// True when any non-deleted PlanoConta1 is filed under the given PlanoConta2 code, which
        /// makes it usable as a reference check for the parent level.
        /// </summary>
        public static bool verifAnyByPlanoConta2(int plano) {
            var db = new PlanoContaDAL();
            db.where = SqlFilter.equal(() => db.tbl.PlanoConta2__Codigo) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.PlanoConta2__Codigo), SqlDbType.Int, plano),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Deletado)),
            };
            return db.exists();
        }

        /// <summary>
        /// Opens no transaction of its own. Callers that need atomicity go through saveTransaction
        /// or del.
        /// </summary>
        public static void save(PlanoConta1 obj) {
            isValid(obj);

            // Bridge writes keep the incoming DataAlteracao. Normal writes take the local clock,
            // which is the value listAllBridge later filters on.
            if (!Login.get.IsSyncBridge) {
                obj.DataAlteracao = DateTime.Now;
            }

            var dal = new PlanoContaDAL();
            if (valNotExists(obj)) {
                dal.insert(obj);
            } else {
                dal.update(obj);
            }
        }

        /// <summary>
        /// The permission check and log write run inside the transaction, so a failed save also
        /// rolls back the log entry. A permission denial throws into the same rollback path.
        /// </summary>
        public static void saveTransaction(PlanoConta1 obj) {
            try {
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge) {
                    CommonBLL.valPermissao(Tela.PlanoConta1, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.PlanoConta1.logGravou(obj.Codigo.ToString()), Tela.PlanoConta1);
                }
                save(obj);

                DbHelper.get.Commit();
            } catch {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Soft delete: reads the live entry, validates and checks permission, then sets Status to
        /// Deletado and saves it. Since save runs isValid again, the entry must still pass every
        /// save rule, including having a Nome and a PlanoConta2 code. The permission check here
        /// isn't skipped in bridge mode.
        /// </summary>
        public static void del(int pk) {
            try {
                var obj = get(pk);
                isValidDelete(obj);
                CommonBLL.valPermissao(Tela.PlanoConta1, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.PlanoConta1.logApagou(pk.ToString()), Tela.PlanoConta1);
                obj.Status = EnumExtension.toInt(Registro.Status.Deletado);
                save(obj);
                DbHelper.get.Commit();
            } catch (Exception) {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Calls the DAL's delAll directly, with no validation, permission check, logging or
        /// transaction.
        /// </summary>
        public static void delAll() {
            new PlanoContaDAL().delAll();
        }

        /// <summary>
        /// Returns one more than the value getLast reads from codes strictly between 0 and 9999,
        /// with no Status filter, so soft-deleted codes are never handed out again. Example: if
        /// getLast gives 41, the result is 42. Codes of 9999 and above are left out, so they never
        /// push the sequence past them.
        /// </summary>
        public static int nextCodigo() {
            var db = new PlanoContaDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";

            // Para os códigos voltarem ao normal toda vez que o número chegar no 9999
            // devido ao fato que alguns planos de contas mais abaixo na lista não tem mais codigo disponivel
            // e mantem buscando o mesmo seq, dando problema se tentar incluir mais
            db.where = "(" + SqlFilter.greater(() => db.tbl.Codigo, null, "min") + @") AND 
                          (" + SqlFilter.less(() => db.tbl.Codigo) + ")";
            // Both bounds filter the same column, so the "min" suffix, passed to SqlFilter.greater
            // and SqlFilter.get alike, gives the lower bound (0) its own parameter name apart from
            // the upper bound (9999).
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "min"), SqlDbType.Int, 0),
            };

            return db.getLast() + 1;
        }

        /// <summary>
        /// Looks up by primary code among non-deleted rows only. del relies on this lookup before
        /// validating.
        /// </summary>
        public static PlanoConta1 get(int pk) {
            var db = new PlanoContaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Deletado)),
            };
            return db.get();
        }

        /// <summary>
        /// Joins levels 2 and 3 and also requires the level-3 Tipo to match. An entry whose level-3
        /// parent has another type isn't returned even when the code exists.
        /// </summary>
        public static PlanoConta1 getTipo(int codigoPlano, PlanoConta3.TIPO tipoReceitaDespesa) {
            var db = new PlanoContaDAL();

            db.select = db.tbl.selectJoinPlano2And3;
            db.join = db.tbl.joinPlano2And3;

            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + @") AND
                          (" + SqlFilter.equal(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Tipo) + ")";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigoPlano),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Deletado)),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Tipo), SqlDbType.Int, EnumExtension.toInt(tipoReceitaDespesa)),
            };
            return db.getJoin();
        }

        /// <summary>
        /// Same lookup as get, but through the level 2 and 3 join, so the result carries the
        /// parents' fields.
        /// </summary>
        public static PlanoConta1 getFullJoin(int codigoPlano1) {
            var db = new PlanoContaDAL();

            db.select = db.tbl.selectJoinPlano2And3;
            db.join = db.tbl.joinPlano2And3;

            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigoPlano1),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Deletado)),
            };
            return db.getJoin();
        }

        /// <summary>
        /// Builds the shared listing query. Every optional filter is appended with AND after the
        /// Status filter and pushes its own parameter, so where text and parameter list stay in
        /// step.
        /// </summary>
        private static PlanoContaDAL createDalComJoin(PlanoConta3.TIPO tipoPlano, string searchCriteria, string orderBy, int skip, int take, Boolean onlyAtivo) {
            var db = new PlanoContaDAL();

            db.select = db.tbl.selectJoinPlano2And3;
            db.join = db.tbl.joinPlano2And3;
            db.where = SqlFilter.notEqual(() => db.tbl.Status) ?? "";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, EnumExtension.toInt(Registro.Status.Deletado)),
            };

            // Inside this branch onlyAtivo is true, so the parameter is false and only rows with
            // Inativo = false remain. When onlyAtivo is false no Inativo filter is added, and
            // active and inactive rows are both listed.
            if (onlyAtivo) {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.Inativo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, !onlyAtivo));
            }

            // PorNivel means no type filter, so both kinds of level-3 parents are listed.
            if (!tipoPlano.Equals(PlanoConta3.TIPO.PorNivel)) {
                db.where += @" AND " + SqlFilter.equal(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Tipo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Tipo), SqlDbType.VarChar, EnumExtension.toInt(tipoPlano)));
            }

            if (searchCriteria.isNotEmpty()) {
                // A leading "*" switches to multi-term search. Example: "*abc*12" is uppercased,
                // the first character dropped and the rest split on '*' into ["ABC","12"], and
                // each term list is passed to likeAll for Nome and for Codigo.
                if (searchCriteria.Substring(0, 1).Equals("*")) {
                    var wheres = searchCriteria.ToUpper().Substring(1).Split('*').ToList();

                    db.where += @" AND ((" + SqlFilter.likeAll(() => db.tbl.Nome, wheres, true, null, "", null, true) + @")
                                    OR (" + SqlFilter.likeAll(() => db.tbl.Codigo, wheres, false, null, "", null, true) + "))";
                } else {
                    // Otherwise it's a prefix match on either column. Example: "12" becomes "12%",
                    // matching names starting with 12 or codes such as 12 and 120, since Codigo is
                    // compared as VarChar text.
                    db.where += @" AND ((" + SqlFilter.like(() => db.tbl.Nome) + @")
                                    OR (" + SqlFilter.like(() => db.tbl.Codigo) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, searchCriteria + "%"));
                }
            }

            // Defaults to Nome ascending. A caller's orderBy is used verbatim, so it must already
            // be a qualified column such as getCustomOrderByName returns.
            db.orderby = orderBy.isEmpty() ? (SqlOrderBy.ascending(() => db.tbl.Nome) ?? "") : orderBy;
            db.skip = skip;
            db.take = take;

            return db;
        }

        /// <summary>
        /// Marked async but awaits nothing, so it runs synchronously and returns a completed task.
        /// It lists only entries not marked Inativo.
        /// </summary>
        public static async Task<List<PlanoConta1>> listOnlyAtivo(PlanoConta3.TIPO tipoPlano, string search_criteria, string orderBy, int skip, int take) {
            PlanoContaDAL db = createDalComJoin(tipoPlano, search_criteria, orderBy, skip, take, true);
            return db.listJoinOrderByPagination();
        }

        /// <summary>
        /// Same listing as listOnlyAtivo, but inactive entries are included.
        /// </summary>
        public static async Task<List<PlanoConta1>> listAll(PlanoConta3.TIPO tipoPlano, string search_criteria, string orderBy, int skip, int take) {
            PlanoContaDAL db = createDalComJoin(tipoPlano, search_criteria, orderBy, skip, take, false);
            return db.listJoinOrderByPagination();
        }

        /// <summary>
        /// Returns every row whose DataAlteracao lies within the bridge sync range, soft-deleted
        /// ones included, since Status isn't filtered. The "IN" and "FN" suffixes give the range's
        /// two ends separate parameter names.
        /// </summary>
        public static List<PlanoConta1> listAllBridge() {
            var db = new PlanoContaDAL();

            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<SqlParameter> {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.list();
        }

        /// <summary>
        /// Maps an entity property name to its qualified column, with parent names and the level-3
        /// Tipo resolved through the joined tables. Those columns only resolve in queries built
        /// with that join, such as createDalComJoin's. Unknown names are returned unchanged.
        /// </summary>
        public static string getCustomOrderByName(string field) {
            var db = new PlanoContaDAL();
            var obj = new PlanoConta1();

            if (field.Equals(SqlField.onlyField(() => obj.Nome)))
                return SqlField.tableAndField(() => db.tbl.Nome);

            else if (field.Equals(SqlField.onlyField(() => obj.Codigo)))
                return SqlField.tableAndField(() => db.tbl.Codigo);

            else if (field.Equals(SqlField.onlyField(() => obj.PlanoConta2__Nome)))
                return SqlField.tableAndField(() => db.tbl.PlanoConta2DR.Nome);

            else if (field.Equals(SqlField.onlyField(() => obj.PlanoConta3__Nome)))
                return SqlField.tableAndField(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Nome);

            else if (field.Equals(SqlField.onlyField(() => obj.PlanoConta3__getTipoShort)))
                return SqlField.tableAndField(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Tipo);

            return field;
        }
    }
}
