/*
 * Business rules for Cor records: validation, saving, deletion, next-code generation, lookup and
 * listing. Each query method builds a fresh CorDAL, sets its where, param, field or orderby, then
 * calls one DAL method. save validates the record, stamps DataAlteracao unless in sync-bridge
 * mode, then chooses insert or update by checking whether the Codigo exists. saveTransaction and
 * del run inside a DbHelper transaction, roll it back on any exception and rethrow. Code 9999 is
 * reserved: validation and deletion reject it and nextCodigo skips it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using Util.Exceptions;
using Util.Extensions;
using DALCore.Databases.SqlRecords;
using Util.Enumerators;

namespace BLL
{
    public class CorBLL
    {
        /// <summary>
        /// Valida se os dados estão todos preenchidos.
        /// Se algo de errado for encontrado uma exceção será lançada.
        /// </summary>
        public static bool isValid(Entity.Cor obj)
        {
            // The zero check comes before the range check, so a Codigo of 0 gets the "required"
            // message rather than the range message.
            if (obj.Codigo.isZero()) throw new ExceptionFP("Código é obrigatório.");
            if (obj.Codigo < 1 || obj.Codigo > 9999) throw new ExceptionFP("Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(obj.Nome)) throw new ExceptionFP("Nome é obrigatório.");

            // 9999 passes the range check above and is rejected only here, so save can never write
            // it.
            if (obj.Codigo == 9999) throw new ExceptionFP("A Cor 9999 não pode ser alterada.");

            return true;
        }

        /// <summary>
        /// Valida se pode deletar o registro de Cor
        /// </summary>
        public static void isValidDelete(int pk)
        {
            if (pk == 9999) throw new ExceptionFP("A Cor 9999 não pode ser apagada.");

            // Deletion is blocked while any product grade references this Cor.
            if (ProdutoGradeBLL.valExistsCor(pk))
                throw new ExceptionFP("Não é possível apagar a Cor, pois existe grade de produto relacionado");
        }

        /// <summary>
        /// Valida se o Codigo já está cadastrado no banco de dados.
        /// Retorna true caso não esteja cadastrado.
        /// Retorna false caso contrário.
        /// </summary>
        public static bool valNotExists(Entity.Cor obj)
        {
            CorDAL db = new CorDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>()
               {
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo),
};

            // Returns true when no row has this Codigo, whatever its Status, and save uses that to
            // choose insert over update.
            return db.notExists();
        }

        public static void save(Entity.Cor obj)
        {
            CorDAL db = new CorDAL();

            isValid(obj);

            // In sync-bridge mode the incoming DataAlteracao is kept; otherwise it is stamped with
            // local time.
            if (!Entity.Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            // A row already marked deleted still counts as existing here, so saving that Codigo
            // again updates the row instead of inserting one.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static void saveTransaction(Entity.Cor obj)
        {
            try
            {
                DALCore.Databases.DbHelper.get.BeginTransaction();

                // The permission check and log write run inside the transaction, so a failing save
                // also rolls back the log entry. Both are skipped for the sync bridge.
                if (!Entity.Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Entity.Tela.Cor, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Entity.Tela.Cor.logGravou(obj.Codigo.ToString()), Entity.Tela.Cor);
                }

                save(obj);

                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                // A bare throw rethrows the original exception with its stack trace after the
                // rollback.
                throw;
            }
        }

        public static void del(int pk)
        {
            try
            {
                // Validation and the permission check run before the transaction is opened.
                isValidDelete(pk);

                CommonBLL.valPermissao(Entity.Tela.Cor, Tipo.Apagar);

                DALCore.Databases.DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Entity.Tela.Cor.logApagou(pk.ToString()), Entity.Tela.Cor);

                // Without the bridge the row is removed physically. With the bridge it is kept,
                // its Status is set to the deleted value and it goes through save, which updates
                // it because the Codigo exists.
                if (!Entity.Login.get.BridgeOn)
                {
                    CorDAL db = new CorDAL();

                    db.where =
                        "(" +
                            SqlFilter.equalOnlyField(() => db.tbl.Codigo) +
                        ")";

                    db.param = new List<SqlParameter>()
                   {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, pk),
                   };


                    db.del();
                }
                else
                {
                    Entity.Cor obj = get(pk);

                    obj.Status = Registro.Status.Dellete.toInt();

                    save(obj);
                }

                DALCore.Databases.DbHelper.get.Commit();

            }
            catch (Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delAll()
        {
            CorDAL db = new CorDAL();

            db.delAll();
        }
        public static int nextCodigo()
        {
            CorDAL db = new CorDAL();

            // The reserved code is excluded so it does not drive the result. If getLast yields 5
            // for codes 1, 2, 5 and 9999, this returns 6.
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";

            db.where = "(" +
                            SqlFilter.notEqual(() => db.tbl.Codigo) +
                        ")";

            db.param = new List<SqlParameter>()
               {
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, 9999),
               };

            return db.getLast() + 1;

        }

        /// <summary>
        /// Retorna um objeto Cor do banco de dados apartir da sua chave primária.
        /// Retorna null caso não encontre.
        /// </summary>
        public static Entity.Cor get(int pk)
        {
            CorDAL db = new CorDAL();
            // A row whose Status equals the deleted value is filtered out, so a soft-deleted Cor
            // is returned as not found.
            db.where =
                "(" +
                    SqlFilter.equal(() => db.tbl.Codigo) +
                ") AND\r\n                          (" +
                          SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
               {
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, pk),
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Dellete.toInt()),
               };

            return db.get();
        }

        /// <summary>
        /// Retorna uma lista de Cor.
        /// Retorna todos os registros se não for passado o parâmetro search_criteria.
        /// Retorna a lista com registros ordenados se for passado o parâmetro order_by.
        /// Retorna a lista com registros a partir do registro skip se for passado o parâmetro skip
        /// Retorna a lista com take registros se for passado o parâmetro take.
        /// </summary>
        public static List<Entity.Cor> list(string search_criteria, string order_by = null, int skip = 0, int take = 0)
        {
            CorDAL db = new CorDAL();

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) +  ")";

            // Without an explicit order the list is sorted by Codigo ascending.
            db.orderby = !string.IsNullOrEmpty(order_by) ? order_by : SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "";

            db.param = new List<SqlParameter>()
               {
                   SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Dellete.toInt()),
               };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // A leading asterisk switches to multi-term search: "*az*cl" is upper-cased, loses
                // its first character and is split into "AZ" and "CL", each matched against Nome
                // and Codigo.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> values = search_criteria.ToUpper().Substring(1).Split('*').ToList();

                    db.where += " AND ((" +
                                    SqlFilter.likeAll(() => db.tbl.Nome, values, true) + ") OR (" +
                                    SqlFilter.likeAll(() => db.tbl.Codigo, values) + "))";

                }
                else
                {
                    // Otherwise this is a prefix match. "Az" becomes "Az%" for both Nome and
                    // Codigo, sent as VarChar and not upper-cased in this branch.
                    db.where += " AND ((" +
                        SqlFilter.like(() => db.tbl.Nome) + ") OR (" +
                        SqlFilter.like(() => db.tbl.Codigo) + "))";

                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));

                }

            }

            // Paging values pass through unchanged, with 0 as the default for both.
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        public static List<Entity.Cor> listAllBridge()
        {
            CorDAL db = new CorDAL();

            // Selects rows whose DataAlteracao lies in the sync date range, with no Status filter,
            // so soft-deleted rows are included. The "IN" and "FN" suffixes give the start and end
            // parameters distinct names.
            db.where =
                   "(" +
                       SqlFilter.between(() => db.tbl.DataAlteracao) +
                   ")";

            db.param = new List<SqlParameter>()
                   {
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                       SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
};

            return db.list();
        }
    }
}
