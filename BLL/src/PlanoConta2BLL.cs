/*
 * Business rules and data access for the PlanoConta2 accounting-plan level. Each method builds a
 * PlanoConta2DAL query by setting its where, join, order and parameter list, then runs one DAL
 * call such as exists, get, list or insert. Most reads exclude rows whose Status is Deletado.
 * Writes either delete rows or, with the bridge on, mark them Deletado. Validation runs before
 * every write, and the transactional entry points use the shared DbHelper transaction to commit or
 * roll back the whole unit.
 */
using DAL;
using DALCore;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public class PlanoConta2BLL
    {
        #region válida

        /// <summary>
        /// Throws an ExceptionFP on the first rule that fails. The 1 to 99999 range check is
        /// narrowed by the later above-9999 rule, so only codes 1 to 9999 can pass. For example,
        /// 10000 clears the range check but is then rejected as a fixed system plan.
        /// </summary>
        public static void isValid(PlanoConta2 obj)
        {
            if (obj.Codigo.isZero()) throw new ExceptionFP("Código é obrigatório.");
            if (obj.Codigo < 1 || obj.Codigo > 99999) throw new ExceptionFP("Código deve ser entre 1 e 99999.");
            if (obj.Nome.isEmpty()) throw new ExceptionFP("Nome é obrigatório.");
            if (obj.Codigo > 9999) throw new ExceptionFP("Esse Plano de Contas não pode ser alterado porque é fixo do sistema");
            if (obj.PlanoConta3__Codigo.isZero()) throw new ExceptionFP("Selecione um Plano 3");
            // Rejects the code when valExists finds a row with that code whose Status equals
            // Deletado.
            if (valExists(obj)) throw new ExceptionFP("Não é possível utilizar esse código.");
        }

        /// <summary>
        /// Blocks deletion while PlanoConta1BLL reports any PlanoConta1 record linked to this code.
        /// </summary>
        public static void isValidDelete(int pk)
        {
            if (PlanoConta1BLL.verifAnyByPlanoConta2(pk))
                throw new ExceptionFP("Não é possível deletar esse Plano Conta 2, pois existe um Plano Conta relacionado a ele.");
    
        }


        /// <summary>
        /// True when any non-deleted PlanoConta2 references the given PlanoConta3 code.
        /// </summary>
        public static bool verifAnyByPlanoConta3(int plano)
        {
            PlanoConta2DAL db;
            db = new PlanoConta2DAL();
            db.where = SqlFilter.equal(() => db.tbl.PlanoConta3__Codigo, null) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status, null);
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.PlanoConta3__Codigo), SqlDbType.Int, plano),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Deletado.toInt())
            };
           
            return db.exists();
        }
        /// <summary>
        /// Matches rows with this code AND Status equal to Deletado. It ignores active rows with
        /// the same code.
        /// </summary>
        public static bool valExists(PlanoConta2 obj)
        {
            PlanoConta2DAL db;
            db = new PlanoConta2DAL();
            db.where = "("+SqlFilter.equal(() => db.tbl.Codigo, null) + @") AND
                          (" + SqlFilter.equal(() => db.tbl.Status, null) + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Deletado.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// No Status filter here, so a row with this code in any status counts as existing, and
        /// save will update it instead of inserting.
        /// </summary>
        public static bool valNotExists(PlanoConta2 obj)
        {
            PlanoConta2DAL db;
            db = new PlanoConta2DAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo, null) + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo)
            };
            return db.notExists();
        }

        #endregion

        #region CRUDD

        /// <summary>
        /// Validates first, so an invalid object is never written.
        /// </summary>
        public static void save(PlanoConta2 obj)
        {
            isValid(obj);
            // DataAlteracao is refreshed only for local edits. When the sync bridge is writing,
            // the incoming timestamp is kept, which keeps listAllBridge's date window meaningful.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            var db = new PlanoConta2DAL();
            if (valNotExists(obj)) db.insert(obj); else db.update(obj);
        }

        /// <summary>
        /// The permission check and the log entry run inside the transaction, so a missing
        /// permission or a failing save rolls back the log row as well.
        /// </summary>
        public static void saveTransaction(PlanoConta2 obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                {
                CommonBLL.valPermissao(Tela.PlanoConta2, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.PlanoConta2.logGravou(obj.Codigo.ToString()), Tela.PlanoConta2);
            }

                save(obj);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                // Rethrows after rollback so callers still see the original exception.
                throw;
            }
        }

        /// <summary>
        /// The delete rules and the permission check run before the transaction begins.
        /// </summary>
        public static void del(int pk)
        {
            try
            {
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.PlanoConta2, Tipo.Apagar);
                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.PlanoConta2.logApagou(pk.ToString()), Tela.PlanoConta2);

                // With the bridge off the row is physically deleted. With it on, the row is kept
                // with Status Deletado so the change can be synchronized.
                if (!Login.get.BridgeOn)
                {
                    PlanoConta2DAL db;
                    db = new PlanoConta2DAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + @")";
                    db.param = new List<SqlParameter>()
                    {
                      SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk)
                    };
                    db.del();
                }
                else
                {
                    var obj = get(pk);
                    obj.Status = Util.Enumerators.Registro.Status.Deletado.toInt();
                    // Goes through save, so the soft delete is validated again and gets a new
                    // DataAlteracao unless IsSyncBridge is set.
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
        /// Deletes through the DAL with no filter or transaction of its own.
        /// </summary>
        public static void delAll()
        {
            var db = new PlanoConta2DAL();
            db.delAll();
        }

        #endregion

        #region get

        /// <summary>
        /// Asks for the value getLast returns among codes above 0 and below 9999 and adds one. If
        /// getLast gives 42, the next code is 43. The upper bound keeps fixed system codes above
        /// 9999 out of the sequence.
        /// </summary>
        public static int nextCodigo()
        {
            var db = new PlanoConta2DAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) + "";
            db.where = "(" + SqlFilter.greater(() => db.tbl.Codigo, null, "min") + @") AND 
                          (" + SqlFilter.less(() => db.tbl.Codigo, null) + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo, "min"), SqlDbType.Int, 0)
            };
            return db.getLast() + 1;
        }

        /// <summary>
        /// Returns the non-deleted row with this code, in whatever form db.get yields when none
        /// matches.
        /// </summary>
        public static PlanoConta2 get(int pk)
        {
            var db = new PlanoConta2DAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo, null) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status, null) + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Deletado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Like get, but inner-joins PlanoConta3 so the parent plan's fields are filled. A row
        /// whose PlanoConta3 code has no match in PlanoConta3 is not returned.
        /// </summary>
        public static PlanoConta2 getTipo(int pk)
        {
            var db = new PlanoConta2DAL();
            db.select = db.tbl.allFields() + @", 
                           " + db.tbl.PlanoConta3DR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.PlanoConta3DR.TABLE_ALIAS, () => db.tbl.PlanoConta3__Codigo, () => db.tbl.PlanoConta3DR.Codigo, db.tbl.TABLE_ALIAS) + "";
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo, null) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status, null) + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Deletado.toInt())
            };
            return db.getJoin();
        }

        #endregion

        #region list

        /// <summary>
        /// Paged search over non-deleted rows joined to PlanoConta3. order_by, when given, is used
        /// as-is, so callers should pass values produced by getCustomOrderByName.
        /// </summary>
        public static List<PlanoConta2> list(string search_criteria, string order_by, int skip, int take)
        {
            var db = new PlanoConta2DAL();
            db.select = db.tbl.allFields() + @", 
                           " + db.tbl.PlanoConta3DR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.FULL, db.tbl.PlanoConta3DR.TABLE_ALIAS, () => db.tbl.PlanoConta3__Codigo, () => db.tbl.PlanoConta3DR.Codigo, db.tbl.TABLE_ALIAS) + "";
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status, null) + ")";
            // Falls back to ascending Nome when no order is supplied.
            db.orderby = (!order_by.isEmpty() ? order_by : SqlOrderBy.ascending(() => db.tbl.Nome, null)) + "";
            db.param = new List<SqlParameter>()
            { 
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Deletado.toInt())
            };
            if (search_criteria.isNotEmpty())
            {
                // A leading '*' switches to multi-term search. The rest is upper-cased and split
                // on '*', so "*caixa*banco" becomes the terms CAIXA and BANCO, matched against
                // both Nome and Codigo.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var init = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += @" AND ((" + SqlFilter.likeAll(() => db.tbl.Nome, init, true, null, "", null, true) + @")
                                    OR (" + SqlFilter.likeAll(() => db.tbl.Codigo, init, false, null, "", null, true) + "))";
                }
                else
                {
                    // Plain search is a prefix match. "12" becomes the parameter "12%" and matches
                    // Nome or Codigo values starting with 12.
                    db.where += @" AND ((" + SqlFilter.like(() => db.tbl.Nome, null, "") + @")
                                    OR (" + SqlFilter.like(() => db.tbl.Codigo, null, "") + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }
            }
            db.skip = skip;
            db.take = take;
            return db.listJoinOrderByPagination();
        }

        /// <summary>
        /// Returns rows whose DataAlteracao falls within the bridge's sync date range. There is no
        /// Status filter, so rows marked Deletado are included as well.
        /// </summary>
        public static List<PlanoConta2> listAllBridge()
        {
            var db = new PlanoConta2DAL();
            db.where = "(" + SqlFilter.betweenOnlyDate(() => db.tbl.DataAlteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }
        public static List<PlanoConta2> listByPlano3(List<PlanoConta3> planoContaPai)
        {
            // An empty parent list returns an empty result without querying.
            if (!planoContaPai.Any())
                return new List<PlanoConta2>();

                var db = new PlanoConta2DAL();
            // The parent codes go into the IN list built by inForInt. Status is passed as a
            // parameter.
            db.where = "(" + SqlFilter.inForInt(() => db.tbl.PlanoConta3__Codigo, planoContaPai.Select(i => i.Codigo).ToList(), null) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status, null) + ")";
            db.param = new List<SqlParameter>()
            {
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Deletado.toInt())
            };
            return db.list();
        }

        #endregion

        #region customOrderBy

        /// <summary>
        /// Maps an entity property name to the qualified column to sort by. PlanoConta3__Nome and
        /// PlanoConta3__getTipoShort map to columns of the joined PlanoConta3 table. Any other
        /// existing PlanoConta2 property name is returned unchanged. Unknown names fall back to
        /// Nome.
        /// </summary>
        public static string getCustomOrderByName(string field)
        {
            var db = new PlanoConta2DAL();
            PlanoConta2 obj = new PlanoConta2();
            if (field.Equals(SqlField.onlyField<string>(() => obj.Nome))) return SqlField.tableAndField(() => db.tbl.Nome) + "";
            else if (field.Equals(SqlField.onlyField<int>(() => obj.Codigo))) return SqlField.tableAndField(() => db.tbl.Codigo) + "";
            else if (field.Equals(SqlField.onlyField<string>(() => obj.PlanoConta3__Nome))) return SqlField.tableAndField(() => db.tbl.PlanoConta3DR.Nome) + "";
            else if (field.Equals(SqlField.onlyField<string>(() => obj.PlanoConta3__getTipoShort))) return SqlField.tableAndField(() => db.tbl.PlanoConta3DR.Tipo) + "";
            else if (typeof(PlanoConta2).GetProperty(field) != null) return field;
            else return SqlField.tableAndField(() => db.tbl.Nome) + "";
        }

        #endregion
    }
}
