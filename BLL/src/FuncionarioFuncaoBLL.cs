/*
 * Business rules and data access for employee functions (FuncionarioFuncao), built on
 * FuncionarioFuncaoDAL by setting a WHERE fragment and a matching SqlParameter list before each
 * call. Writes go through save, which upserts by Ide. The logged and transactional entry points
 * wrap save in DbHelper transactions. Rows marked Bridge_Apagado act as soft deletes: the lookups,
 * listing and next-code queries skip them. listAllBridge instead selects by modification date, so
 * soft-deleted rows are included. Timestamps and permission or log steps are skipped while Login
 * reports a sync bridge session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases;
using DAL;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using System.Data;
using Util.Enumerators;
using Util.Extensions;
using Entity;
using Util;
using Exceptions = Util.Exceptions;

namespace BLL {
    public class FuncionarioFuncaoBLL {

        #region private
                
        /// <summary>
        /// Checks run in order and stop at the first failure, each throwing ExceptionFP. A Codigo
        /// of zero or less counts as missing, and the union CNPJ must pass Tool.isNotValidCpfCnpj.
        /// </summary>
        public static void isValid(FuncionarioFuncao obj) {

            if (obj.Ide.isEmpty()) throw new Exceptions.ExceptionFP("Ide é obrigatório.");
            if (obj.Codigo.isLessThanEqualToZero()) throw new Exceptions.ExceptionFP("Código é obrigatório.");
            if (obj.Nome.isEmpty()) throw new Exceptions.ExceptionFP("Nome é obrigatório");
            if (Tool.isNotValidCpfCnpj(obj.CnpjSindicato)) throw new Exceptions.ExceptionFP("CNPJ não é valido.");
        }

        /// <summary>
        /// Refuses deletion while FuncionarioBLL reports any employee still linked to this function
        /// Ide.
        /// </summary>
        public static void isValidDelete(Guid funcaoIde) {
            if (FuncionarioBLL.hasAnyFuncao(funcaoIde)) throw new Exceptions.ExceptionFP("Não é possível excluir a função! Ela está sendo utilizada por um ou mais funcionários/sócios.");
        }

        /// <summary>
        /// Looks up by Ide only, with no status filter, so a soft-deleted row still counts as
        /// existing and save will update it rather than insert a duplicate.
        /// </summary>
        public static bool valNotExists(FuncionarioFuncao obj) {
            var db = new FuncionarioFuncaoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() {SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)};
            return db.notExists();
        }

        #endregion

        #region public

        public static void save(FuncionarioFuncao obj) {
            // The Guid is generated before isValid so that a new record passes the Ide check.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            // During a sync bridge session the incoming DataAlteracao is kept, so the copied
            // record carries the source's timestamp.
            if (Login.get.IsSyncBridge == false) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            var db = new FuncionarioFuncaoDAL();
            // Upsert: for example, an object whose Ide has no row is inserted, while one whose Ide
            // exists, even soft-deleted, is updated.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        public static void saveComLogTransaction(FuncionarioFuncao obj) {
            try {
                DbHelper.get.BeginTransaction();
                // The permission check and audit log apply only to interactive use; a permission
                // failure throws inside the try and is rolled back.
                if (Login.get.IsSyncBridge == false) {
                    CommonBLL.valPermissao(Tela.FuncionarioFuncao, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.FuncionarioFuncao.logGravou(obj.Ide.ToString()), Tela.FuncionarioFuncao);
                }
                save(obj);
                DbHelper.get.Commit();
            }
            catch {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void del(Guid ideFuncionarioFuncao) {
            try {
                isValidDelete(ideFuncionarioFuncao);
                DbHelper.get.BeginTransaction();
                // The audit entry is written inside the same transaction as the delete, so both
                // commit or neither does.
                LogBLL.save(Tipo.Apagar, Tela.FuncionarioFuncao.logApagou(ideFuncionarioFuncao.ToString()), Tela.FuncionarioFuncao);
                // Without the bridge the row is physically deleted. With it, the row is marked
                // Bridge_Apagado and saved, which refreshes DataAlteracao outside sync sessions so
                // listAllBridge picks the deletion up.
                if (Login.get.BridgeOn == false) {
                    var db = new FuncionarioFuncaoDAL();
                    db.where = "(" + SqlFilter.equalOnlyField<int>(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideFuncionarioFuncao) };
                    db.del();
                }
                else {                  
                    var obj = get(ideFuncionarioFuncao);
                    obj.Status = Registro.Status.Bridge_Apagado.toInt();
                    save(obj);
                }
                DbHelper.get.Commit();
            }
            catch (Exception) {
                DbHelper.get.Rollback();
                throw;
            }

        }

        /// <summary>
        /// Returns the row for this Ide unless it is soft-deleted.
        /// </summary>
        public static FuncionarioFuncao get(Guid ideFuncionarioFuncao) {
            var db = new FuncionarioFuncaoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>() { 
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ideFuncionarioFuncao),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Bridge_Apagado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Same lookup keyed by the numeric Codigo, also excluding Bridge_Apagado rows.
        /// </summary>
        public static FuncionarioFuncao get(int codigo) {
            var db = new FuncionarioFuncaoDAL();
            db.where = "(" + SqlFilter.equal<int>(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Bridge_Apagado.toInt())
            };
            return db.get();
        }

        public static List<FuncionarioFuncao> list(string searchCriteria, string orderBy, int skip, int take) {
            var db = new FuncionarioFuncaoDAL();
            db.where = "(" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            // With no caller ordering, results default to ascending Codigo.
            db.orderby = orderBy.isNotEmpty() ? orderBy : SqlOrderBy.ascending<int>(() => db.tbl.Codigo) ?? "";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Bridge_Apagado.toInt()) };
            
            if (searchCriteria.isNotEmpty()) {
                // A leading asterisk switches to multi-term search: "*ab*cd" becomes the terms
                // ["AB","CD"], each matched through likeAll on name, code, union CNPJ and CBO
                // code. The true flag is passed only for Nome.
                if (searchCriteria.Substring(0, 1).Equals("*")) {
                    var splitted = searchCriteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where = db.where + " AND ((" + SqlFilter.likeAll<int>(() => db.tbl.Nome, splitted, true) + @")
                        OR (" + SqlFilter.likeAll<int>(() => db.tbl.Codigo, splitted, false) + @")
                        OR (" + SqlFilter.likeAll<int>(() => db.tbl.CnpjSindicato, splitted, false) + @")
                        OR (" + SqlFilter.likeAll<int>(() => db.tbl.CodigoCbo, splitted, false) + @"))";
                }
                else {
                    // Otherwise this is a prefix search: "12" is bound as "12%" to one parameter
                    // for each of the four columns, so a row matches if any column starts with the
                    // text.
                    db.where = db.where + " AND ((" + SqlFilter.like<int>(() => db.tbl.Nome) + @")
                        OR (" + SqlFilter.like<int>(() => db.tbl.Codigo) + @")
                        OR (" + SqlFilter.like<int>(() => db.tbl.CnpjSindicato) + @")
                        OR (" + SqlFilter.like<int>(() => db.tbl.CodigoCbo) + @"))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Nome), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CnpjSindicato), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CodigoCbo), SqlDbType.VarChar, searchCriteria + "%"));
                }
            }
            
            // Pagination is applied after filtering and ordering by listOrderByPagination.
            db.skip = skip;
            db.take = take;
            
            return db.listOrderByPagination();
        }

        public static List<FuncionarioFuncao> listAllBridge() {
            var db = new FuncionarioFuncaoDAL();
            // The range bounds come from BridgeBLL.DateRangeToSync and are bound as the "IN" and
            // "FN" parameters. There is no status filter, so soft-deleted rows are sent along with
            // live ones.
            db.where = "(" + SqlFilter.between<int>(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<SqlParameter>(){SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                                                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)};
            return db.list();
        }

        /// <summary>
        /// Reads the last positive Codigo among rows that are not soft-deleted and adds one; for
        /// example, if the last is 7 the result is 8. A soft-deleted row holding the highest code
        /// is ignored.
        /// </summary>
        public static int nextCodigo() {
            var db = new FuncionarioFuncaoDAL();
            db.field = SqlField.tableAndField<int>(() => db.tbl.Codigo) ?? "";
            db.where = "(" + SqlFilter.greater<int>(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>(){SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Codigo), SqlDbType.Int, 0),
                                                           SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Bridge_Apagado.toInt())};
            return db.getLast() + 1;
        }

        #endregion

    }
}
