/*
 * Validates, saves, deletes and queries Tamanho records. Each query is built on a fresh
 * TamanhoDAL: where text, parameters and ordering are set, then one of its read or write methods
 * is called. Code 9999 is reserved: validation refuses to save it and refuses to delete it.
 * Removed records keep their row with a Removido Status, and get and list leave them out.
 * saveTransaction and del run inside a DbHelper transaction and roll back and rethrow on any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using Entity;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Data;
using DAL.DataRecords;
using DAL.Repositorys;
using static Util.Enumerators.Registro;

namespace BLL
{
    public class TamanhoBLL
    {
        /// <summary>
        /// Throws ExceptionFP at the first rule that fails and returns true only when every rule
        /// passes, so callers rely on the exception. A zero code reports the "required" message
        /// before the range message.
        /// </summary>
        public static bool isValid(Tamanho o)
        {
            if (o.Codigo.isZero())
                throw new ExceptionFP("O código é obrigatório");

            if (o.Codigo.isLessThanZero())
                throw new ExceptionFP("Código deve ser entre 1 e 9999.");

            if (o.Nome.isEmpty())
                throw new ExceptionFP("O nome é obrigatório");

            if (o.Codigo == 9999)
                throw new ExceptionFP("O código 9999 do tamanho não pode ser alterado");

            return true;
        }

        /// <summary>
        /// True when no row has this code. Only Codigo is filtered, not Status, so a removed record
        /// still counts as existing.
        /// </summary>
        public static bool valNotExists(Tamanho obj)
        {
            TamanhoDAL db = new TamanhoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, obj.Codigo)
            };

            return db.notExists();
        }

        public static void isValidDelete(int pk)
        {
            if (pk == 9999)
                throw new ExceptionFP("O código 9999 do tamanho não pode ser apagado");

            // This runs after the 9999 check, so the reserved code is refused without querying
            // grades.
            if (ProdutoGradeBLL.valExistsTamanho(pk))
                throw new ExceptionFP("Esse tamanho não pode ser apagado, pois existe uma grade que utiliza ele");
        }

        /// <summary>
        /// Validation comes first, so an invalid object throws before anything is written.
        /// </summary>
        public static void save(Tamanho obj)
        {
            isValid(obj);

            // Under the sync bridge, the DataAlteracao the object already carries is written
            // unchanged.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            TamanhoDAL db = new TamanhoDAL();

            // Because valNotExists ignores Status, saving a code held by a removed record updates
            // that record instead of inserting a new one.
            if (BLL.TamanhoBLL.valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static void saveTransaction(Tamanho obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                // Permission and log run after BeginTransaction, so a failure in either goes to
                // the catch and rolls back.
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.Tamanho, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.Tamanho.logGravou(obj.Codigo.ToString()), Tela.Tamanho);
                }

                save(obj);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void del(int pk)
        {
            try
            {
                // Validation and permission are checked before the transaction begins.
                isValidDelete(pk);
                CommonBLL.valPermissao(Tela.Tamanho, Tipo.Apagar);

                DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.Tamanho.logApagou(pk.ToString()), Tela.Tamanho);

                // With the bridge on, the row is not deleted. Its Status becomes Removido, and
                // save stamps a new DataAlteracao unless IsSyncBridge, which can place the change
                // inside listAllBridge's date range.
                if (!Login.get.BridgeOn)
                {
                    TamanhoDAL db = new TamanhoDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
                    db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk) };
                    db.del();
                }
                else
                {
                    // get skips removed records, so this reads the record while it is still
                    // active.
                    var model = BLL.TamanhoBLL.get(pk);
                    model.Status = (int)Status.Removido;
                    save(model);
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
        /// Deletes every row through the DAL with no validation, permission check, log or
        /// transaction, so the reserved 9999 row goes too.
        /// </summary>
        public static void delAll()
        {
            new TamanhoDAL().delAll();
        }

        public static int nextCodigo()
        {
            TamanhoDAL db = new TamanhoDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            // The reserved 9999 is ignored, so the next code follows the highest code below 9999.
            // With codes 3 and 7 plus 9999, this gives 8. Removed records count too, as save
            // would update the removed record that holds a code.
            db.where = $@"({SqlFilter.less(() => db.tbl.Codigo)})";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999)
            };

            return db.getLast() + 1;
        }

        /// <summary>
        /// Returns the record with this code only when its Status is not Removido.
        /// </summary>
        public static Tamanho get(int pk)
        {            
            TamanhoDAL db = new TamanhoDAL();
            db.where = $@"({SqlFilter.equal(() => db.tbl.Codigo)}) AND 
                            ({SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Removido)
            };

            return db.get();
        }

        public static List<Tamanho> list(string search_criteria, string order_by = null, int skip = 0, int take = 0)
        {
            TamanhoDAL db = new TamanhoDAL();

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            // A caller's order_by string replaces the default ascending Codigo order unchanged.
            db.orderby = !string.IsNullOrEmpty(order_by) ? order_by : SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, (int)Status.Removido) };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading '*' starts a multi-term search: the rest is upper-cased and split on
                // '*', so "*ab*c" gives the terms AB and C, which likeAll matches against Nome and
                // against Codigo.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> search = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += $@" AND (({SqlFilter.likeAll(() => db.tbl.Nome, search, true)})  
                                    OR ({SqlFilter.likeAll(() => db.tbl.Codigo, search, false)}))";
                }
                else
                {
                    // Otherwise this is a prefix match: "P" becomes "P%". Codigo is passed as
                    // VarChar, so the code is matched as text too.
                    db.where += $@" AND (({SqlFilter.like(() => db.tbl.Nome)}) 
                                    OR ({SqlFilter.like(() => db.tbl.Codigo)}))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            // skip and take pass straight to listOrderByPagination, which applies the paging.
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        public static List<Tamanho> listAllBridge()
        {
            TamanhoDAL db = new TamanhoDAL();
            // Selects rows whose DataAlteracao falls between the start and end dates of
            // BridgeBLL.DateRangeToSync. Status is not filtered, so removed records are included.
            db.where = $@"({SqlFilter.between(() => db.tbl.DataAlteracao)})";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }

        private static TamanhoRepository db = new TamanhoRepository();
    }
}
